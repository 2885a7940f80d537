/*
 * Defines an operation parameter with one editable value slot that starts null and has integer
 * editor bounds 0 to 255. Unlike the min, max and exponent parameters, it sets no relation key.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionRepetitions;

[AtLibraryKey("AT_PUSH_REPETITION_DELAY")]
[AtCaptionLocalizationKey("AT_PUSH_REPETITION_DELAY_CAPTION")]
public class RepetitionDelayParameter : CommonOperationParameter
{
    /// <summary>
    /// Derives from CommonOperationParameter, not CommonParameter, and leaves RelationKey at its
    /// base value.
    /// </summary>
    public RepetitionDelayParameter()
    {
        Visible = true;
        ParType = ParTypes.CustomOperation;
        State = ParStates.Enabled;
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
