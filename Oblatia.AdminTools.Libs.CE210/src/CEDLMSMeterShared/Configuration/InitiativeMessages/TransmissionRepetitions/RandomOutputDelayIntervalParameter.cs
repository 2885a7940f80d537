/*
 * Defines an editable parameter with one value slot. The slot starts as null, and its number
 * editor is created with integer bounds 0 and 255.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionRepetitions
{
    [AtLibraryKey("AT_PUSH_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL")]
    [AtCaptionLocalizationKey("AT_PUSH_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL_CAPTION")]
    public class RandomOutputDelayIntervalParameter : CommonOperationParameter
    {
        public RandomOutputDelayIntervalParameter()
        {
            Visible = true;
            ParType = ParTypes.CustomOperation;
            State = ParStates.Enabled;
            // The value stays null until it is read from the device or entered by the user, so
            // code that consumes it must handle null.
            Values = new ObservableCollection<ParValue>()
            {
                new(null)
                {
                    // Editing is turned on for this slot only. The bounds 0 and 255 passed to the
                    // editor cover one unsigned byte.
                    Editable = true,
                    EditorObj =
                        Editor.CreateCommonNumberEditorIntValue(0, 255),
                    Value = null
                }
            };
        }
    }
}
