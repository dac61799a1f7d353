// Stand-in for the agent's shared libraries (Torritix.SupportAssist.Client.*), which can't be had:
// only the members that the CrmHelper plugin uses.
using Microsoft.Extensions.DependencyInjection;

namespace Torritix.SupportAssist.Client.AgentContracts
{
    public class AgentPluginInfo
    {
        public string PluginName { get; set; }
        public Guid PluginGuid { get; set; }
        public string PluginVersion { get; set; }
        public string PluginDescription { get; set; }
        public string PluginApiVersion { get; set; }
        public bool PluginEnabled { get; set; }
    }

    public enum EServiceType
    {
        Commercial
    }
}

namespace Torritix.SupportAssist.Client.DomainModel.DriverUpdate
{
    public class BiosPasswordDetails
    {
        public string BiosPassword { get; set; }
    }
}

namespace Torritix.SupportAssist.Client.Logger
{
    public interface ILogger
    {
        void Debug(string message);
        void Info(string message);
        void Error(string message);
    }

    /// <summary>
    /// Hands out loggers that write one line per message to the console.
    /// </summary>
    public static class LogManager
    {
        public static ILogger GetLogger(Type type)
        {
            return new ConsoleLogger(type.Name);
        }

        private class ConsoleLogger : ILogger
        {
            private readonly string _source;

            public ConsoleLogger(string source)
            {
                _source = source;
            }

            public void Debug(string message) => Write("DEBUG", message);
            public void Info(string message) => Write("INFO", message);
            public void Error(string message) => Write("ERROR", message);

            private void Write(string level, string message)
            {
                Console.WriteLine($"{level} {_source}: {message}");
            }
        }
    }
}

namespace Torritix.SupportAssist.Client.RestFramework
{
    public static class RestClientServiceCollectionExtensions
    {
        /// <summary>
        /// Registers IHttpClientFactory for the REST calls.
        /// </summary>
        public static IServiceCollection AddRestClient(this IServiceCollection services)
        {
            return services.AddHttpClient();
        }
    }
}

namespace Torritix.SupportAssist.Client.WebServiceInfrastructure
{
    /// <summary>
    /// Reads the API key from the CRM_API_KEY environment variable in place of the agent's key store.
    /// </summary>
    public class EApiKeyProvider
    {
        public string GetApiKey()
        {
            return Environment.GetEnvironmentVariable("CRM_API_KEY")
                ?? throw new InvalidOperationException("CRM_API_KEY is not set.");
        }
    }
}

// Registered by the plugin's resolver; nothing calls them.
namespace Torritix.SupportAssist.Client.ServiceRegistry
{
    public interface IPluginResolver
    {
    }

    public class PluginResolver : IPluginResolver
    {
    }
}

namespace Torritix.SupportAssist.Client.Utilities
{
    public interface IWaitService
    {
    }

    public class WaitService : IWaitService
    {
    }
}

namespace Torritix.SupportAssist.Client.Utilities.KeyCodeConverters
{
    public interface IKeyCodeConverter
    {
    }

    public class KeyCodeConverter : IKeyCodeConverter
    {
    }
}

namespace Torritix.SupportAssist.Client.SecurityHelper
{
    public interface ICertificateUtility
    {
    }

    public class CertificateUtility : ICertificateUtility
    {
    }

    public interface IEncryptionDecryption
    {
    }

    public class EncryptionDecryption : IEncryptionDecryption
    {
    }
}
