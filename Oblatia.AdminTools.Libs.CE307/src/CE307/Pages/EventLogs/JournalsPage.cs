using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE307.Pages.EventLogs
{
    /// <summary>
    /// The page layout is read from an embedded configuration resource in this assembly, so the
    /// constant must match the resource's full manifest name, and renaming or moving the file
    /// changes that name.
    /// </summary>
    [AtNode("AT_LIB_JOURNALS", TreeNodesType.EventLogs)]
    [AtLibraryKey("AT_LIB_NODE_JOURNALS")]
    public class JournalsPage : JournalsPageBase
    {
        /// <summary> Имя файла конфигурации</summary>
        private const string _configName = "Oblatia.AdminTools.Libs.CE307.Configs.EventJournalsConfig.xml";

        /// <summary> Конструктор.</summary>
        /// <param name="version">Версия устройства.</param>
        /// <param name="runtime">Среда для доступа к функциям клиента для Exchander.</param>
        public JournalsPage(DeviceVersion version, Runtime runtime)
            : base(typeof(JournalsPage).Assembly, Main.StringLocalizer, _configName, version, runtime)
        {
        }
    }
}
