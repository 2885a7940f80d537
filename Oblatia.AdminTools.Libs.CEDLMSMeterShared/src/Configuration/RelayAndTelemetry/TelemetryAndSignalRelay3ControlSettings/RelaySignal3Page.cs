/*
 * Defines the configuration page for signal relay 3. It takes the relay 3 arbitrator, common and
 * control work groups and hands them to RelaySignalPage, which runs the relay check and then each
 * group's exchange.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay3ControlSettings
{

    /// <summary>
    /// This page uses the same ten AtDeviceVersion entries as the relay 2 page. Its AtNode path
    /// ends in the relay 3 node.
    /// </summary>
    [AtLibraryKey("AT_RELAY_AND_TELEMETRY_RELAY_SIGNAL_3_PAGE")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_RELAY_AND_TELEMETRY/AT_LIB_NODE_RELAY_SIGNAL_3", TreeNodesType.Page)]
    [AtDeviceVersion("CE207 (SPODES v4)")]
    [AtDeviceVersion("CE207 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v4)")]
    [AtDeviceVersion("CE308 (SPODES v2)")]
    [AtDeviceVersion("CE308 (SPODES v4)")]
    [AtDeviceVersion("CE307 (SPODES v2)")]
    [AtDeviceVersion("CE307 (SPODES v4)")]
    [AtDeviceVersion("CE210 (SPODES v4)")]
    [AtDeviceVersion("CE310 (SPODES v4)")]
    public class RelaySignal3Page : RelaySignalPage
    {
        /// <summary>
        /// The base receives "ST_ARBITRATOR_SIGNALRELAY3" as its relay type. That is the string
        /// sent with FUNC_CHECK_RELAY, not the "SIGNAL_RELAY3" form the groups use.
        /// </summary>
        public RelaySignal3Page(
            Runtime runtime,
            ICEStringLocalizer localizer,
            DeviceVersion version,
            RelaySignal3ArbitratorGroup relaySignalArbitratorGroup,
            RelaySignal3CommonGroup relaySignalCommonGroup,
            RelaySignal3ControlWorkGroup relaySignalControlWorkGroup)
            : base(runtime, localizer, version, "ST_ARBITRATOR_SIGNALRELAY3", relaySignalArbitratorGroup, relaySignalCommonGroup, relaySignalControlWorkGroup)
        {
        }
    }
}
