/*
 * Journals page for the device; JournalsPageBase gets this assembly and an XML config name for the
 * event journals, plus the device version and runtime.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Journals
{
    [AtNode("AT_LIB_JOURNALS", TreeNodesType.Journals)]
    [AtLibraryKey("AT_LIB_NODE_JOURNALS")]
    public class JournalsPage : JournalsPageBase
    {
        /// <summary>
        /// Passed with typeof(JournalsPage).Assembly, so renaming or moving the config file means
        /// updating this string.
        /// </summary>
        const string _configName = "Oblatia.AdminTools.Libs.CE207.Configs.EventJournalsConfig.xml";
        public JournalsPage(DeviceVersion version, Runtime runtime) : base(typeof(JournalsPage).Assembly, Main.StringLocalizer!, _configName, version, runtime)
        {
        }
    }
}
