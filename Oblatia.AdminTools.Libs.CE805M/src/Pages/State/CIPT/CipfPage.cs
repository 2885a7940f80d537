using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Pages.State.CIPT.Group;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.State.CIPT;

/// <summary>
/// The CIPF page: the protection module's state, read as one group.
/// </summary>
[AtLibraryKey("AT_CIPF_PAGE")]
[AtNode("AT_LIB_NODE_STATE/AT_LIB_NODE_CIPF_PAGE", TreeNodesType.Page)]
public class CipfPage(Runtime runtime) : DecoratorVersionPage([new CipfGroup(runtime)]);
