/*
 * Data page for current specific energy, built by its base from the localizer and a numeric
 * argument.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
    /// <summary>
    /// Only the two SPODES version labels are given here.
    /// </summary>
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_NODE", TreeNodesType.Data)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_PAGE")]
    public class SpecificEnergy : SpecificEnergyPageBase
    {
        /// <summary>
        /// The 4 matches the value Config passes to its current, end-of-day and end-of-month
        /// factories.
        /// </summary>
        public SpecificEnergy() : base(Main.StringLocalizer!, 4)
        { }
    }
}
