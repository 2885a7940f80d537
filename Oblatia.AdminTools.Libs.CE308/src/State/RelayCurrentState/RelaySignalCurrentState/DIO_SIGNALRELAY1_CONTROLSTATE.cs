/*
 * Tags the shared control state parameter with the signal relay 1 control state library and
 * caption keys and adds no behavior; the relay page's matching constructor argument carries the
 * same key.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.RelaySignalCurrentState;

[AtLibraryKey(AtLibParConsts.AT_DIO_SIGNALRELAY1_CONTROLSTATE_PARAMETER)]
[AtCaptionLocalizationKey(AtLibParConsts.AT_DIO_SIGNALRELAY1_CONTROLSTATE_PARAMETER_CAPTION)]
public class DIO_SIGNALRELAY1_CONTROLSTATE : RelayControlState
{
    public DIO_SIGNALRELAY1_CONTROLSTATE() : base()
    {
    }
};
