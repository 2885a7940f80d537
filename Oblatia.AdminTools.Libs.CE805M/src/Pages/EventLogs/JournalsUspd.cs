/*
 * Registers the journals page for this device library under its library key and journals tree
 * node, configured by the event-journal XML named in the constructor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.AdminTools.Libs.CE805M;
using Oblatia.Hes.Exchanger.Core.Abstractions;



namespace Oblatia.AdminTools.Libs.CE805M.Pages.EventLogs
{
    [AtLibraryKey("AT_LIB_NODE_USPD_JOURNALS_PAGE")]
    [AtNode("AT_LIB_JOURNALS", TreeNodesType.JournalsNode)]
    public class JournalsUspd : JournalsPageBase
    {
        /// <summary>
        /// Only configuration is supplied here; page behaviour comes from JournalsPageBase.
        /// </summary>
        public JournalsUspd(DeviceVersion version, Runtime runtime) : base(typeof(JournalsUspd).Assembly, Main.StringLocalizer, "Oblatia.AdminTools.Libs.CE805M.Configs.EventJournalsUspdConfig.xml", version, runtime)
        {
        }
    }
}
