/*
 * Binds the shared signal relay current-state group to relay 3. It passes "SIGNAL3" and the relay
 * 3 parameter types, so the base class reads and displays that relay's telemetry mode, control,
 * contact and arbitrator values.
 */
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignal3CurrentState
{
    public class RelaySignal3CurrentStateParametersGroup : RelaySignalCurrentStateParametersGroup
    {
        /// <summary>
        /// The relay name given to the base is used for the caption key ("SIGNAL3_CURRENT_STATE")
        /// and for resolving state keys.
        /// </summary>
        public RelaySignal3CurrentStateParametersGroup(ICEStringLocalizer localizer, Runtime runtime, DeviceVersion version, DIO_SIGNALRELAY3_TELEMETRY_MODE telemetryModeParameter, DIO_SIGNALRELAY3_CONTROLSTATE controlParameter, DIO_SIGNALRELAY3_CONTACTSTATE contactParameter, DIO_SIGNALRELAY3_ARBITR_LAST_RESULT arbitrLastResult) : base(localizer, runtime, version, RelayType.Signal3.ToString().ToUpper(), telemetryModeParameter, controlParameter, contactParameter, arbitrLastResult)
        {

        }
    }
}
