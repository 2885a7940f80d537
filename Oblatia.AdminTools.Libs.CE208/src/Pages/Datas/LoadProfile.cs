/*
 * A load profile page whose constructor, unlike the other pages, takes a client, a device version,
 * a localizer and a configuration parameter. It forwards all of them together with
 * Configs.PageData.Profile to LoadProfileBase.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_PROFILE_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTERVAL/AT_LIB_NODE_PROFILE", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class LoadProfile : LoadProfileBase
    {
        public LoadProfile(
            DataModel.ICoreClient client,
            DataModel.DeviceVersion version,
            Hes.Exchanger.Core.ICEStringLocalizer localizer,
            [AtLibraryKey("AT_PROFILE_CONFIGURATION")] DataModel.Parameter loadProfileConfigParameter
        )
            : base(client, version, localizer, Configs.PageData.Profile, loadProfileConfigParameter) { }
    }
}
