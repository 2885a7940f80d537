/*
 * Defines an editable parameter with one null value slot and integer editor bounds 0 to 255. It
 * uses the repetition-delay relation key shared with its max and exponent counterparts.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionRepetitions;

[AtLibraryKey("AT_PUSH_REPETITION_DELAY_MIN")]
[AtCaptionLocalizationKey("AT_PUSH_REPETITION_DELAY_MIN_CAPTION")]
public class RepetitionDelayMinParameter : CommonParameter
{
    public RepetitionDelayMinParameter()
    {
        Visible = true;
        ParType = ParTypes.CustomOperation;
        State = ParStates.Enabled;
        // This key matches the one in RepetitionDelayMaxParameter and
        // RepetitionDelayExponentaParameter, so the three parameters stay tagged together.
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
