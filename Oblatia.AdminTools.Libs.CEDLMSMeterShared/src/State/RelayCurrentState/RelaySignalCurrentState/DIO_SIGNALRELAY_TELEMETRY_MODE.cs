using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState
{
    /// <summary>
    /// Shared base for the signal relay telemetry mode parameters: the read-only mode column; the
    /// group fills the relay name into the state key.
    /// </summary>
    [AtCaptionLocalizationKey("AT_SIGNALRELAY_OPERATION_MODE_CAPTION")]
    [AtMeta<string>("HES_STATE_KEY", "ST_{RELAY}_TELEMETRY_MODE")]
    public class DIO_SIGNALRELAY_TELEMETRY_MODE : RelaySignalMode
    {
        public DIO_SIGNALRELAY_TELEMETRY_MODE(ICEStringLocalizer localizer, string relay) : base(localizer, relay, true)
        {
        }
    }
}
