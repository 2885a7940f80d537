/*
 * Builds the common group for signal relay 2 by pairing its event control mode parameter with its
 * contact-state parameter under RelaySignalOtherGroup.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay2ControlSettings
{
    public class RelaySignal2CommonGroup : RelaySignalOtherGroup
    {
        /// <summary>
        /// The base gets the relay type "SIGNAL_RELAY2" from the upper-cased enum name, then the
        /// control mode parameter before the contact-state parameter.
        /// </summary>
        public RelaySignal2CommonGroup(Runtime runtime, ICEStringLocalizer localizer,
            RelaySignal2ControlModeParameter SPODES_EVENT_CONTROL_MODE,
            DIO_SIGNALRELAY2_CONTACTSTATE DIO_SIGNALRELAY_CONTACTSTATE)
            : base(runtime, localizer, RelayType.SIGNAL_RELAY2.ToString().ToUpper(), SPODES_EVENT_CONTROL_MODE, DIO_SIGNALRELAY_CONTACTSTATE)
        {
        }
    }
}
