using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.SpecialParameters;

/// <summary>
/// The special parameters page: the unit's and the meters' special parameters, the additional timeouts, the shortened meter serial numbers and the meters' clock synchronization, each group exchanging itself.
/// </summary>
[AtLibraryKey("AT_SPECIAL_PARAMETERS_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_SPECIAL_PARAMETERS_PAGE", TreeNodesType.Page)]
public class SpecialParametersPage(Runtime runtime) : DecoratorVersionPage([new SpecialParametersGroup(runtime), new SpecialParametersMDIGroup(runtime), new AdditionalTimeoutsGroup(runtime), new ShorteningMdiSerialNumbersGroup(runtime), new DisablingSynchronizationRtcMetersGroup(runtime)]);
