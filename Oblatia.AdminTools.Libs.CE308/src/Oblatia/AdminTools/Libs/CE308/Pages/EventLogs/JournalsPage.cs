/*
 * Shows the CE308 event journals by handing JournalsPageBase this assembly, the library's shared
 * localizer, the journal config resource name, the device version and the runtime.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE308.Pages.EventLogs
{
    /// <summary>
    /// The event journals of Configs/EventJournalsConfig.xml (embedded), as the other DLMS libraries show them.
    /// </summary>
    [AtLibraryKey("AT_LIB_NODE_JOURNALS")]
    [AtNode("AT_LIB_JOURNALS", TreeNodesType.Journals)]
    public class JournalsPage : JournalsPageBase
    {
        /// <summary>
        /// Manifest resource name in the assembly given to the base; moving or renaming the XML
        /// file changes this name and breaks the lookup.
        /// </summary>
        private const string _configName = "Oblatia.AdminTools.Libs.CE308.Configs.EventJournalsConfig.xml";

        public JournalsPage(DeviceVersion version, Runtime runtime) : base(typeof(JournalsPage).Assembly, Main.StringLocalizer, _configName, version, runtime)
        {
        }
    }
}
