using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.Users;

/// <summary>
/// The users page: the user slots, each group exchanging itself.
/// </summary>
[AtLibraryKey("AT_USERS_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_USERS_PAGE", TreeNodesType.Page)]
public class UsersPage(Runtime runtime) : DecoratorVersionPage([new UsersGroup(runtime)]);
