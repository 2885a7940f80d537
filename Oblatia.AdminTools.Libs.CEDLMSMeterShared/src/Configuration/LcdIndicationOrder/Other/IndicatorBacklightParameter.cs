/*
 * Combo box for the LCD backlight, either off when the buttons are idle or always on, stored as
 * the LcdBacklight half of an LcdBacklightModeDTO. SetValue reads only the LcdBacklight field of
 * the incoming JSON. GetValue writes a DTO with the operation-mode field null, mirroring
 * IndicationOperationModeWhenButtonInactivityParameter under the same state key.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core;
using System;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

[AtLibraryKey("AT_INDICATION_INDICATOR_BACKLIGHT_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_INDICATOR_BACKLIGHT_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_INDICATION_BACKLIGHT_MODE")]
public class IndicatorBacklightParameter : ComboBoxCommonParameter<LcdBacklight>
{
    public IndicatorBacklightParameter(ICEStringLocalizer localizer) :
        base(
            values: [
                new(LcdBacklight.Off.ToString(), "0", localizer["INDICATOR_BACKLIGHT_OffWhenButtonsInactivity"]),
                new(LcdBacklight.On.ToString(), "1", localizer["INDICATOR_BACKLIGHT_AlwaysOn"]),
            ])
    {
    }

    public override void SetValue(string? val, bool setState = true)
    {
        // A null input or a JSON null literal skips the base call and marks the state not actual;
        // the DTO's operation-mode field is ignored here.
        if (val is not null && JsonSerializer.Deserialize<LcdBacklightModeDTO>(val) is { } idto)
        {
            // Если разпарсился объект - устанавливаем значение установленное в объекте
            base.SetValue(idto.LcdBacklight.ToString(), setState);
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
        if (Enum.TryParse<LcdBacklight>(base.GetValue(), out var values))
        {   
            // Example: selecting On serializes LcdBacklightModeDTO(null, On), so the JSON carries
            // only the backlight half.
            return JsonSerializer.Serialize(new LcdBacklightModeDTO(null, values));
        }
        else
        {
            return null;
        }
    }
}
