/*
 * Hosts the commercial BIOS credential plugin. OnStartPlugin gets the shared container from
 * BiosCredentialDependencyResolver and pulls the BIOS password helper out of it.
 * GetBiosPasswordAsync and TestCrmConnectivityAsync then call that helper synchronously and wrap
 * the outcome in an already completed task. Neither method lets an exception escape: both log the
 * exception and return null or false instead. Because of this, OnStartPlugin must run before
 * either method.
 */
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Common.Annotations;
using Torritix.Client.Framework.Common.Exceptions;
using Torritix.Client.Framework.Interfaces;
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.Plugin.CrmHelper.Interface;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Torritix.SupportAssist.Client.DomainModel.DriverUpdate;
using System;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;


namespace Torritix.SupportAssist.Client.Plugin.CrmHelper
{
    /// <summary>
    /// The attributes read the same constants that GetAgentPluginInfo reports.
    /// </summary>
    [Plugin(PluginId, PluginName, Version = PluginVersion)]
    [PluginRequires(Id = "{7c9e6679-7425-40de-944b-e07fc1f90ae7}", Version = "1.0")]
    [PluginRequires(Id = "{2cf927b4-66b1-43e0-b519-ef47cd77ab05}", Version = "1.0")]
    [Publisher(Name = PublisherCompany, Website = PublisherWebsite, Support = PublisherSupport)]
    [Descriptor(Description = PluginDesc)]
    [PublishedInterface(typeof(IBiosCredentialManager))]
    [SupportedOSPlatform("windows")]
    public class BiosCredentialManager : IBiosCredentialManager
    {
        #region Private Member Variables
        private const string PluginName = "CrmHelper Plugin";
        private const string PluginVersion = "1.0";
        /// <summary>
        /// This must stay a valid GUID string, because GetAgentPluginInfo parses it with new Guid
        /// and would throw on a bad format.
        /// </summary>
        private const string PluginId = "{594d4321-9b38-4603-a1b7-66dc5486bbe0}";
        private const string PluginDesc = "CrmHelper plugin for Commercial.";
        private const string PublisherCompany = "Torritix Inc.";
        private const string PublisherWebsite = "https://torritix.example";
        private const string PublisherSupport = "SupportAssist Client";
        private readonly IAgent _agent;
        private readonly ILogger _logger = LogManager.GetLogger(typeof(BiosCredentialManager));
        /// <summary>
        /// Assigned only in OnStartPlugin. It stays null if start-up fails, or if the container has
        /// no IBiosPwdHelper registration.
        /// </summary>
        private IBiosPwdHelper _biosPasswordHelper;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes the class instance with agent object
        /// </summary>
        /// <param name="agent">agent object</param>
        public BiosCredentialManager(IAgent agent)
        {
            _agent = agent;
        }
        #endregion

        #region IFrameworkPlugin methods
        /// <summary>
        /// Gets the plugin related information.
        /// </summary>
        /// <returns>This function return the class instance <see cref="AgentPluginInfo"/>.</returns>
        public AgentPluginInfo GetAgentPluginInfo()
        {
            // PluginApiVersion reuses PluginVersion, so both report the same value.
            return new AgentPluginInfo()
            {
                PluginName = PluginName,
                PluginGuid = new Guid(PluginId),
                PluginVersion = PluginVersion,
                PluginDescription = PluginDesc,
                PluginApiVersion = PluginVersion,
                PluginEnabled = true
            };
        }

        /// <summary>
        /// Gets the service type of this plugin.
        /// </summary>
        /// <returns>This function returns the service type <see cref="Task{EServiceType}"/>.</returns>
        public Task<EServiceType> GetServiceTypeAsync()
        {
            // Returns an already completed task, so awaiting it never yields.
            return Task.FromResult(EServiceType.Commercial);
            
        }

        /// <summary>
        /// Triggers the notification to plugin.
        /// </summary>
        /// <param name="eventMessage"></param>
        /// <returns>This function returns the class instance <see cref="Task"/>.</returns>
        public Task NotifyAsync(BaseCommand eventMessage)
        {
            // Queues the debug log on the thread pool. The returned task completes once the log is
            // written, and eventMessage is not read.
            return Task.Run(() => _logger.Debug("Need to implement"));
        }

        /// <summary>
        /// Triggers the notification to plugin.
        /// </summary>
        /// <param name="eventMessage"></param>
        /// <returns>This function returns the class instance <see cref="Task"/>.</returns>
        public Task NotifyAsync(MessageResponse eventMessage)
        {
            // Does the same as the BaseCommand overload and does not read the MessageResponse.
            return Task.Run(() => _logger.Debug("Need to implement"));
        }

        /// <summary>
        /// Called when the plugin is started.
        /// </summary>
        public void OnStartPlugin()
        {
            _logger.Info("CrmHelper Plugin Initialized");
            try
            {
                // If another caller already built the container, this gets that provider back, and
                // _agent is not what the container holds as IAgent.
                var provider = BiosCredentialDependencyResolver.Instance.Register(_agent);
                // GetService returns null rather than throwing when the type is not registered.
                _biosPasswordHelper = provider.GetService<IBiosPwdHelper>();
            }
            catch (Exception ex)
            {
                // The exception is logged but not rethrown, so the plugin keeps running without a
                // helper.
                _logger.Error($"Exception occurred while initialization of Bios Credential Plugin :{ex}");
            }
        }

        /// <summary>
        /// Called when the plugin is going to stop.
        /// </summary>
        public void OnStopPlugin()
        {
            _logger.Info("Plugin Stopped:CrmHelper");
        }
        #endregion

        #region IBiosCredentialManager methods

        /// <summary>
        /// Returns null both when the helper throws and when start-up left the helper null. The
        /// null case fails on the member call and is caught below.
        /// </summary>
        public Task<BiosPasswordDetails> GetBiosPasswordAsync()
        {
            _logger.Info("Get Bios pwd");
            try
            {
                // The helper runs on the caller's thread, and its result is wrapped only after it
                // finishes.
                return Task.FromResult(_biosPasswordHelper.GetBiosPassword());
            }
            catch (Exception exp)
            {
                _logger.Error("Exception occurred while fetching Bios pwd. : " + exp.Message);
                // The cast gives FromResult the type BiosPasswordDetails so that it matches the
                // declared return type.
                return Task.FromResult((BiosPasswordDetails)null);
            }
        }

        public Task<bool> TestCrmConnectivityAsync()
        {
            // Stays false when the helper throws. For example, a connection error gives a logged
            // message and false.
            bool isSuccess = false;
            _logger.Info("Test CRM connectivity.");
            try
            {
                // Connectivity is checked through the helper's TestOPMServerConnectivity call.
                isSuccess = _biosPasswordHelper.TestOPMServerConnectivity();
            }
            catch (Exception ex)
            {
                _logger.Error("An exception occurred while testing CRM connectivity. " + ex.Message);
            }
           
            // Completes immediately with whatever value the try block left.
            return Task.FromResult(isSuccess);
        }
        #endregion
        
    }
}
