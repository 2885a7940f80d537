using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.State.StatusGsmGprsInterface;

/// <summary>
/// The GSM/GPRS interface status page: the module, its network registration and the SIM card, each group exchanging itself.
/// </summary>
[AtLibraryKey("AT_STATUS_GSM_GPRS_INTERFACE_PAGE")]
[AtNode("AT_LIB_NODE_STATE/AT_LIB_NODE_STATUS_GSM_GPRS_INTERFACE_PAGE", TreeNodesType.Page)]
public class GsmGprsInterfaceStatusPage(Runtime runtime) : DecoratorVersionPage([new GsmModuleStatusGroup(runtime), new RegistrationStatusGroup(runtime), new SimCardStatusGroup(runtime)]);
