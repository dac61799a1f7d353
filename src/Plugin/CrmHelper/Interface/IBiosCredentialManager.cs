using Torritix.Client.Framework.Interfaces;
using Torritix.SupportAssist.Client.DomainModel.DriverUpdate;

namespace Torritix.SupportAssist.Client.Plugin.CrmHelper.Interface
{
    /// <summary>
    /// What the plugin publishes to the agent.
    /// </summary>
    public interface IBiosCredentialManager : IFrameworkPlugin
    {
        Task<BiosPasswordDetails> GetBiosPasswordAsync();

        Task<bool> TestCrmConnectivityAsync();
    }
}
