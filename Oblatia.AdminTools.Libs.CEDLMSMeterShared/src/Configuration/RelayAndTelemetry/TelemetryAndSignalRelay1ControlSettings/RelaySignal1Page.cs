/*
 * Builds the configuration page for the first signal relay from its arbitrator, general and
 * control-work groups. It is registered for the device versions listed in its attributes.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay1ControlSettings
{
    [AtNode(
          "AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_RELAY_AND_TELEMETRY/AT_LIB_NODE_RELAY_SIGNAL_1",
           TreeNodesType.InstConfigurationNode)]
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
    [AtLibraryKey("AT_RELAY_AND_TELEMETRY_RELAY_SIGNAL_1_PAGE")]
    public class RelaySignal1Page : RelaySignalPage
    {
        /// <summary>
        /// The arbitrator key passed here must match the one RelaySignal1ArbitratorGroup gives its
        /// own base, so that page and group address the same state.
        /// </summary>
        public RelaySignal1Page(Runtime runtime,
            ICEStringLocalizer localizer,
            DeviceVersion version,
           RelaySignal1ArbitratorGroup relaySignalArbitratorGroup,
           RelaySignal1CommonGroup relaySignalCommonGroup,
           RelaySignal1ControlWorkGroup relaySignalControlWorkGroup) :
           base(runtime, localizer, version, "ST_ARBITRATOR_SIGNALRELAY1", relaySignalArbitratorGroup, relaySignalCommonGroup, relaySignalControlWorkGroup)
        { }
    }
}
