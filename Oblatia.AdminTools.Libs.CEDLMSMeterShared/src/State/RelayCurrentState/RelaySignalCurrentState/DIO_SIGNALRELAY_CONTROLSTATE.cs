/*
 * Declares the control state and contact state parameter types shared by every signal relay. The
 * per-relay subclasses supply the relay name. Both types share one caption key across all relays,
 * and the contact state always passes true as the third base argument.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState
{
    [AtCaptionLocalizationKey("AT_DIO_SIGNALRELAY_CONTROLSTATE_PARAMETER_CAPTION")]
    public class DIO_SIGNALRELAY_CONTROLSTATE : RelayControlState
    {
        public DIO_SIGNALRELAY_CONTROLSTATE(ICEStringLocalizer localizer, string relay) : base(localizer, relay)
        {
        }
    }

    [AtCaptionLocalizationKey("AT_DIO_SIGNALRELAY_CONTACTSTATE_CAPTION")]
    public class DIO_SIGNALRELAY_CONTACTSTATE : RelaySignalContactState
    {
        /// <summary>
        /// The contact state fixes the base's third argument to true for every signal relay, so
        /// subclasses cannot choose it.
        /// </summary>
        public DIO_SIGNALRELAY_CONTACTSTATE(ICEStringLocalizer localizer, string relay) : base(localizer, relay, true)
        {
        }
    }
}
