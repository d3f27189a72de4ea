/*
 * Integration tests that launch the service host under mono as a separate process and reach it
 * over a basic HTTP channel; xUnit creates a new instance per test, so each test starts its own
 * host and Dispose stops it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Xunit;

namespace JobManager.AssemblyMapWcf.Tests
{
    public class AssemblyMapServiceTests : IDisposable
    {
        private Process host;

        private IAssemblyMapService StartHost()
        {
            this.host = Process.Start(new ProcessStartInfo("mono", "JobManager.AssemblyMapWcf.exe printer-1 data")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false
            });
            var service = new ChannelFactory<IAssemblyMapService>(new BasicHttpBinding(), "http://localhost:8733/AssemblyMap").CreateChannel();
            // Polls until the host answers: failed attempts 0 to 49 sleep 200 ms and retry, about
            // 10 s in all, and a failure at attempt 50 escapes the filter and fails the test.
            for (var i = 0; ; i++)
            {
                try
                {
                    service.IsUp();
                    return service;
                }
                catch (CommunicationException) when (i < 50)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public void Dispose()
        {
            // The host is killed only while it is still running, then awaited so it has fully
            // exited before the next test starts another host.
            if (!this.host.HasExited)
            {
                this.host.Kill();
            }
            this.host.WaitForExit();
        }

        [Fact]
        public void HostIsUpAndGivesItsProcessId()
        {
            var service = StartHost();

            Assert.True(service.IsUp());
            // Matching ids show the reply came from the process this test started.
            Assert.Equal(this.host.Id, service.GetProcessId());
        }

        [Fact]
        public void PreviewFileAnswersWhetherTheTrayFileExists()
        {
            var service = StartHost();

            Assert.False(service.PreviewFile("missing.tray"));
            Assert.True(service.PreviewFile(Path.GetTempFileName()));
        }

        [Fact]
        public void ClosingTheAssemblyMapEndsTheHost()
        {
            var service = StartHost();
            service.PreviewFile(Path.GetTempFileName());

            var ended = false;
            // Up to 20 rounds ask wmctrl to close the preview window by title, each giving the
            // host 500 ms to exit.
            for (var i = 0; i < 20 && !ended; i++)
            {
                Process.Start("wmctrl", "-c \"Assembly Map\"").WaitForExit();
                ended = this.host.WaitForExit(500);
            }
            Assert.True(ended);
        }
    }
}
