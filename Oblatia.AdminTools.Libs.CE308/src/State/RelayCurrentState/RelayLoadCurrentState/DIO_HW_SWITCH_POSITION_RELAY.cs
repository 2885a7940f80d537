/*
 * Tags the shared switch position parameter with the load relay 1 switch position library and
 * caption keys and adds no behavior; the relay page's matching constructor argument carries the
 * same key.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.RelayLoadCurrentState;

[AtLibraryKey(AtLibParConsts.AT_DIO_LOADRELAY1_SWITCH_POSITION_PARAMETER)]
[AtCaptionLocalizationKey(AtLibParConsts.AT_DIO_LOADRELAY1_SWITCH_POSITION_PARAMETER_CAPTION)]
public class DIO_HW_SWITCH_POSITION_RELAY : RelaySwitchPosition
{
    public DIO_HW_SWITCH_POSITION_RELAY() : base()
    {
    }
};
