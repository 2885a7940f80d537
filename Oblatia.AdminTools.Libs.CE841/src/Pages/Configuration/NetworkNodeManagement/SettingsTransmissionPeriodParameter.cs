/*
 * Declares an integer transmission-period setting for the G3-PLC+RF version. Its constructor
 * builds one editable value whose editor is bounded by the ConstantsCco transmission limits.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.NetworkNodeManagement;

/// <summary>
/// Transmission period bounded 10 to 1440, so values below 10 are rejected by the editor.
/// </summary>
[AtLibraryKey("CE841_SETTINGS_TRANSMISSION_PERIOD_PARAMETER")]
[AtCaptionLocalizationKey("CE841_SETTINGS_TRANSMISSION_PERIOD_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (G3-PLC+RF)")]
public class SettingsTransmissionPeriodParameter : Parameter
{
    public SettingsTransmissionPeriodParameter()
    {
        // Visible, READ_WRITE access and an editable value let the user both see and change the
        // period, and the value stays null until something assigns it.
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.READ_WRITE;
        State = ParameterState.WRITE_COMPLETED;
        Values = new ObservableCollection<ParameterValue>
        {
            new(null)
            {
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(Common.ConstantsCco.MinSettingTransmission, Common.ConstantsCco.MaxSettingTransmission),
                Value = null
            }
        };
    }
}
