/*
 * Registers the event journals page as an event log node, with no version attribute on it.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE401.Pages.EventLogs
{
    [AtLibraryKey(
       "AT_LIB_NODE_JOURNALS")]
    [AtNodeAttribute(
        "AT_LIB_JOURNALS",
        TreeNodesType.EventLogNode)]
    public class JournalsPage : JournalsPageBase
    {
        /// <summary>
        /// This manifest name must match the embedded configuration resource, because the base
        /// receives this assembly together with the name.
        /// </summary>
        private const string _configName = "Oblatia.AdminTools.Libs.CE401.Configs.EventJournalsConfig.xml";

        public JournalsPage(DeviceVersion version, Runtime runtime) : base(typeof(JournalsPage).Assembly, Main.StringLocalizer, _configName, version, runtime)
        {
        }
    }
}
