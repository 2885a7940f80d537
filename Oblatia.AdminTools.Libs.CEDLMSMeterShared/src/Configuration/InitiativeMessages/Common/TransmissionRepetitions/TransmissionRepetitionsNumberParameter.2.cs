/*
 * Defines the transmission repetition count of one push channel as a read-write parameter with an
 * integer editor limited to 0–15.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;


/// <summary>
/// Параметр количества повторных передач push-сообщений.
/// </summary>
[AtCaptionLocalizationKey("AT_PUSH_TRANSMISSION_REPETITIONS_NUMBER_CAPTION")]
public class TransmissionRepetitionsNumberParameter : CommonOperationParameter
{
    /// <summary>
    /// Unlike the random delay parameter, it declares no HES_STATE_KEY meta attribute and passes a
    /// null symbol to the base. The group still asks it for a state key before exchanging it.
    /// </summary>
    public TransmissionRepetitionsNumberParameter(string pushNumber) : base(symbol: null,
        tags: [CommonMethods.GetTagObis("ST_{PUSH}_REPETITIONS_NUMBER", PUSH: pushNumber)])
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        State = ParameterState.NotApplied;

        Values =
        [
            new ParameterValue  
            {
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(0,15),
                Value = null
            }
        ];
    }

}
