/*
 * Attaches library and caption keys to RelaySignalTelemetryMode through attributes and forwards
 * the localizer. The three-item mode combo box and the JSON handling in Apply come unchanged from
 * the base class.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState
{
    [AtLibraryKey("AT_DIO_SIGNALRELAY1_TELEMETRY_MODE_PARAMETER")]
    [AtCaptionLocalizationKey("AT_DIO_SIGNALRELAY1_TELEMETRY_MODE_PARAMETER_CAPTION")]
    public class DIO_SIGNALRELAY1_TELEMETRY_MODE : RelaySignalTelemetryMode
    {
        public DIO_SIGNALRELAY1_TELEMETRY_MODE(ICEStringLocalizer localizer) : base(localizer)
        {
        }
    }
}
