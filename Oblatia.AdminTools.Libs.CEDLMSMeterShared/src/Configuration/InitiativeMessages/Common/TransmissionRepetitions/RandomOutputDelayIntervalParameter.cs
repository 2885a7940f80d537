/*
 * Defines the pseudo-random output delay interval of one push channel as a read-write parameter,
 * edited with an integer editor limited to 0–255.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

/// <summary>
/// Параметр интервала псевдослучайной задержки выдачи push-сообщений
/// </summary>
[AtCaptionLocalizationKey("AT_PUSH_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_{PUSH}_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL")]
public class RandomOutputDelayIntervalParameter : CommonOperationParameter
{
    /// <summary>
    /// The tag is built from the push-numbered state template. The parameter starts not applied and
    /// with no value, so the group exchanges it only once its state becomes Applied.
    /// </summary>
    public RandomOutputDelayIntervalParameter(string pushNumber) : base(relaytionKey: null,
        tags: [CommonMethods.GetTagObis("ST_{PUSH}_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL", null, "PUSH", pushNumber)])
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        State = ParameterState.NotApplied;

        Values =
        [
            new ParameterValue  
            {
                Editable = true,
                Editor = Editor.CreateCommonNumberEditorIntValue(0,255),
                Value = null
            }
        ];
    }

}
