/*
 * Declares the CE308 load profile page. Unlike the parameterless pages, it receives its client,
 * version, localizer and configuration parameter and forwards them with the CE308 profile data.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.Hes.Exchanger.Core;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_PROFILE_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTERVAL/AT_LIB_NODE_PROFILE", TreeNodesType.DataPage)]
    public class LoadProfile : LoadProfileBase
    {
        /// <summary>
        /// The last argument carries its own library key, which names the profile configuration
        /// parameter it expects.
        /// </summary>
        public LoadProfile(ICoreClient client, DeviceVersion version, ICEStringLocalizer localizer,
                [AtLibraryKey("AT_PROFILE_CONFIGURATION")]
            Parameter loadProfileConfigParameter) : base(client, version, localizer, Configs.PageData.Profile, loadProfileConfigParameter)
        {

        }
    }
}
