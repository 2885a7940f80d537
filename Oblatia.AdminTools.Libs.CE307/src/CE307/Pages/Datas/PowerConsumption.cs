/*
 * Registers the CE307 power consumption page. The constructor forwards Main.StringLocalizer to the
 * shared base.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE307.Pages.Datas
{
    /// <summary>
    /// Tagged for the SPODES v2 and v4 versions only.
    /// </summary>
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_NODE", TreeNodesType.Measurements)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_PAGE")]
    public class PowerConsumption : PowerConsumptionPageBase
    {
        /// <summary> Конструктор.</summary>
        public PowerConsumption()
            : base(Main.StringLocalizer)
        {
        }
    }
}
