/*
 * Selector parameter for the reason a push message is sent, keeping an
 * InitiativeMessagesOutputCause as its integer value. SetValue turns a member name into that
 * integer, and GetValue turns the stored value back into the member name. Either conversion
 * failing calls SetState(false).
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Settings;

/// <summary>
/// Причина отправки сообщения
/// </summary>
[AtLibraryKey("AT_PUSH_OUTPUT_MESSAGE_REASON")]
[AtCaptionLocalizationKey("AT_PUSH_OUTPUT_MESSAGE_REASON_CAPTION")]
public class OutPutMessageReasonParameter : CommonReadWriteParameter
{
    public OutPutMessageReasonParameter(ICEStringLocalizer localizer)
    {
        Visible = true;
        ParType = ParTypes.Selector;
        State = ParStates.NotInRange;

        var parameters = new ObservableCollection<ParValue>();

        parameters.Add(new ParValue
        {
            Editable = true,
            EditorObj = Editor.CreateCommonComboBox(
                localizer["OUTPUT_MESSAGE_REASON_None"],
                localizer["OUTPUT_MESSAGE_REASON_EmergencySituation"],
                localizer["OUTPUT_MESSAGE_REASON_TurnOff"],
                localizer["OUTPUT_MESSAGE_REASON_PowerInterruption"]),
            Value = null
        });

        Values = parameters;
    }

    public override string? GetValue()
    {
        try
        {
            // The integer is parsed as a numeric string, so 2 yields the name of the member with
            // value 2. An undefined number such as 9 still parses and comes back as "9".
            object value = Values[0].Value;
            if (value is not null && Enum.TryParse<InitiativeMessagesOutputCause>(value.ToString(), out var result))
            {
                return result.ToString();
            }
        }
        catch
        {
            // Errors such as an empty Values collection fall through to the failure path below.
            ;
        }

        _ = SetState(false);
        return default;
    }

    public override void SetValue(string? val, bool setState = true)
    {
        if (val is not null && Enum.TryParse<InitiativeMessagesOutputCause>(val, out var result))
        {
            // Stored as the numeric value, which is the form GetValue parses back.
            Values[0].Value = (int)result;
            _ = SetState(true);
        }
        else
        {
            _ = SetState(false);
        }
    }
}
