/*
 * Specializes the shared control-work group for the first telemetry relay, holding its
 * operation-mode parameter.
 */
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay1ControlSettings
{
    public class RelaySignal1ControlWorkGroup : RelaySignalControlWorkGroup
    {
        public RelaySignal1ControlWorkGroup(Runtime runtime,
            ICEStringLocalizer localizer,
             RelaySignal1ModeParameter RELAY_SIGNAL_1_OPERATION_MODE)
            :
            base(runtime, localizer, RelayType.Telemetry_1.ToString().ToUpper(), RELAY_SIGNAL_1_OPERATION_MODE) { }

    }
}
