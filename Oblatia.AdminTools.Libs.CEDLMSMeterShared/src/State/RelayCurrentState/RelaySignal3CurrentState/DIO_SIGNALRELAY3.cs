using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignal3CurrentState
{
    /// <summary>
    /// The signal relay 3 parameters: each fixes the relay name "SIGNAL3" and carries its own
    /// library key (as the signal relay 1 ones do).
    /// </summary>
    [AtLibraryKey("AT_DIO_SIGNALRELAY3_TELEMETRY_MODE_ONLYREAD_PARAMETER")]
    public class DIO_SIGNALRELAY3_TELEMETRY_MODE : DIO_SIGNALRELAY_TELEMETRY_MODE
    {
        /// <summary>
        /// The relay name comes from the enum member upper-cased, so Signal3 gives "SIGNAL3".
        /// Renaming the member changes the name passed to the base.
        /// </summary>
        public DIO_SIGNALRELAY3_TELEMETRY_MODE(ICEStringLocalizer localizer) : base(localizer, RelayType.Signal3.ToString().ToUpper())
        {
        }
    }

    /// <summary>
    /// This key has no ONLYREAD part, unlike the telemetry mode and contact state keys beside it.
    /// </summary>
    [AtLibraryKey("AT_DIO_SIGNALRELAY3_CONTROLSTATE_PARAMETER")]
    public class DIO_SIGNALRELAY3_CONTROLSTATE : DIO_SIGNALRELAY_CONTROLSTATE
    {
        public DIO_SIGNALRELAY3_CONTROLSTATE(ICEStringLocalizer localizer) : base(localizer, RelayType.Signal3.ToString().ToUpper())
        {
        }
    }

    [AtLibraryKey("AT_DIO_SIGNALRELAY3_CONTACTSTATE_ONLYREAD_PARAMETER")]
    public class DIO_SIGNALRELAY3_CONTACTSTATE : DIO_SIGNALRELAY_CONTACTSTATE
    {
        public DIO_SIGNALRELAY3_CONTACTSTATE(ICEStringLocalizer localizer) : base(localizer, RelayType.Signal3.ToString().ToUpper())
        {
        }
    }

    /// <summary>
    /// Takes no localizer, unlike the three parameters above. The base gets only the relay name.
    /// </summary>
    [AtLibraryKey("AT_DIO_SIGNALRELAY3_LAST_RESULT_PARAMETER")]
    public class DIO_SIGNALRELAY3_ARBITR_LAST_RESULT : RelayArbitrLastResult
    {
        /// <summary>
        /// The same name rule as above gives "SIGNAL3" here.
        /// </summary>
        public DIO_SIGNALRELAY3_ARBITR_LAST_RESULT() : base(RelayType.Signal3.ToString().ToUpper())
        {
        }
    }
}
