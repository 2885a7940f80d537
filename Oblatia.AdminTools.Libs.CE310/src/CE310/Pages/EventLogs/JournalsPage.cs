/*
 * Defines the event journals page at the root of the journals tree. The constructor takes the
 * device version and the runtime, and passes them to JournalsPageBase along with this assembly,
 * Main.StringLocalizer and the journals config name.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CE310.Consts;

namespace Oblatia.AdminTools.Libs.CE310.Pages.EventLogs
{
    [AtLibraryKey("AT_LIB_NODE_JOURNALS")]
    [AtNode("AT_LIB_JOURNALS", TreeNodesType.Journals)]
    public class JournalsPage : JournalsPageBase
    {
        /// <summary>
        /// Full name of the XML journal config. It is paired with this assembly in the base call,
        /// so it must match the name the file has there.
        /// </summary>
        private const string _configName = "Oblatia.AdminTools.Libs.CE310.Configs.EventJournalsConfig.xml";

        public JournalsPage(DeviceVersion version, Runtime runtime) : base(typeof(JournalsPage).Assembly, 
                                                                           Main.StringLocalizer, 
                                                                           _configName, 
                                                                           version, 
                                                                           runtime)
        {
        }
    }
}
