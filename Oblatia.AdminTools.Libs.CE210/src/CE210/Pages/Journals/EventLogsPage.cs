/*
 * Journals tab page whose behaviour comes from the shared event-log base; this subclass only
 * supplies its own assembly, the string localizer and the name of the embedded configuration
 * resource.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.JournalsLib.Configuration;
using Oblatia.AdminTools.DataModel.JournalsUILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.Cloud.Primitives.Json.Serialization.UILib;
using System.Reflection;
using System.Text.Json;
using Oblatia.AdminTools.DataModel.Tree;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Journals;

[AtLibraryKey("AT_LIB_NODE_JOURNALS")]
[AtNode("AT_LIB_JOURNALS", NodesTypes.MENUITEM_TABPAGE)]
public class EventLogsPage : EventLogsPageBase
{
    /// <summary>
    /// Name of the event-journal configuration resource, passed to the base together with the
    /// assembly that contains this page.
    /// </summary>
    private const string _configName = "Oblatia.AdminTools.Libs.CE210.Configs.EventJournalsConfig.xml";
    public EventLogsPage(DeviceVersion version, Runtime runtime)
        : base(typeof(EventLogsPage).Assembly, Main.StringLocalizer,
              _configName, version, runtime)
    {
    }
}
