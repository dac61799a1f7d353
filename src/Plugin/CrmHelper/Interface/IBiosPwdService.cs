/*
 * Contract for getting a BIOS password string from a JSON web token and reading an API response
 * through a caller-supplied HttpClient.
 */
using System.Net.Http;

namespace Torritix.SupportAssist.Client.Plugin.CrmHelper.Interface
{
    public interface IBiosPwdService
    {
        string GetBiosPassword(string jsonWebToken, bool isExternalCrmRequest);

        string GetCrmApiResponseString(HttpClient client, string uriString);
    }
}
