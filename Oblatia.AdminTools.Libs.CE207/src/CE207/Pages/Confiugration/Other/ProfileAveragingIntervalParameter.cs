/*
 * Defines the profile averaging interval parameter: one editable combo box with nine localized
 * interval choices, starting null. Its library key is the one OtherPage requests for
 * PROFILE_CONFIG_INTERVAL. There, Exchange stores the device's ProfileAveragingInterval as an
 * integer in this value and writes back only values defined in that enum.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Other;

/// <summary>
/// Интервал усреднения профилей
/// </summary>
[AtLibraryKey("AT_PROFILE_CONFIG_INTERVAL")]
[AtCaptionLocalizationKey("AT_PROFILE_CONFIG_INTERVAL_CAPTION")]
public class ProfileAveragingIntervalParameter : Parameter
{
    /// <summary>
    /// Конструктор параметра "Интервал усреднения профилей"
    /// </summary>
    public ProfileAveragingIntervalParameter()
    {
        Visible = true;
        ParType = ParTypes.Value;
        // While the parameter is Off, OtherPage skips it during exchange.
        State = ParStates.Off;
        Values =
        [
            new ParValue
            {
                Editable = true,
                EditorObj = Editor.CreateCommonComboBox(
                    Main.GetString("PROFILE_INTERVAL_Min_1"),
                    Main.GetString("PROFILE_INTERVAL_Min_2"), 
                    Main.GetString("PROFILE_INTERVAL_Min_3"),
                    Main.GetString("PROFILE_INTERVAL_Min_5"),
                    Main.GetString("PROFILE_INTERVAL_Min_10"),
                    Main.GetString("PROFILE_INTERVAL_Min_15"),
                    Main.GetString("PROFILE_INTERVAL_Min_20"),
                    Main.GetString("PROFILE_INTERVAL_Min_30"),
                    Main.GetString("PROFILE_INTERVAL_Min_60")),
                Value = null
            }
        ];
    }
}
