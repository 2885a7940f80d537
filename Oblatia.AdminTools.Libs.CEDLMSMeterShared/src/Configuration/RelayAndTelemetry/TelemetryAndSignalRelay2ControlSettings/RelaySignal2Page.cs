/*
 * Defines the configuration page for signal relay 2. It takes the relay 2 arbitrator, common and
 * control work groups and hands them to RelaySignalPage, which runs the relay check and then each
 * group's exchange.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay2ControlSettings
{

    /// <summary>
    /// The ten AtDeviceVersion entries here are the same list the relay 3 page carries. The AtNode
    /// path ends in the relay 2 node under the relay and telemetry node.
    /// </summary>
    [AtLibraryKey("AT_RELAY_AND_TELEMETRY_RELAY_SIGNAL_2_PAGE")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_RELAY_AND_TELEMETRY/AT_LIB_NODE_RELAY_SIGNAL_2", TreeNodesType.Page)]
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
    public class RelaySignal2Page : RelaySignalPage
    {
        /// <summary>
        /// The relay type handed to the base is "ST_ARBITRATOR_SIGNALRELAY2", not "SIGNAL_RELAY2".
        /// RelaySignalPage passes this string with FUNC_CHECK_RELAY before any group is exchanged.
        /// </summary>
        public RelaySignal2Page(
            Runtime runtime,
            ICEStringLocalizer localizer,
            DeviceVersion version,
            RelaySignal2ArbitratorGroup relaySignalArbitratorGroup,
            RelaySignal2CommonGroup relaySignalCommonGroup,
            RelaySignal2ControlWorkGroup relaySignalControlWorkGroup)
            : base(runtime, localizer, version, "ST_ARBITRATOR_SIGNALRELAY2", relaySignalArbitratorGroup, relaySignalCommonGroup, relaySignalControlWorkGroup)
        {
        }
    }
}
