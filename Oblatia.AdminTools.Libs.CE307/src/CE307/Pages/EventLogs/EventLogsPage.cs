/*
 * Defines an event-log page with no behaviour of its own: the constructor hands EventLogsPageBase
 * this library's assembly, localizer, XML config name, device version and runtime.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE307.Pages.EventLogs;

[AtNode("AT_LIB_JOURNALS", NodesTypes.OTHERS)]
[AtLibraryKey("AT_LIB_NODE_JOURNALS")]
public class EventLogsPage : EventLogsPageBase
{
    /// <summary>
    /// The XML config name goes to the base alongside this class's assembly, not the base class's
    /// assembly.
    /// </summary>
    private const string _configName = @"Oblatia.AdminTools.Libs.CE307.Configs.EventJournalsConfig.xml";
    public EventLogsPage(DeviceVersion version, Runtime runtime) : base(typeof(EventLogsPage).Assembly, Main.StringLocalizer, _configName, version, runtime)
    { }
}
