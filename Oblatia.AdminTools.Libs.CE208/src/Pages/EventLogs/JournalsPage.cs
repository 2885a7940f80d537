/*
 * Binds the shared journals page to CE208. It passes this assembly, the library's localizer and
 * the name of the CE208 event journal XML configuration to JournalsPageBase, which builds the page
 * for the given version.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Reflection;
using DeviceVersion = Oblatia.AdminTools.DataModel.DeviceVersion;

namespace Oblatia.AdminTools.Libs.CE208.Pages.EventLogs
{
    [AtLibraryKey("AT_LIB_NODE_JOURNALS")]
    [AtNode("AT_LIB_JOURNALS", DataModel.TreeNodesType.Page)]
    public class JournalsPage : JournalsPageBase
    {
        private const string _configName = "Oblatia.AdminTools.Libs.CE208.Configs.EventJournalsConfig.xml";

        public JournalsPage(DeviceVersion version, Runtime runtime) : base(typeof(JournalsPage).Assembly, Main.StringLocalizer, _configName, version, runtime)
        {
        }
    }
}
