using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

/// <summary>
/// Display time of each screen in auto-scroll mode, a byte limited to the range 5..30.
/// </summary>
[AtLibraryKey("AT_INDICATION_TIME_IN_AUTOSCROLL_MODE_PARAMETER")]
[AtCaptionLocalizationKey("AT_INDICATION_TIME_IN_AUTOSCROLL_MODE_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_INDICATION_DISPLAY_TIME")]
public class IndicationTimeInAutoscrollModeParameter : NumberEditorCommonParameter
{
    public IndicationTimeInAutoscrollModeParameter() : base(typeof(byte), 5, 30)
    {
    }

    public override void SetValue(string? val, bool setState = true)
    {
        // Reads only the InModeAuto field of IndicationDisplayTimeDTO. For example,
        // {"InModeAuto":10,...} sets 10.
        if(val is not null && JsonSerializer.Deserialize<IndicationDisplayTimeDTO>(val) is {} dto)
        {
            // Если разпарсился объект - устанавливаем значение установленное в объекте
            base.SetValue(dto.InModeAuto.ToString(), setState);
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
        // Text that does not parse as a byte (empty, or above 255) gives null instead of JSON.
        if (byte.TryParse(base.GetValue(), out var values))
        {   
            // InBatteryPower is left null, so this DTO carries only the auto-scroll time.
            return JsonSerializer.Serialize(new IndicationDisplayTimeDTO(values, null));
        }
        else
        {
            return null;
        }
    }
}
