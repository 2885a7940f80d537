/*
 * Binds the shared signal-relay contact-state parameter to the first telemetry relay.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay1ControlSettings
{
    [AtCaptionLocalizationKey("AT_DIO_SIGNALRELAY_CONTACTSTATE_CONNECTED_CAPTION")]
    [AtLibraryKey("AT_DIO_SIGNALRELAY1_CONTACTSTATE_PARAMETER")]
    public class DIO_SIGNALRELAY1_CONTACTSTATE : RelaySignalContactState
    {
        /// <summary>
        /// The Telemetry_1 enum name and false are passed unchanged to RelaySignalContactState,
        /// which defines what both arguments mean.
        /// </summary>
        public DIO_SIGNALRELAY1_CONTACTSTATE(ICEStringLocalizer localizer) : base(localizer, RelayType.Telemetry_1.ToString(), false) { }

    }
}
