/*
 * Tags the shared contact state parameter with the signal relay 1 contact state library and
 * caption keys and adds no behavior; the relay page's matching constructor argument carries the
 * same key.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.RelaySignalCurrentState;

[AtLibraryKey(AtLibParConsts.AT_DIO_SIGNALRELAY1_CONTACTSTATE_PARAMETER)]
[AtCaptionLocalizationKey(AtLibParConsts.AT_DIO_SIGNALRELAY1_CONTACTSTATE_PARAMETER_CAPTION)]
public class DIO_SIGNALRELAY1_CONTACTSTATE : RelaySignalContactState
{
    public DIO_SIGNALRELAY1_CONTACTSTATE() : base()
    {
    }
};
