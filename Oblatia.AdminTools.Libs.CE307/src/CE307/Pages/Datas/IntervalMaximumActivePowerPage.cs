/*
 * Registers the CE307 page for interval maximum active power. The constructor only forwards
 * Main.StringLocalizer to the shared base.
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
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_INTERVAL_MAXIMUM_ACTIVE_POWER_NODE", TreeNodesType.Measurements)]
    [AtLibraryKey("AT_INTERVAL_MAXIMUM_ACTIVE_POWER_PAGE")]
    public class IntervalMaximumActivePowerPage : IntervalMaximumActivePowerPageBase
    {
        /// <summary> Конструктор.</summary>
        public IntervalMaximumActivePowerPage()
            : base(Main.StringLocalizer)
        {
        }
    }
}
