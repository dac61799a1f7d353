/*
 * Exposes the key-provider behaviour inherited from EApiKeyProvider under
 * IBiosCredentialKeyProvider and adds no members of its own.
 */
using Torritix.Client.Framework.Common;
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.WebServiceInfrastructure;
using Microsoft.Extensions.Configuration;
using System.Runtime.Versioning;

namespace Torritix.SupportAssist.Client.Plugin.CrmHelper
{
    public class BiosCredentialKeyProvider : EApiKeyProvider, IBiosCredentialKeyProvider
    {
        public BiosCredentialKeyProvider() : base()
        {
        }
    }
}
