using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace Vallevan.Bitly.Net.Tests
{
    /// <summary>
    /// Starts the stand-in of stubs/BitlyApi on a free port of 127.0.0.1 and points BITLY_API_URL at it.
    /// </summary>
    public class StandIn : IDisposable
    {
        private readonly Process process;

        public StandIn()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so that the
            // child process can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            BaseUrl = "http://127.0.0.1:" + port + "/";
            process = Process.Start(new ProcessStartInfo("dotnet", "BitlyApi.dll --urls " + BaseUrl)
            {
                WorkingDirectory = AppContext.BaseDirectory
            });
            Environment.SetEnvironmentVariable("BITLY_API_URL", BaseUrl + "v3/");

            using (var client = new HttpClient())
            {
                // Polls every 200 ms; after 150 failed tries the exception is no longer caught and
                // the constructor throws. Any HTTP answer counts as ready, even the INVALID_LOGIN
                // answer that this call without credentials gets.
                for (var attempt = 0; ; attempt++)
                {
                    try
                    {
                        client.GetAsync(BaseUrl + "v3/validate").Wait();
                        return;
                    }
                    catch (AggregateException) when (attempt < 150)
                    {
                        Thread.Sleep(200);
                    }
                }
            }
        }

        public string BaseUrl { get; private set; }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }
}
