/*
 * Binds the shared signal relay current-state group to relay 2. It passes "SIGNAL2" and the relay
 * 2 parameter types, so the base class reads and displays that relay's telemetry mode, control,
 * contact and arbitrator values.
 */
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignal2CurrentState
{
    public class RelaySignal2CurrentStateParametersGroup : RelaySignalCurrentStateParametersGroup
    {
        /// <summary>
        /// The relay name given to the base is used for the caption key ("SIGNAL2_CURRENT_STATE")
        /// and for resolving state keys.
        /// </summary>
        public RelaySignal2CurrentStateParametersGroup(ICEStringLocalizer localizer, Runtime runtime, DeviceVersion version, DIO_SIGNALRELAY2_TELEMETRY_MODE telemetryModeParameter, DIO_SIGNALRELAY2_CONTROLSTATE controlParameter, DIO_SIGNALRELAY2_CONTACTSTATE contactParameter, DIO_SIGNALRELAY2_ARBITR_LAST_RESULT arbitrLastResult) : base(localizer, runtime, version, RelayType.Signal2.ToString().ToUpper(), telemetryModeParameter, controlParameter, contactParameter, arbitrLastResult)
        {

        }
    }
}
