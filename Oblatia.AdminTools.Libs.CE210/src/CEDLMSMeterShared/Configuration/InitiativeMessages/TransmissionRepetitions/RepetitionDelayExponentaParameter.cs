/*
 * Defines an editable parameter with one null value slot and integer editor bounds 0 to 255. It
 * also sets a relation key, which the min and max delay parameters share.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionRepetitions;

[AtLibraryKey("AT_PUSH_REPETITION_DELAY_EXPONENTA")]
[AtCaptionLocalizationKey("AT_PUSH_REPETITION_DELAY_EXPONENTA_CAPTION")]
public class RepetitionDelayExponentaParameter : CommonParameter
{
    public RepetitionDelayExponentaParameter()
    {
        Visible = true;
        ParType = ParTypes.CustomOperation;
        State = ParStates.Enabled;
        // The same key string appears in RepetitionDelayMinParameter and
        // RepetitionDelayMaxParameter, so all three carry a common link tag. Changing it here
        // alone would break that match.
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
