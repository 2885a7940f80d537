/*
 * Attaches the library and caption keys to RelaySignalContactState through attributes. The
 * constructor only forwards the localizer, so all parsing and display come from the base class.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState
{
    [AtLibraryKey("AT_DIO_SIGNALRELAY1_CONTACTSTATE_PARAMETER")]
    [AtCaptionLocalizationKey("AT_DIO_SIGNALRELAY1_CONTACTSTATE_PARAMETER_CAPTION")]
    public class DIO_SIGNALRELAY1_CONTACTSTATE : RelaySignalContactState
    {
        public DIO_SIGNALRELAY1_CONTACTSTATE(ICEStringLocalizer localizer) : base(localizer)
        {
        }
    }
}
