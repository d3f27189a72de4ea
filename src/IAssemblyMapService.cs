/*
 * Declares the WCF contract with three request-reply operations; implementers must also be
 * IDisposable.
 */
using System;
using System.ServiceModel;

namespace JobManager.AssemblyMapWcf
{
    [ServiceContract]
    public interface IAssemblyMapService : IDisposable
    {
        [OperationContract(IsOneWay = false)]
        bool IsUp();

        [OperationContract(IsOneWay = false)]
        bool PreviewFile(string trayFilePath);

        [OperationContract(IsOneWay = false)]
        int GetProcessId();
    }
}
