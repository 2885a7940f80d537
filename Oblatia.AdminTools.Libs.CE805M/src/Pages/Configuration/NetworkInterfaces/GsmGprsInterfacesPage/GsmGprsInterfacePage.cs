using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.NetworkInterfaces.GsmGprsInterfacesPage;

/// <summary>
/// The GSM/GPRS interfaces page: the module, CSD, GPRS and SIM card parameters, each group exchanging itself.
/// </summary>
[AtLibraryKey("AT_GSM_GPRS_INTERFACES_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_NETWORK_INTERFACES/AT_LIB_NODE_GSM_GPRS_INTERFACES_PAGE", TreeNodesType.Page)]
public class GsmGprsInterfacePage(Runtime runtime) : DecoratorVersionPage([new GsmGprsInterfacesGroup(runtime), new CsdParametersGroup(runtime), new GprsParametersGroup(runtime), new SimCardParametersGroup(runtime)]);
