/*
 * Builds the common group for signal relay 3 by pairing its event control mode parameter with its
 * contact-state parameter under RelaySignalOtherGroup.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay3ControlSettings
{
    public class RelaySignal3CommonGroup : RelaySignalOtherGroup
    {
        /// <summary>
        /// The base gets the relay type "SIGNAL_RELAY3", then the control mode parameter before the
        /// contact-state parameter, as in the relay 2 group.
        /// </summary>
        public RelaySignal3CommonGroup(Runtime runtime, ICEStringLocalizer localizer,
            RelaySignal3ControlModeParameter SPODES_EVENT_CONTROL_MODE,
            DIO_SIGNALRELAY3_CONTACTSTATE DIO_SIGNALRELAY_CONTACTSTATE)
            : base(runtime, localizer, RelayType.SIGNAL_RELAY3.ToString().ToUpper(), SPODES_EVENT_CONTROL_MODE, DIO_SIGNALRELAY_CONTACTSTATE)
        {
        }
    }
}
