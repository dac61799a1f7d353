/*
 * Sets the API key variable, creates and starts one plugin, and runs the CRM server project with
 * dotnet run on the root address taken from the plugin's BiosPasswordUrl setting. StartCrm polls
 * until that server answers, and StopCrm kills it. Tests call the pair to simulate an outage, and
 * Dispose stops the server at the end.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Torritix.Client.Framework.Interfaces;

namespace Torritix.SupportAssist.Client.Plugin.CrmHelper.Tests
{
    /// <summary>
    /// One agent and one started plugin for all tests, and the CRM stand-in on the address that
    /// endPoints.json names.
    /// </summary>
    public class CrmFixture : IDisposable
    {
        private readonly Uri _crmAddress;
        private Process _crm;

        public CrmFixture()
        {
            // Set before StartCrm so the server process inherits it; at least 32 characters, as
            // HS256 signing requires.
            Environment.SetEnvironmentVariable("CRM_API_KEY", "crmhelper-tests-key-of-at-least-32-characters");
            Manager = new BiosCredentialManager(Agent);
            Manager.OnStartPlugin();
            _crmAddress = new Uri(new Uri(BiosCredentialDependencyResolver.Configuration["BiosPasswordUrl"]), "/");
            StartCrm();
        }

        public TestAgent Agent { get; } = new TestAgent();

        public BiosCredentialManager Manager { get; }

        public void StartCrm()
        {
            _crm = Process.Start("dotnet", $"run --project \"{CrmServerProject()}\" -- --urls {_crmAddress}");
            using var client = new HttpClient();
            // Up to 240 tries 500 ms apart, about two minutes, which leaves room for dotnet run to
            // build first. Any HTTP status counts as started, because GetAsync throws only on
            // connection failure, wrapped in AggregateException by Wait.
            for (var attempt = 0; attempt < 240; attempt++)
            {
                try
                {
                    client.GetAsync(_crmAddress).Wait();
                    return;
                }
                catch (AggregateException)
                {
                    Thread.Sleep(500);
                }
            }
            throw new TimeoutException("The CRM stand-in did not start.");
        }

        public void StopCrm()
        {
            // Kills the whole tree because dotnet run hosts the server in a child process that
            // would otherwise keep the port.
            _crm.Kill(true);
            _crm.WaitForExit();
        }

        public void Dispose() => StopCrm();

        /// <summary>
        /// CallerFilePath gives this source file's build-time path, so the project is found from
        /// the source tree (tests/CrmHelper.Tests up two levels to stubs/CrmServer), not from the
        /// output folder.
        /// </summary>
        private static string CrmServerProject([CallerFilePath] string path = "")
        {
            return Path.Combine(Path.GetDirectoryName(path), "..", "..", "stubs", "CrmServer");
        }

        public class TestAgent : IAgent
        {
            public string ServiceTag { get; set; }
        }
    }
}
