namespace Torritix.SupportAssist.Client.Plugin.CrmHelper
{
    /// <summary>
    /// Gives the key that signs the token sent to the CRM.
    /// </summary>
    public interface IBiosCredentialKeyProvider
    {
        string GetApiKey();
    }
}
