using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

/// <summary>
/// Display time of each screen in battery mode, a byte limited to the range 5..30.
/// </summary>
[AtLibraryKey("AT_INDICATION_TIME_WITHOUT_POWER_MODE_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_TIME_WITHOUT_POWER_MODE_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_INDICATION_DISPLAY_TIME")]
public class IndicationTimeWithoutPowerModeParameter : NumberEditorCommonParameter
{
    public IndicationTimeWithoutPowerModeParameter() : base(typeof(byte), 5, 30)
    {
    }

    public override void SetValue(string? val, bool setState = true)
    {
        // Reads only the InBatteryPower field of IndicationDisplayTimeDTO. Null input marks the
        // state as not actual.
        if (val is not null && JsonSerializer.Deserialize<IndicationDisplayTimeDTO>(val) is { } dto)
        {
            // Если разпарсился объект - устанавливаем значение установленное в объекте
            base.SetValue(dto.InBatteryPower.ToString(), setState);
        }
        else
        {
            // Если не удалось разобрать входные данные - неактуальное состояние параметра
            SetState(false);
        }
    }

    /// <summary>
    ///  Упаковывает состояние параметра в формат IndicationDisplayTimeDTO. Если не может упаковать, то возвращает null
    /// </summary>
    public override string? GetValue()
    {
        // Text that does not parse as a byte gives null instead of JSON.
        if (byte.TryParse(base.GetValue(), out var values))
        {
            // InModeAuto is left null, so this DTO carries only the battery-mode time.
            return JsonSerializer.Serialize(new IndicationDisplayTimeDTO(null, values));
        }
        else
        {
            return null;
        }
    }
}
