/*
 * Tags the shared relay state parameter with the load relay 1 state library and caption keys and
 * adds no behavior; the relay page's matching argument carries the same key.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.RelayLoadCurrentState;

[AtLibraryKey(AtLibParConsts.AT_DIO_LOADRELAY1_STATE_PARAMETER)]
[AtCaptionLocalizationKey(AtLibParConsts.AT_DIO_LOADRELAY1_STATE_PARAMETER_CAPTION)]
public class DIO_LOADRELAY1 : RelayState
{
    public DIO_LOADRELAY1() : base()
    {
    }
};
