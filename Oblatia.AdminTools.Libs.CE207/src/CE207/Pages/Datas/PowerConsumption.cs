/*
 * Data page for power consumption; its base class carries all the behaviour, given the module's
 * localizer.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
    /// <summary>
    /// Attached to SPODES v2 and v4 only, not SMPM v1.
    /// </summary>
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_NODE", Oblatia.AdminTools.DataModel.TreeNodesType.Data)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_PAGE")]
    public class PowerConsumption : PowerConsumptionPageBase
    {
        /// <summary>
        /// The ! only suppresses the warning, so the localizer must already be set.
        /// </summary>
        public PowerConsumption() : base(Main.StringLocalizer!)
        { }
    }
}
