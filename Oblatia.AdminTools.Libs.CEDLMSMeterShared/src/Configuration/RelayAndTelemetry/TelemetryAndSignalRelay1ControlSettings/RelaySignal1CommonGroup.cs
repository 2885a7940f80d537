/*
 * Specializes the general relay-signal group for the first telemetry relay, supplying its
 * control-mode and contact-state parameters.
 */
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay1ControlSettings
{
    public class RelaySignal1CommonGroup : RelaySignalOtherGroup
    {
        /// <summary>
        /// The relay name is upper-cased ("TELEMETRY_1") because the base uses it to resolve
        /// RELAY-prefixed keys, and only for the control-mode parameter.
        /// </summary>
        public RelaySignal1CommonGroup(Runtime runtime,
            ICEStringLocalizer localizer,
            RelaySignal1ControlModeParameter SPODES_EVENT_CONTROL_MODE,
            DIO_SIGNALRELAY1_CONTACTSTATE DIO_SIGNALRELAY1_CONTACTSTATE)
            :
            base(runtime, localizer, RelayType.Telemetry_1.ToString().ToUpper(), SPODES_EVENT_CONTROL_MODE, DIO_SIGNALRELAY1_CONTACTSTATE) { }

    }
}
