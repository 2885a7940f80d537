/*
 * Concrete load-management page registered for the listed meter versions under the management tree
 * node. It adds no behaviour of its own: every dependency is forwarded unchanged to
 * LoadRelayPageBase, which builds the commands and groups and runs the exchange. When the device
 * version symbol matches one of these names, the base constructor picks the layout by substring,
 * so the SMPM v1 entry gets the reduced group set and the others get the full set.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Telemetry;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl.Limits;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl.Load;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelayLoadCurrentState;
using Oblatia.AdminTools.SharedResources.Properties;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl
{
    /// <summary>
    /// None of these names contains "CE401", so the telemetry-only layout in the base class applies
    /// only if the version symbol differs from these names.
    /// </summary>
    [AtDeviceVersion("CE207 (SPODES v2)")]
    [AtDeviceVersion("CE207 (SPODES v4)")]
    [AtDeviceVersion("CE208 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v4)")]
    [AtDeviceVersion("CE307 (SPODES v2)")]
    [AtDeviceVersion("CE307 (SPODES v4)")]
    [AtDeviceVersion("CE308 (SPODES v2)")]
    [AtDeviceVersion("CE308 (SPODES v4)")]
    [AtDeviceVersion("CE210 (SPODES v4)")]
    [AtDeviceVersion("CE310 (SPODES v4)")]
    [AtDeviceVersion("CE207 (SMPM v1)")]
    [AtLibraryKey("AT_LIB_NODE_LOAD_MANAGEMENT_PAGE")]
    [AtNode("AT_LIB_NODE_LOAD_MANAGEMENT", TreeNodesType.Management)]
    public class LoadRelayPage : LoadRelayPageBase
    {
        /// <summary>
        /// The command parameter is passed as switchParameter and ends up in the hidden
        /// direct-control group built by the base constructor.
        /// </summary>
        public LoadRelayPage(
            ICEStringLocalizer localizer, DeviceVersion version, Runtime runtime,
            SWITCH_DIO_LOAD_RELAY_COMMAND_PARAMETER switchParameter,
            RelayLoadCurrentStateParametersGroup relayLoadCurrentStateGroup,
            LimitsGroup limitsGroup,
            RelayLoadControlModeGroupExt relayLoadControlModeGroup,
            RelayLoadArbitratorGroup relayLoadArbitratorGroup,
            TelemetryGroup telemetryGroup,
            GeneralGroup generalGroup
        )
            : base(localizer, version, runtime, switchParameter, relayLoadCurrentStateGroup, limitsGroup, relayLoadControlModeGroup, relayLoadArbitratorGroup, telemetryGroup, generalGroup)
        { }
    }
}
