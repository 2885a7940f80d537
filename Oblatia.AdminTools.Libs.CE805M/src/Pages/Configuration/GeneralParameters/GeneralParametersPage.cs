using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.GeneralParameters;

/// <summary>
/// The general parameters page: the unit's general parameters, the SSH client, the SSH server, the TCP server and
/// the logging, each group exchanging itself.
/// </summary>
[AtLibraryKey("AT_GENERAL_PARAMETERS_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_GENERAL_PARAMETERS_PAGE", TreeNodesType.Page)]
public class GeneralParametersPage(Runtime runtime) : DecoratorVersionPage([new GeneralParametersGroup(runtime), new ClientSshGroup(runtime),
    new ServerSshGroup(runtime), new TcpServerGroup(runtime), new LoggingGroup(runtime)]);
