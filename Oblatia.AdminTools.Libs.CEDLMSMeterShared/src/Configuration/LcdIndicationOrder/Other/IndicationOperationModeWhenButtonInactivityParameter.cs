/*
 * Combo box parameter for what the display does once the buttons go idle: off, back to the start
 * frame, or on. SetValue unpacks only the operation-mode field from an LcdBacklightModeDTO JSON
 * string. GetValue packs the selected item back into that DTO with the backlight field left null.
 * This parameter and IndicatorBacklightParameter each carry one half of the same DTO under the
 * shared ST_INDICATION_BACKLIGHT_MODE state key.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

[AtLibraryKey("AT_INDICATION_OPERATION_MODE_WHEN_BUTTON_INACTIVITY_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_OPERATION_MODE_WHEN_BUTTON_INACTIVITY_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_INDICATION_BACKLIGHT_MODE")]
public class IndicationOperationModeWhenButtonInactivityParameter : ComboBoxCommonParameter<LcdOperationModeWhenButtonsInactivity>
{
    /// <summary>
    /// Items list the enum names in the order Off, ToStartFrame, On, with the strings 0 to 2 and
    /// localized captions; SetValue and GetValue both work with the enum names.
    /// </summary>
    public IndicationOperationModeWhenButtonInactivityParameter(ICEStringLocalizer localizer) :
        base(
            values: [
                new(LcdOperationModeWhenButtonsInactivity.Off.ToString(), "0", localizer["INDICATION_BACKLIGHT_MODE_Disable"]),
                new(LcdOperationModeWhenButtonsInactivity.ToStartFrame.ToString(), "1", localizer["INDICATION_BACKLIGHT_MODE_ToStartFrame"]),
                new(LcdOperationModeWhenButtonsInactivity.On.ToString(), "2", localizer["INDICATION_BACKLIGHT_MODE_Enable"]),
            ])
    { 
    
    }

    public override void SetValue(string? val, bool setState = true)
    {
        // A null string or a JSON null literal leads to the else branch and marks the state not
        // actual; the DTO's backlight field is ignored here.
        if(val is not null && JsonSerializer.Deserialize<LcdBacklightModeDTO>(val) is { } idto)
        {
            base.SetValue(idto.LcdOperationModeWhenButtonsInactivity.ToString(), setState);
        }
        else
        {
            // Если не удалось разобрать входные данные - неактуальное состояние параметра
            SetState(false);
        }
    }

    /// <summary>
    ///  Упаковывает состояние параметра в формат LcdBacklightModeDTO. Если не может упаковать, то возвращает null
    /// </summary>
    public override string? GetValue()
    {   
        // If base.GetValue gives null or text that is no LcdOperationModeWhenButtonsInactivity
        // name or number, TryParse fails and null is returned instead of JSON.
        if (Enum.TryParse<LcdOperationModeWhenButtonsInactivity>(base.GetValue(), out var values))
        {   
            return JsonSerializer.Serialize(new LcdBacklightModeDTO(values, null));
        }
        else
        {
            return null;
        }
    }
}
