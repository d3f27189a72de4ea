// Stand-in for the printer bridge: no printer (a device) and no assembly map viewer (a renderer)
// are here. It simulates the printer and shows the assembly map as a plain window.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Common.Data.Nodes;

namespace SlicerBridge
{
    public class PrinterBridge
    {
        private string printerConnectionUId;
        private bool isSimulated;
        private bool preview;

        public event Action AssemblyMapClosed;

        public PrinterBridge(string printerConnectionUId, bool isSimulated)
        {
            this.printerConnectionUId = printerConnectionUId;
            this.isSimulated = isSimulated;
        }

        public bool UnpackTrayFromFile(string trayFilePath, string unpackFolder, string trayId, string trayName, out TrayNode trayNode)
        {
            trayNode = File.Exists(trayFilePath) ? new TrayNode() : null;
            return trayNode != null;
        }

        public void SetPreview(bool preview)
        {
            this.preview = preview;
        }

        public bool Print(string trayFilePath)
        {
            if (!this.isSimulated)
            {
                throw new InvalidOperationException("No printer at connection " + this.printerConnectionUId);
            }
            if (!this.preview)
            {
                return false;
            }
            var thread = new Thread(() =>
            {
                var form = new Form { Text = "Assembly Map - " + Path.GetFileName(trayFilePath) };
                form.FormClosed += (sender, e) => this.AssemblyMapClosed?.Invoke();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return true;
        }
    }
}
