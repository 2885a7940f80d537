/*
 * Maps the push output-message reason between the device state and a four-item combo box. The
 * stored value is an integer. GetValue converts it to an InitiativeMessagesOutputCause name for
 * sending, and SetValue converts a received name or number back to that integer. Both report
 * success or failure through SetState. The class attributes carry the caption key and the same
 * state key template that is used for the tag.
 */
using System;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;

/// <summary>
/// Переменная в посылке.
/// </summary>
[AtCaptionLocalizationKey("AT_PUSH_OUTPUT_MESSAGE_REASON_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_{PUSH}_EVENT_SOURCE")]
public class OutPutMessageReasonParameter : CommonReadWriteParameter
{
  #region Overrides of AbstractParameter

  /// <summary>
  /// Получить значение.
  /// </summary>
  /// <returns><b>string</b> - Значение, или <b>null</b> если значение недоступно.</returns>
  public override string? GetValue()
  {
    try
    {
      var val = Values[0].Value;
      // Enum.TryParse on the integer string succeeds for any number, so a value with no named
      // member is returned as the number itself. For example, 2 gives the member name for 2 if one
      // is defined, and "2" otherwise.
      if (val != null && Enum.TryParse(val.ToString(), out InitiativeMessagesOutputCause eventSource))
        return eventSource.ToString();
    }
    catch
    {
      // ignored
    }

    // Every failure path, including a swallowed exception, ends here with the state cleared and
    // null returned.
    SetState(false);
    return null;
  }

  /// <summary>
  /// Установить значение.
  /// </summary>
  /// <param name="val">Значение.</param>
  /// <param name="setState">Установить состояние</param>
  public override void SetValue(string? val, bool setState = true)
  {
    // Member names and decimal numbers both parse; the enum's integer is stored as the combo box
    // value.
    if (val != null && Enum.TryParse(val, out InitiativeMessagesOutputCause eventSource))
    {
      Values[0].Value = (int)eventSource;
      SetState(true);
    }
    else
    {
      // Null or unparsable input keeps the old value and marks the parameter failed.
      SetState(false);
    }
  }

  #endregion

  /// <param name="localizer">Локализатор строк.</param>
  /// <param name="pushNumber">Номер Push.</param>
  public OutPutMessageReasonParameter(ICEStringLocalizer localizer, string pushNumber) : base(null,
    [CommonMethods.GetTagObis("ST_{PUSH}_EVENT_SOURCE", null, "PUSH", pushNumber)])
  {
    Visible = true;
    ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
    State = ParameterState.Enabled;
    Values = new ObservableCollection<ParameterValue>
    {
      new(null)
      {
        Editable = true,
        Editor = Editor.CreateCommonComboBox(
          localizer["OUTPUT_MESSAGE_REASON_None"],
          localizer["OUTPUT_MESSAGE_REASON_EmergencySituation"],
          localizer["OUTPUT_MESSAGE_REASON_TurnOff"],
          localizer["OUTPUT_MESSAGE_REASON_PowerInterruption"]),
        Value = null
      }
    };
  }
}
