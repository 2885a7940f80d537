/*
 * Specialises RelaySignalControlWorkGroup for signal relay 3, so its constructor accepts only
 * RelaySignal3ModeParameter.
 */
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay3ControlSettings
{
    public class RelaySignal3ControlWorkGroup : RelaySignalControlWorkGroup
    {
        /// <summary>
        /// With "SIGNAL_RELAY3", the base builds the caption key
        /// "AT_SIGNAL_RELAY3_OPERATION_MODE_CAPTION" and uses the same string in its symbol lookup.
        /// </summary>
        public RelaySignal3ControlWorkGroup(Runtime runtime, ICEStringLocalizer localizer, RelaySignal3ModeParameter RELAY_SIGNAL_OPERATION_MODE)
            : base(runtime, localizer, RelayType.SIGNAL_RELAY3.ToString().ToUpper(), RELAY_SIGNAL_OPERATION_MODE)
        {
        }
    }
}
