using System.Configuration;
using System.ServiceModel;
using System.Threading;
using Common.LoggerWrapper;

namespace JobManager.AssemblyMapWcf
{
    public static class Program
    {
        /// <summary>
        /// Hosts the service until the assembly map closes or the caller kills the process.
        /// </summary>
        public static void Main(string[] args)
        {
            var address = ConfigurationManager.AppSettings["AssemblyMapAddress"];
            var host = new ServiceHost(new AssemblyMapService(args[0], args[1]));
            host.AddServiceEndpoint(typeof(IAssemblyMapService), new BasicHttpBinding(), address);
            host.Open();
            Logger.Instance.Debug("AssemblyMap address: " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
