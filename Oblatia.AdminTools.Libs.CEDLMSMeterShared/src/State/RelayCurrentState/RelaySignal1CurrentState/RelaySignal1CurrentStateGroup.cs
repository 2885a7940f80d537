/*
 * Declares the signal relay 1 parameters: telemetry mode, control state, contact state and
 * arbitrator last result. It also declares the group that holds them. Each parameter subclasses a
 * shared signal relay type and passes "SIGNAL1", which is RelayType.Signal1 upper-cased. The group
 * constructor takes these four concrete types and forwards them, with the same relay name, to the
 * shared RelaySignalCurrentStateParametersGroup. That base class builds the table and performs the
 * reads.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignal1CurrentState
{
    [AtLibraryKey("AT_DIO_SIGNALRELAY1_TELEMETRY_MODE_ONLYREAD_PARAMETER")]
    public class DIO_SIGNALRELAY1_TELEMETRY_MODE : DIO_SIGNALRELAY_TELEMETRY_MODE
    {
        public DIO_SIGNALRELAY1_TELEMETRY_MODE(ICEStringLocalizer localizer) : base(localizer, RelayType.Signal1.ToString().ToUpper())
        {
        }
    }

    [AtLibraryKey("AT_DIO_SIGNALRELAY1_CONTROLSTATE_PARAMETER")]
    public class DIO_SIGNALRELAY1_CONTROLSTATE : DIO_SIGNALRELAY_CONTROLSTATE
    {
        public DIO_SIGNALRELAY1_CONTROLSTATE(ICEStringLocalizer localizer) : base(localizer, RelayType.Signal1.ToString().ToUpper())
        {
        }
    }

    [AtLibraryKey("AT_DIO_SIGNALRELAY1_CONTACTSTATE_ONLYREAD_PARAMETER")]
    public class DIO_SIGNALRELAY1_CONTACTSTATE : DIO_SIGNALRELAY_CONTACTSTATE
    {
        public DIO_SIGNALRELAY1_CONTACTSTATE(ICEStringLocalizer localizer) : base(localizer, RelayType.Signal1.ToString().ToUpper())
        {
        }
    }

    [AtLibraryKey("AT_DIO_SIGNALRELAY1_LAST_RESULT_PARAMETER")]
    public class DIO_SIGNALRELAY1_ARBITR_LAST_RESULT : RelayArbitrLastResult
    {
        public DIO_SIGNALRELAY1_ARBITR_LAST_RESULT() : base(RelayType.Signal1.ToString().ToUpper())
        {
        }
    }

    /// <summary>
    /// Requiring the Signal1-specific parameter types in the constructor means this group can only
    /// be built with relay 1's parameters. This keeps them from being mixed with another relay's.
    /// </summary>
    public class RelaySignal1CurrentStateParametersGroup : RelaySignalCurrentStateParametersGroup
    {
        /// <summary>
        /// "SIGNAL1" becomes the caption prefix of the group and the value used for "RELAY" when
        /// state keys are resolved during reads.
        /// </summary>
        public RelaySignal1CurrentStateParametersGroup(ICEStringLocalizer localizer, Runtime runtime, DeviceVersion version, DIO_SIGNALRELAY1_TELEMETRY_MODE telemetryModeParameter, DIO_SIGNALRELAY1_CONTROLSTATE controlParameter, DIO_SIGNALRELAY1_CONTACTSTATE contactParameter, DIO_SIGNALRELAY1_ARBITR_LAST_RESULT arbitrLastResult) : base(localizer, runtime, version, RelayType.Signal1.ToString().ToUpper(), telemetryModeParameter, controlParameter, contactParameter, arbitrLastResult)
        {
        }
    }
}
