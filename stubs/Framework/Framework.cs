// Stand-in for the agent's framework library (Torritix.Client.Framework.*), which can't be had:
// only the members that the CrmHelper plugin uses.
using Torritix.Client.Framework.Common;
using Torritix.SupportAssist.Client.AgentContracts;

namespace Torritix.Client.Framework.Interfaces
{
    /// <summary>
    /// The agent as a plugin sees it.
    /// </summary>
    public interface IAgent
    {
        string ServiceTag { get; }
    }

    /// <summary>
    /// What the agent calls on every plugin it loads.
    /// </summary>
    public interface IFrameworkPlugin
    {
        AgentPluginInfo GetAgentPluginInfo();
        Task<EServiceType> GetServiceTypeAsync();
        Task NotifyAsync(BaseCommand eventMessage);
        Task NotifyAsync(MessageResponse eventMessage);
        void OnStartPlugin();
        void OnStopPlugin();
    }
}

namespace Torritix.Client.Framework.Common
{
    public class BaseCommand
    {
    }

    public class MessageResponse
    {
    }
}

namespace Torritix.Client.Framework.Common.Annotations
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
        public PluginAttribute(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
        public string Version { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class PluginRequiresAttribute : Attribute
    {
        public string Id { get; set; }
        public string Version { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PublisherAttribute : Attribute
    {
        public string Name { get; set; }
        public string Website { get; set; }
        public string Support { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DescriptorAttribute : Attribute
    {
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PublishedInterfaceAttribute : Attribute
    {
        public PublishedInterfaceAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}

namespace Torritix.Client.Framework.Common.Exceptions
{
    public class FrameworkException : Exception
    {
    }
}
