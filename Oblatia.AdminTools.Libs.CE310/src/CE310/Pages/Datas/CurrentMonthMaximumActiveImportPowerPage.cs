/*
 * Registers the current month maximum active import power page for CE310. It is tied to both
 * SPODES version strings and placed under the data 'other' node. The class adds nothing of its
 * own: its constructor only hands Main.StringLocalizer to
 * CurrentMonthMaximumActiveImportPowerPageBase.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CE310.Consts;



namespace Oblatia.AdminTools.Libs.CE310.Pages.Datas
{

    [AtDeviceVersion(Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_NODE", TreeNodesType.Data)]
    public class CurrentMonthMaximumActiveImportPowerPage : CurrentMonthMaximumActiveImportPowerPageBase
    {
        public CurrentMonthMaximumActiveImportPowerPage() : base( Main.StringLocalizer )
        {
        }
    }
}
