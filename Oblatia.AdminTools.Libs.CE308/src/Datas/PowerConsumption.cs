/*
 * Declares the CE308 power consumption page; the shared base class handles it and this class
 * supplies the CE308 tags.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using static Oblatia.AdminTools.Libs.CE308.Consts.Symbols;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    /// <summary>
    /// The version tags use constants imported statically from Consts.Symbols.
    /// </summary>
    [AtDeviceVersion(Versions.SPODESv2)]
    [AtDeviceVersion(Versions.SPODESv4)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_NODE", DataModel.TreeNodesType.DataPage)]
    public class PowerConsumption : PowerConsumptionPageBase
    {
        public PowerConsumption() : base(Main.StringLocalizer)
        {
        }
    }
}
