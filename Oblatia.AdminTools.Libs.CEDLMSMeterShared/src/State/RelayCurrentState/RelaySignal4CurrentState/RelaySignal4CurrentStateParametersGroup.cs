/*
 * Binds the shared signal relay current-state group to relay 4. It passes "SIGNAL4" and the relay
 * 4 parameter types, so the base class reads and displays that relay's telemetry mode, control,
 * contact and arbitrator values.
 */
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignal4CurrentState
{
    public class RelaySignal4CurrentStateParametersGroup : RelaySignalCurrentStateParametersGroup
    {
        /// <summary>
        /// The relay name given to the base is used for the caption key ("SIGNAL4_CURRENT_STATE")
        /// and for resolving state keys.
        /// </summary>
        public RelaySignal4CurrentStateParametersGroup(ICEStringLocalizer localizer, Runtime runtime, DeviceVersion version, DIO_SIGNALRELAY4_TELEMETRY_MODE telemetryModeParameter, DIO_SIGNALRELAY4_CONTROLSTATE controlParameter, DIO_SIGNALRELAY4_CONTACTSTATE contactParameter, DIO_SIGNALRELAY4_ARBITR_LAST_RESULT arbitrLastResult) : base(localizer, runtime, version, RelayType.Signal4.ToString().ToUpper(), telemetryModeParameter, controlParameter, contactParameter, arbitrLastResult)
        {

        }
    }
}
