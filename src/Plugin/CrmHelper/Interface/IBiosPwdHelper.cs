/*
 * Contract for retrieving BIOS password details and testing whether the OPM server can be reached.
 */
using Torritix.SupportAssist.Client.DomainModel.DriverUpdate;

namespace Torritix.SupportAssist.Client.Plugin.CrmHelper.Interface
{
    public interface IBiosPwdHelper
    {
        BiosPasswordDetails GetBiosPassword();

        bool TestOPMServerConnectivity();
    }
}
