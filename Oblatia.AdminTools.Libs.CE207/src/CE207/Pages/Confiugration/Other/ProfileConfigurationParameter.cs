/*
 * Defines the profile capture-set parameter: one editable list box whose six entries follow the
 * order of OtherPage's Capture enum, starting null. OtherPage stores an object[] of Capture
 * members in this value and writes back each element as an integer. On the device side, members
 * are translated to and from "PHT_"-prefixed names.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Other;

/// <summary>
/// Открепление профильных групп (откл. профилей)
/// </summary>
[AtLibraryKey("AT_PROFILE_CONFIGURATION")]
[AtCaptionLocalizationKey("AT_PROFILE_CONFIGURATION_CAPTION")]
public class ProfileConfigurationParameter : Parameter
{
    /// <summary>
    /// Конструктор параметра "Открепление профильных групп"
    /// </summary>
    public ProfileConfigurationParameter()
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
                EditorObj = Editor.CreateCommonListBox(
                    Main.GetString("PROFILE_CONFIGURATION_Wai"),
                    Main.GetString("PROFILE_CONFIGURATION_Wae"),
                    Main.GetString("PROFILE_CONFIGURATION_Wri"),
                    Main.GetString("PROFILE_CONFIGURATION_Wre"),
                    Main.GetString("PROFILE_CONFIGURATION_Wi"),
                    Main.GetString("PROFILE_CONFIGURATION_We")),
                Value = null
            }
        ];
    }
}
