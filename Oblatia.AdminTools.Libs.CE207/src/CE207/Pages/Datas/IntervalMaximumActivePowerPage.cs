/*
 * Data page for interval maximum active power; it only forwards the module's localizer to its
 * shared base.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
    /// <summary>
    /// Carries the SPODES v2 and v4 labels; SMPM v1 is not among them.
    /// </summary>
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_INTERVAL_MAXIMUM_ACTIVE_POWER_NODE", Oblatia.AdminTools.DataModel.TreeNodesType.Data)]
    [AtLibraryKey("AT_INTERVAL_MAXIMUM_ACTIVE_POWER_PAGE")]
    public class IntervalMaximumActivePowerPage : IntervalMaximumActivePowerPageBase
    {
        /// <summary>
        /// Main.StringLocalizer must be non-null by this point; the ! only hides the compiler
        /// warning.
        /// </summary>
        public IntervalMaximumActivePowerPage() : base(Main.StringLocalizer!)
        { }
    }
}
