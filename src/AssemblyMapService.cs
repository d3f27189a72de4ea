/*
 * Hosts a single-instance WCF service that wraps a PrinterBridge. The constructor builds the
 * bridge in simulated or real mode from app settings and ties the bridge's AssemblyMapClosed event
 * to ending the whole process. PreviewFile unpacks a tray file, switches the bridge to preview and
 * prints the same path. Callers can poll IsUp and GetProcessId. Exceptions inside operations
 * become a false or sentinel return value rather than a fault.
 */
using System;
using System.ServiceModel;
using SlicerBridge;
using Common.LoggerWrapper;
using System.Configuration;
using Common.Data.Nodes;
using System.Diagnostics;

namespace JobManager.AssemblyMapWcf
{
    /// <summary>
    /// Single means one AssemblyMapService instance serves every call, so all clients share the one
    /// printerBridge.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class AssemblyMapService : IAssemblyMapService
    {
        private PrinterBridge printerBridge;

        public AssemblyMapService(string printerConnectionUId, string dataFolderToUse)
        {
            Logger.Instance.Debug("AssemblyMap dataFolderToUse: " + dataFolderToUse);

            var setting = ConfigurationManager.AppSettings["IsEmbeddedSimulated"];
            // A missing or blank setting selects real hardware; non-boolean text makes
            // Convert.ToBoolean throw, so construction fails.
            var isSimulated = !string.IsNullOrWhiteSpace(setting) && Convert.ToBoolean(setting);
            this.printerBridge = new PrinterBridge(printerConnectionUId, isSimulated);
            this.printerBridge.AssemblyMapClosed += OnAssemblyMapClosed;
        }

        void OnAssemblyMapClosed()
        {
            // Terminates the host at once, so no Dispose call or finally block runs afterwards.
            Process.GetCurrentProcess().Kill();
        }

        public bool IsUp()
        {
            return true;
        }

        public bool PreviewFile(string trayFilePath)
        {
            var result = false;

            Logger.Instance.StampStart();

            try
            {
                TrayNode trayNode;
                // A false result skips printing and is returned as is.
                result = this.printerBridge.UnpackTrayFromFile(trayFilePath, null, "NoTrayID", "NoTrayName", out trayNode);
                if (result)
                {
                    // The unpacked node is disposed once printing returns.
                    using (trayNode)
                    {
                        this.printerBridge.SetPreview(true);
                        result = this.printerBridge.Print(trayFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Fatal("Failed to preview file.", ex);
                result = false;
            }

            Logger.Instance.StampEnd();

            return result;
        }

        public int GetProcessId()
        {
            Logger.Instance.StampStart();

            int result;
            try
            {
                result = Process.GetCurrentProcess().Id;
            }
            catch (Exception ex)
            {
                Logger.Instance.Fatal("Failed to get process ID:", ex);
                // int.MinValue cannot be a real process ID, so callers can recognise a failure by
                // it.
                result = int.MinValue;
            }

            Logger.Instance.StampEnd();

            return result;
        }

        public void Dispose()
        {
            // After this, closing the assembly map no longer ends the process.
            this.printerBridge.AssemblyMapClosed -= OnAssemblyMapClosed;
        }
    }
}
