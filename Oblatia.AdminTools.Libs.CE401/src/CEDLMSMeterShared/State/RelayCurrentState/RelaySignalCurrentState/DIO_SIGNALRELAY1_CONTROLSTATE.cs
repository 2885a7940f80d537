/*
 * Attaches library and caption keys to RelayControlState through attributes and forwards the
 * localizer. It adds no members, so its behaviour is whatever RelayControlState defines.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.Common;
using Oblatia.Hes.Exchanger.Core;
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState
{
    [AtLibraryKey("AT_DIO_SIGNALRELAY1_CONTROLSTATE_PARAMETER")]
    [AtCaptionLocalizationKey("AT_DIO_SIGNALRELAY1_CONTROLSTATE_PARAMETER_CAPTION")]
    public class DIO_SIGNALRELAY1_CONTROLSTATE : RelayControlState
    {
        public DIO_SIGNALRELAY1_CONTROLSTATE(ICEStringLocalizer localizer) : base(localizer)
        {
            
        }
    }
}
