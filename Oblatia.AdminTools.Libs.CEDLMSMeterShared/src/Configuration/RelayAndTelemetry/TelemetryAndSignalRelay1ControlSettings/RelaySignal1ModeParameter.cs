/*
 * Binds the shared relay-signal mode parameter to the first telemetry relay.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay1ControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_1_OPERATION_MODE")]
    public class RelaySignal1ModeParameter : RelaySignalMode
    {
        /// <summary>
        /// Telemetry_1 and false are forwarded to RelaySignalMode unchanged.
        /// </summary>
        public RelaySignal1ModeParameter(ICEStringLocalizer localizer) : base(localizer, RelayType.Telemetry_1.ToString(), false) { }
    }
}
