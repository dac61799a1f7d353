/*
 * Builds and holds one dependency injection container for the BIOS credential plugin, behind a
 * process-wide singleton. The plugin calls Instance, then Register with its agent, and then
 * resolves services from the returned provider. Configuration is read from endPoints.json and
 * shared with the container.
 */
using Torritix.Client.Framework.Interfaces;
using Torritix.SupportAssist.Client.RestFramework;
using Torritix.SupportAssist.Client.Utilities.KeyCodeConverters;
using Torritix.SupportAssist.Client.Utilities;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System.Runtime.Versioning;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.SecurityHelper;
using Torritix.SupportAssist.Client.Plugin.CrmHelper.Interface;
using Torritix.SupportAssist.Client.Plugin.CrmHelper.API;

namespace Torritix.SupportAssist.Client.Plugin.CrmHelper
{
    [SupportedOSPlatform("windows")]
    public class BiosCredentialDependencyResolver
    {
        private static readonly object locker = new();
        private static BiosCredentialDependencyResolver instance;
        private static IConfigurationRoot configuration;
        /// <summary>
        /// Built from endPoints.json on first read and reused for every later read.
        /// </summary>
        public static IConfigurationRoot Configuration
        {
            get
            {
                if (configuration == null)
                {
                    configuration = new ConfigurationBuilder().AddJsonFile("endPoints.json").Build();
                }
                return configuration;
            }
        }
        public static BiosCredentialDependencyResolver Instance
        {
            get
            {
                // The lock ensures that threads racing on first access all receive the same
                // instance.
                lock (locker)
                {
                    if (instance == null)
                    {
                        instance = new BiosCredentialDependencyResolver();
                    }
                    return instance;
                }
            }
        }
        public IServiceProvider ServiceProvider { get; private set; }

        /// <summary>
        /// Private, so Instance is the only way to obtain the resolver.
        /// </summary>
        private BiosCredentialDependencyResolver()
        {
        }
        /// <summary>
        /// Only the first call builds the container. Later calls return that same provider and do
        /// not use their agent argument.
        /// </summary>
        public IServiceProvider Register(IAgent agent)
        {
            if (ServiceProvider != null)
            {
                return ServiceProvider;
            }

            var services = new ServiceCollection();
            // The agent from the first call becomes the container-wide IAgent.
            services.AddSingleton(agent);
            services.AddSingleton(Configuration);
            services.AddSingleton<IPluginResolver, PluginResolver>();
            services.AddSingleton<IKeyCodeConverter, KeyCodeConverter>();
            services.AddScoped<ICertificateUtility, CertificateUtility>();
            services.AddRestClient();
            // These two services are created here, at registration, rather than by the container,
            // so each has exactly one instance.
            services.AddSingleton<IEncryptionDecryption>(new EncryptionDecryption());
            services.AddSingleton<IBiosCredentialKeyProvider>(new BiosCredentialKeyProvider());
            services.AddSingleton<IBiosPwdHelper,BiosPwdHelper>();
            services.AddSingleton<IBiosPwdService,BiosPwdService>();
            services.AddSingleton<IWaitService, WaitService>();

            // Stored before returning so that repeat calls take the early return above.
            ServiceProvider = services.BuildServiceProvider();
            return ServiceProvider;
        }
    }
}
