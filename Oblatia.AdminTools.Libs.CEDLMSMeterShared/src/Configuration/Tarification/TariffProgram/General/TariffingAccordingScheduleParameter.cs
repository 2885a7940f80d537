/*
 * Shows schedule-based tariffing as a two-entry combo box, TurnOff entry first, whose selected
 * index 0 or 1 is exchanged with the meter as the text "0" or "1".
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.General;

[AtLibraryKey("AT_TARIFFING_ACCORDING_SCHEDULE")]
[AtCaptionLocalizationKey("AT_TARIFFING_ACCORDING_SCHEDULE_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_TARIFFING_ACCORDING_SCHEDULE")]
public class TariffingAccordingScheduleParameter : 
    CommonReadWriteParameter
{
    public TariffingAccordingScheduleParameter(
        ICEStringLocalizer localizer)
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.Editable;
        State = ParameterState.NotRead;
        Values =
        [
            new()
            {
                Editable = true,
                Editor = Editor.CreateCommonComboBox(new object[]
                {
                    localizer["TARIFFING_ACCORDING_SCHEDULE_TurnOff"],
                    localizer["TARIFFING_ACCORDING_SCHEDULE_TurnOn"]
                }),
                Value = null
            }
        ];
    }

    public override string? GetValue()
    {
        var valueRaw = Values[0].Value;
        // Only indices 0 and 1 are valid. Anything else, including an unselected null, marks the
        // parameter failed and returns null, so no write happens.
        if (valueRaw != null && int.TryParse(valueRaw.ToString(), out int val))
        {
            if (val == 0 || val == 1)
                return val.ToString();
        }
        
        SetState(false);
        return null;
    }

    public override void SetValue(string? val, bool setState = true)
    {
        // Only the text "0" or "1" is accepted. Other input, such as "2" or null, leaves the
        // current selection unchanged and marks the parameter failed.
        if (val != null && int.TryParse(val, out int currVal))
        {
            if (currVal == 0 || currVal == 1)
            {
                Values[0].Value = currVal;
                
                SetState(true);
                return;
            }
        }
        
        SetState(false);
    }
}
