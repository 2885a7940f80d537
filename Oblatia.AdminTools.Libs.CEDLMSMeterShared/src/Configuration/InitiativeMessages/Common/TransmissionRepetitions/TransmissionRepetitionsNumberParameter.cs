/*
 * Defines four editable retransmission settings for one push channel: a repetition count and the
 * RepetitionDelayMin, RepetitionDelayExponenta and RepetitionDelayMax values. Every constructor
 * makes its parameter visible, read-write and in state None. It also gives the parameter a single
 * editable integer value, limited to 0–255, that starts empty until a read fills it. The three
 * delay parameters share one tag and one RelationKey, so they point at the same device state
 * symbol and are linked through that key.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

[AtCaptionLocalizationKey("AT_PUSH_TRANSMISSION_REPETITIONS_NUMBER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_{PUSH}_TRANSMISSION_REPETITIONS_NUMBER")]
public class TransmissionRepetitionsNumberParameter : CommonOperationParameter
{

    public TransmissionRepetitionsNumberParameter(string pushNumber)
        : base(null, [CommonMethods.GetTagObis("ST_{PUSH}_TRANSMISSION_REPETITIONS_NUMBER", null, "PUSH", pushNumber)])
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        State = ParameterState.None;
        Values = [new DataModel.ParameterValue
        {
            Editable = true,
            Editor = Editor.CreateCommonNumberEditorIntValue(0, 255),
            Value = null,
        }];
    }
}

[AtCaptionLocalizationKey("AT_PUSH_REPETITION_DELAY_MIN_CAPTION")]
public class RepetitionDelayMinParameter : CommonParameter
{

    public RepetitionDelayMinParameter(string pushNumber)
        : base(null, [CommonMethods.GetTagObis("ST_{PUSH}_REPETITION_DELAY", null, "PUSH", pushNumber)])
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        State = ParameterState.None;
        // For push number "2" the key is "2_REPETITION_DELAY", the same string the other two delay
        // parameters produce for that push number.
        RelationKey = pushNumber + "_REPETITION_DELAY";
        Values = [new DataModel.ParameterValue
        {
            Editable = true,
            Editor = Editor.CreateCommonNumberEditorIntValue(0, 255),
            Value = null,
        }];
    }
}

[AtCaptionLocalizationKey("AT_PUSH_REPETITION_DELAY_EXPONENTA_CAPTION")]
public class RepetitionDelayExponentaParameter : CommonParameter
{

    public RepetitionDelayExponentaParameter(string pushNumber)
        : base(null, [CommonMethods.GetTagObis("ST_{PUSH}_REPETITION_DELAY", null, "PUSH", pushNumber)])
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        State = ParameterState.None;
        RelationKey = pushNumber + "_REPETITION_DELAY";
        Values = [new DataModel.ParameterValue
        {
            Editable = true,
            Editor = Editor.CreateCommonNumberEditorIntValue(0, 255),
            Value = null,
        }];
    }
}

[AtCaptionLocalizationKey("AT_PUSH_REPETITION_DELAY_MAX_CAPTION")]
public class RepetitionDelayMaxParameter : CommonParameter
{

    public RepetitionDelayMaxParameter(string pushNumber)
        : base(null, [CommonMethods.GetTagObis("ST_{PUSH}_REPETITION_DELAY", null, "PUSH", pushNumber)])
    {
        Visible = true;
        ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
        State = ParameterState.None;
        RelationKey = pushNumber + "_REPETITION_DELAY";
        Values = [new DataModel.ParameterValue
        {
            Editable = true,
            Editor = Editor.CreateCommonNumberEditorIntValue(0, 255),
            Value = null,
        }];
    }
}
