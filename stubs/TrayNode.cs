// Stand-in for the printer's tray model, which an unpack fills; nothing of it is read here.
using System;

namespace Common.Data.Nodes
{
    public class TrayNode : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
