/*
 * Declares the CE308 current specific energy page as a subclass of the shared base page, tagged
 * for both SPODES versions.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;
using static Oblatia.AdminTools.Libs.CE308.Consts.Symbols;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    [AtDeviceVersion(Versions.SPODESv2)]
    [AtDeviceVersion(Versions.SPODESv4)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_NODE", DataModel.TreeNodesType.DataPage)]
    public class SpecificEnergy : SpecificEnergyPageBase
    {
        /// <summary>
        /// Besides the shared localizer, a fixed 4 is passed to the base. This is the only
        /// localizer-based page here with a second argument.
        /// </summary>
        public SpecificEnergy() : base(Main.StringLocalizer, 4)
        {
        }
    }
}
