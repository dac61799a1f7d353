// Stand-in for the support-assistant agent: loads the CrmHelper plugin with the service tag of the
// first argument, as the agent does, and calls what it publishes.
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Interfaces;
using Torritix.SupportAssist.Client.Plugin.CrmHelper;
using Torritix.SupportAssist.Client.Plugin.CrmHelper.Interface;

IBiosCredentialManager plugin = new BiosCredentialManager(new Agent(args[0]));
plugin.OnStartPlugin();
var info = plugin.GetAgentPluginInfo();
Console.WriteLine($"Plugin: {info.PluginName} {info.PluginGuid} version {info.PluginVersion}");
Console.WriteLine($"Service type: {await plugin.GetServiceTypeAsync()}");
await plugin.NotifyAsync(new BaseCommand());
await plugin.NotifyAsync(new MessageResponse());
Console.WriteLine($"CRM reachable: {await plugin.TestCrmConnectivityAsync()}");
var details = await plugin.GetBiosPasswordAsync();
Console.WriteLine(details == null ? "No BIOS password" : $"BIOS password: {details.BiosPassword}");
plugin.OnStopPlugin();

record Agent(string ServiceTag) : IAgent;
