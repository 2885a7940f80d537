/*
 * Registers the interval maximum active power page for both SPODES version strings, under the data
 * 'other' node. The class holds nothing but a constructor that passes Main.StringLocalizer to
 * IntervalMaximumActivePowerPageBase.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CE310.Consts;


namespace Oblatia.AdminTools.Libs.CE310.Pages.Datas
{
    [AtDeviceVersion(Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_INTERVAL_MAXIMUM_ACTIVE_POWER_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_INTERVAL_MAXIMUM_ACTIVE_POWER_NODE", TreeNodesType.Data)]
    public class IntervalMaximumActivePowerPage : IntervalMaximumActivePowerPageBase
    {
        public IntervalMaximumActivePowerPage() : base(Main.StringLocalizer)
        {
        }
    }
}
