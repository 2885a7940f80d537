/*
 * Ties the shared RelayControlMode parameter to signal relay 2. Only the attributes and the relay
 * type string differ from the relay 3 version.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay2ControlSettings
{
    [AtLibraryKey("AT_RELAY_SIGNAL_2_SPODES_EVENT_CONTROL_MODE")]
    [AtCaptionLocalizationKey("AT_SPODES_EVENT_CONTROL_MODE_CAPTION")]
    public class RelaySignal2ControlModeParameter : RelayControlMode
    {
        /// <summary>
        /// Unlike the contact-state and mode parameters, this base constructor takes no boolean
        /// flag.
        /// </summary>
        public RelaySignal2ControlModeParameter(ICEStringLocalizer localizer)
            : base(localizer, RelayType.SIGNAL_RELAY2.ToString().ToUpper())
        {
        }
    }
}
