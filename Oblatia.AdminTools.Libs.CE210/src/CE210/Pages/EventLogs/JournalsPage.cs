/*
 * Defines the CE210 event journals page, which its attributes mark as a journals-type library tree
 * node. It hands the base class this assembly, the localizer, the embedded configuration name, the
 * device version and the runtime, and adds no logic of its own.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.Hes.Exchanger.Core.Abstractions;

#pragma warning disable IDE0130

namespace Oblatia.AdminTools.Libs.CE210.Pages.EventLogs;

[AtLibraryKey("AT_LIB_NODE_JOURNALS"), AtNode("AT_LIB_JOURNALS", TreeNodesType.Journals)]
public class JournalsPage : JournalsPageBase
{
	/// <summary>
	/// Наименование файла с конфигурацией журналов событий
	/// </summary>
	private const string _configName = "Oblatia.AdminTools.Libs.CE210.Configs.EventJournalsConfig.xml";

	public JournalsPage(DeviceVersion version, Runtime runtime) : base(typeof(JournalsPage).Assembly, Main.StringLocalizer, _configName, version, runtime)
	{ 
	}
}
