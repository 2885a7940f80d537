/*
 * Registers the CE307 page for the current month's maximum active import power. The parameterless
 * constructor passes Main.StringLocalizer to the shared base, which holds the page's logic.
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
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_NODE", TreeNodesType.Measurements)]
    [AtLibraryKey("AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_PAGE")]
    public class CurrentMonthMaximumActiveImportPowerPage : CurrentMonthMaximumActiveImportPowerPageBase
    {
        /// <summary> Конструктор.</summary>
        public CurrentMonthMaximumActiveImportPowerPage()
            : base(Main.StringLocalizer)
        {
        }
    }
}
