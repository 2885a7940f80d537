/*
 * Declares the CE308 page for the current month's maximum active import power, tagged for both
 * SPODES versions. The shared base class does the actual work.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;
using static Oblatia.AdminTools.Libs.CE308.Consts.Symbols;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    /// <summary>
    /// These version arguments are compile-time strings from Consts.Symbols.Versions, which
    /// attribute arguments require.
    /// </summary>
    [AtDeviceVersion(Versions.SPODESv2)]
    [AtDeviceVersion(Versions.SPODESv4)]
    [AtLibraryKey("AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_NODE", DataModel.TreeNodesType.DataPage)]
    public class CurrentMonthMaximumActiveImportPowerPage : CurrentMonthMaximumActiveImportPowerPageBase
    {
        public CurrentMonthMaximumActiveImportPowerPage() : base(Main.StringLocalizer)
        {
        }
    }
}
