/*
 * Binds the shared relay control-mode parameter to the first telemetry relay.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Cloud.Primitives.Exchange.DioControl;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay1ControlSettings
{
    [AtCaptionLocalizationKey("AT_SPODES_EVENT_CONTROL_MODE_CAPTION")]
    [AtLibraryKey("AT_RELAY_SIGNAL_1_SPODES_EVENT_CONTROL_MODE")]
    public class RelaySignal1ControlModeParameter : RelayControlMode
    {
        /// <summary>
        /// This passes the enum name as is ("Telemetry_1"), whereas the groups pass it upper-cased.
        /// </summary>
        public RelaySignal1ControlModeParameter(ICEStringLocalizer localizer) : base(localizer, RelayType.Telemetry_1.ToString()) { }
    }
}
