/*
 * A read-write combo-box parameter with six fixed radio frequency strings; unlike the
 * MultipleListParameter subclasses, its choices go into the editor as literals, without
 * Main.GetString.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

[AtLibraryKey("CE841_RADIO_FREQUENCY_PARAMETER")]
[AtCaptionLocalizationKey("CE841_RADIO_FREQUENCY_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (G3-PLC+RF)")]
public class RadioFrequencyParameter : Parameter
{
    public RadioFrequencyParameter()
    {
        Visible = true;
        State = ParameterState.WRITE_COMPLETED;
        ParameterAccessLevel = ParameterAccessLevel.READ_WRITE;
        Editable = true;
        Values = new ObservableCollection<ParameterValue>
        {
            new(null)
            {
                Value = null,
                Editable = true,
                Editor = Editor.CreateCommonComboBox("868.7", "868.8", "868.9", "869.0", "869.1", "869.2")
            }
        };
    }
}
