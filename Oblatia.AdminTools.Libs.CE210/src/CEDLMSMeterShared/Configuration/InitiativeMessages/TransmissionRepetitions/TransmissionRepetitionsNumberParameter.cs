/*
 * Defines an operation parameter with one editable value slot that starts null. Its number editor
 * accepts integers from 0 to 255, which is the byte range used by the sibling repetition
 * parameters.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionRepetitions;

[AtLibraryKey("AT_PUSH_TRANSMISSION_REPETITIONS_NUMBER")]
[AtCaptionLocalizationKey("AT_PUSH_TRANSMISSION_REPETITIONS_NUMBER_CAPTION")]
public class TransmissionRepetitionsNumberParameter : CommonOperationParameter
{
    public TransmissionRepetitionsNumberParameter()
    {
        Visible = true;
        ParType = ParTypes.CustomOperation;
        State = ParStates.Enabled;
        // The single slot at index 0 is the only value that callers should read or write for this
        // parameter.
        Values = new ObservableCollection<ParValue>()
        {
            new(null)
            {
                Editable = true,
                EditorObj =
                    Editor.CreateCommonNumberEditorIntValue(0,
                        255),
                Value = null
            }
        };
    }
}
