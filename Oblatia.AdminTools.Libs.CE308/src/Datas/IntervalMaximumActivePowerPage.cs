/*
 * Declares the CE308 interval maximum active power page, a thin subclass that tags the shared base
 * page with CE308 metadata.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;
using static Oblatia.AdminTools.Libs.CE308.Consts.Symbols;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    /// <summary>
    /// Both CE308 SPODES version strings are attached as separate attributes.
    /// </summary>
    [AtDeviceVersion(Versions.SPODESv2)]
    [AtDeviceVersion(Versions.SPODESv4)]
    [AtLibraryKey("AT_INTERVAL_MAXIMUM_ACTIVE_POWER_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_INTERVAL_MAXIMUM_ACTIVE_POWER_NODE", DataModel.TreeNodesType.DataPage)]
    public class IntervalMaximumActivePowerPage : IntervalMaximumActivePowerPageBase
    {
        public IntervalMaximumActivePowerPage() : base(Main.StringLocalizer)
        {
        }
    }
}
