/*
 * A current specific-energy page for both version strings. Unlike the sibling pages, it passes a
 * number, 4, to SpecificEnergyPageBase along with the localizer.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_NODE", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class SpecificEnergy : SpecificEnergyPageBase
    {
        /// <summary>
        /// The second argument, 4, is fixed here and is not exposed to callers.
        /// </summary>
        public SpecificEnergy() : base(Main.StringLocalizer, 4)
        { }
    }
}
