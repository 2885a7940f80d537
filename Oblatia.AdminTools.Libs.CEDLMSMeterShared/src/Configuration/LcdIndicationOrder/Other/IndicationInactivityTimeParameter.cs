/*
 * Numeric editor parameter for the button inactivity time, tagged with library, caption and HES
 * state keys; it overrides neither SetValue nor GetValue, so reading and writing follow the base
 * number editor.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

[AtLibraryKey("AT_INDICATION_BUTTON_INACTIVITY_TIME_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_BUTTON_INACTIVITY_TIME_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_INDICATION_BUTTON_INACTIVITY_TIME")]
public class IndicationInactivityTimeParameter : NumberEditorCommonParameter
{
    /// <summary>
    /// Passes byte as the value type with 10 and 255 to the base; 255 is also the largest value a
    /// byte can hold.
    /// </summary>
    public IndicationInactivityTimeParameter() : base(typeof(byte), 10, 255)
    {
    }
}
