/*
 * Tags the shared control state parameter with the load relay 1 control state library and caption
 * keys and adds no behavior; the relay page's matching argument carries the same key.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.RelayLoadCurrentState;

[AtLibraryKey(AtLibParConsts.AT_DIO_LOADRELAY1_CONTROLSTATE_PARAMETER)]
[AtCaptionLocalizationKey(AtLibParConsts.AT_DIO_LOADRELAY1_CONTROLSTATE_PARAMETER_CAPTION)]
public class DIO_LOADRELAY1_CONTROLSTATE : RelayControlState
{
    public DIO_LOADRELAY1_CONTROLSTATE() : base()
    {
    }
};
