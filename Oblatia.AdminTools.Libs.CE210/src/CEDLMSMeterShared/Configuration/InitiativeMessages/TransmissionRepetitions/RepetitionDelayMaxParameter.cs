/*
 * Defines an editable parameter with one null value slot and integer editor bounds 0 to 255. It is
 * tagged with the relation key shared by the other repetition-delay parameters.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionRepetitions;

[AtLibraryKey("AT_PUSH_REPETITION_DELAY_MAX")]
[AtCaptionLocalizationKey("AT_PUSH_REPETITION_DELAY_MAX_CAPTION")]
public class RepetitionDelayMaxParameter : CommonParameter
{
    public RepetitionDelayMaxParameter()
    {
        Visible = true;
        ParType = ParTypes.CustomOperation;
        State = ParStates.Enabled;
        // This key must match the key in RepetitionDelayMinParameter and
        // RepetitionDelayExponentaParameter for the three parameters to share the same tag.
        RelationKey = "PUSH_REPETITION_DELAY";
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
