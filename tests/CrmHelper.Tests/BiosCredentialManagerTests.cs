using System.Reflection;
using Torritix.Client.Framework.Common.Annotations;
using Torritix.SupportAssist.Client.AgentContracts;
using Xunit;

namespace Torritix.SupportAssist.Client.Plugin.CrmHelper.Tests
{
    /// <summary>
    /// The plugin's jobs as the agent calls them. Tests of one class run one after another, so a
    /// test may stop the CRM for a while.
    /// </summary>
    public class BiosCredentialManagerTests : IClassFixture<CrmFixture>
    {
        private const string KnownTag = "7TRX2K3";
        private readonly CrmFixture _crm;

        public BiosCredentialManagerTests(CrmFixture crm)
        {
            _crm = crm;
        }

        [Fact]
        public async Task GetBiosPassword_ReturnsThePasswordTheCrmHolds()
        {
            // Set on every test because the agent object is shared with the other tests of this
            // class.
            _crm.Agent.ServiceTag = KnownTag;
            Assert.Equal("Fw-4821-Qpz", (await _crm.Manager.GetBiosPasswordAsync()).BiosPassword);
        }

        [Fact]
        public async Task GetBiosPassword_IsNullForAnUnknownTag()
        {
            _crm.Agent.ServiceTag = "UNKNOWN1";
            Assert.Null(await _crm.Manager.GetBiosPasswordAsync());
        }

        [Fact]
        public async Task CrmDown_ConnectivityIsFalseAndPasswordNull()
        {
            _crm.Agent.ServiceTag = KnownTag;
            Assert.True(await _crm.Manager.TestCrmConnectivityAsync());
            // The restart in finally keeps later tests from finding the CRM down; StartCrm blocks
            // until the server answers again.
            _crm.StopCrm();
            try
            {
                Assert.False(await _crm.Manager.TestCrmConnectivityAsync());
                Assert.Null(await _crm.Manager.GetBiosPasswordAsync());
            }
            finally
            {
                _crm.StartCrm();
            }
        }

        [Fact]
        public async Task Describe_ReportsThePluginAttributeAndCommercial()
        {
            var plugin = typeof(BiosCredentialManager).GetCustomAttribute<PluginAttribute>();
            var info = _crm.Manager.GetAgentPluginInfo();
            // PluginAttribute.Id must be a GUID string, or new Guid throws FormatException here.
            Assert.Equal(new Guid(plugin.Id), info.PluginGuid);
            Assert.Equal(plugin.Version, info.PluginVersion);
            Assert.Equal(EServiceType.Commercial, await _crm.Manager.GetServiceTypeAsync());
        }
    }
}
