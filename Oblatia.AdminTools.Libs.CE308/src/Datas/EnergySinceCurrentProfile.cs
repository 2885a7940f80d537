/*
 * Declares the CE308 page for energy since the start of the current profile averaging interval.
 * The shared base does the reading, and this class adds version, library key and tree node
 * metadata.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;
using static Oblatia.AdminTools.Libs.CE308.Consts.Symbols;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    [AtDeviceVersion(Versions.SPODESv2)]
    [AtDeviceVersion(Versions.SPODESv4)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_NODE", DataModel.TreeNodesType.DataPage)]
    public class EnergySinceCurrentProfile : EnergySinceCurrentProfilePageBase
    {
        /// <summary>
        /// The parameterless constructor takes the localizer from Main rather than receiving it as
        /// an argument.
        /// </summary>
        public EnergySinceCurrentProfile() : base(Main.StringLocalizer)
        {
        }
    }
}
