/*
 * A page under the other branch for both version strings. Its behaviour lives in
 * EnergySinceCurrentProfilePageBase, and this class supplies only Main.StringLocalizer.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_NODE", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class EnergySinceCurrentProfile : EnergySinceCurrentProfilePageBase
    {
        /// <summary>
        /// The constructor is parameterless, so callers pass nothing, and the localizer is fixed to
        /// the module-wide one.
        /// </summary>
        public EnergySinceCurrentProfile() : base(Main.StringLocalizer)
        { }
    }
}
