// Stand-in for the central PA web API, which this project cannot have: it serves the routes that
// PaApiClient calls, on a loopback address, against the central PostgreSQL sample database.
using System;
using System.Configuration;
using System.Threading;
using PantheonApi.Common;

namespace PaApiStub
{
    /// <summary>
    /// Starts the stand-in with the settings of its config file and serves until it is stopped.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var server = new PaApiStubServer(new AppConfig(), ConfigurationManager.AppSettings["ListenPrefix"]);
            server.Start();
            Console.WriteLine("PA web API stand-in listening on " + ConfigurationManager.AppSettings["ListenPrefix"]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
