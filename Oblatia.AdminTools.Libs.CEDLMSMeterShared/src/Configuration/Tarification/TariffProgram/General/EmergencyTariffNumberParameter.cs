/*
 * Shows the meter's emergency tariff number as an editable combo box and converts between the
 * combo index and the Tariff enum name that is exchanged with the meter. The constructor fills the
 * list with four or eight localized entries. GetValue and SetValue map combo index i to the Tariff
 * member whose numeric value is i + 1.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.General;

[AtLibraryKey("AT_EMERGENCY_TARIFF_NUMBER")]
[AtCaptionLocalizationKey("AT_EMERGENCY_TARIFF_NUMBER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_EMERGENCY_TARIFF_NUMBER")]
public class EmergencyTariffNumberParameter : 
    CommonReadWriteParameter
{
    public EmergencyTariffNumberParameter(
        ICEStringLocalizer localizer,
        DeviceVersion version)
    {
        // The first four entries are always present, and combo index 0 corresponds to the Tariff
        // value 1.
        var tariffs = new List<object>
        {
            localizer["AT_EMERGENCY_TARIFF_NUMBER_Tariff_1"],
            localizer["AT_EMERGENCY_TARIFF_NUMBER_Tariff_2"],
            localizer["AT_EMERGENCY_TARIFF_NUMBER_Tariff_3"],
            localizer["AT_EMERGENCY_TARIFF_NUMBER_Tariff_4"]
        };

        // Meters whose version symbol contains any entry of MetersTariffsCount8 get four more
        // entries, which widens the valid index range from 0–3 to 0–7.
        if (CEDlmsMeterCommon.CommonUtils.Constants.MetersTariffsCount8.ToList().Any(w => version.Symbol.Contains(w)))
        {
            tariffs.AddRange(new List<object>
            {
                localizer["AT_EMERGENCY_TARIFF_NUMBER_Tariff_5"],
                localizer["AT_EMERGENCY_TARIFF_NUMBER_Tariff_6"],
                localizer["AT_EMERGENCY_TARIFF_NUMBER_Tariff_7"],
                localizer["AT_EMERGENCY_TARIFF_NUMBER_Tariff_8"]
            });
        }

        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.Editable;
        State = ParameterState.NotRead;
        Values =
        [
            new()
            {
                Editable = true,
                Editor = Editor.CreateCommonComboBox(tariffs.ToArray()),
                Value = null
            }
        ];
    }

    public override string? GetValue()
    {
        var valueRaw = Values[0].Value;
        // Example: a selected index of 2 becomes 3, and if Tariff defines 3, that member's name is
        // returned for writing. A null, non-numeric or undefined selection marks the parameter
        // failed and returns null, so the group sends nothing.
        if (valueRaw != null && int.TryParse(valueRaw.ToString(), out int value))
        {   
            if (Enum.IsDefined(typeof(Tariff), value + 1) &&
                Enum.TryParse<Tariff>((value + 1).ToString(), out Tariff emergencyTariff))
            {
                return emergencyTariff.ToString();
            }
        }
        
        SetState(false);
        return null;
    }

    public override void SetValue(string? val, bool setState = true)
    {
        // The input must be an enum member name, because IsDefined on a string compares names, so
        // a numeric string fails here. The stored index is the enum value minus one, the inverse
        // of GetValue.
        if (val != null && Enum.IsDefined(typeof(Tariff), val) &&
            Enum.TryParse(val, out Tariff emergencyTariff))
        {
            Values[0].Value = (int)emergencyTariff - 1;
            SetState(true);
        }
        else
        {
            SetState(false);
        }
    }
}
