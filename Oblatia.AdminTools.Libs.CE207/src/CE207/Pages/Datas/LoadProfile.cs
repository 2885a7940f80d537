/*
 * Interval data page for the load profile; it passes the client, version, localizer and profile
 * layout on to LoadProfileBase.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTERVAL/AT_LIB_NODE_PROFILE", TreeNodesType.Data)]
    [AtLibraryKey("AT_LIB_NODE_PROFILE_PAGE")]
    public class LoadProfile : LoadProfileBase
    {
        /// <summary>
        /// The AtLibraryKey on the last parameter ties it to AT_PROFILE_CONFIGURATION, and the
        /// version is used twice: by the base and by Config.CreateProfile.
        /// </summary>
        public LoadProfile(ICoreClient client, DeviceVersion version, [AtLibraryKey("AT_PROFILE_CONFIGURATION")] Parameter loadProfileConfigParameter) :
            base(client, version, Main.StringLocalizer!, Config.CreateProfile(version), loadProfileConfigParameter)
        { }
    }
}
