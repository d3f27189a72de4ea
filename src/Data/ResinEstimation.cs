/*
 * Defines the serializable estimate data: an Estimations holds a timespan, a slice count and a
 * list of ResinEstimation entries, each tagged as model resin or support material.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JobManager.AssemblyMapWcf.Data
{
    [DataContract]
    public class ResinEstimation
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public float Consumption { get; set; }

        [DataMember]
        public eResinType Type { get; set; }
    }

    /// <summary>
    /// The explicit values 0 and 1 are what cross the wire.
    /// </summary>
    [DataContract]
    public enum eResinType
    {
        [EnumMember]
        Resin = 0,
        [EnumMember]
        Support = 1
    } 

    [DataContract]
    public class Estimations
    {
        public Estimations()
        {
            // New instances start with an empty list; DataContractSerializer skips constructors,
            // so a received object may hold null.
            this.BaseResinEstimations = new List<ResinEstimation>();
        }

        [DataMember]
        public int EstimatedTimespan { get; set; }

        [DataMember]
        public int TotalNumberOfSlices { get; set; }

        [DataMember]
        public List<ResinEstimation> BaseResinEstimations { get; set; }
    }
}
