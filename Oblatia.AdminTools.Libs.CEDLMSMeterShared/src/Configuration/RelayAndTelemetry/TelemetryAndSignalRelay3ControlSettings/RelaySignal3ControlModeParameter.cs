/*
 * Ties the shared RelayControlMode parameter to signal relay 3. Only the attributes and the relay
 * type string differ from the relay 2 version.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay3ControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_3_SPODES_EVENT_CONTROL_MODE")]
    [AtCaptionLocalizationKey("AT_SPODES_EVENT_CONTROL_MODE_CAPTION")]
    public class RelaySignal3ControlModeParameter : RelayControlMode
    {
        /// <summary>
        /// This base constructor takes only the localizer and the relay type string
        /// "SIGNAL_RELAY3", with no boolean flag.
        /// </summary>
        public RelaySignal3ControlModeParameter(ICEStringLocalizer localizer)
            : base(localizer, RelayType.SIGNAL_RELAY3.ToString().ToUpper())
        {
        }
    }
}
