/*
 * Maps the push delivery method between the device state and a two-item combo box whose items
 * carry "5" and "200". GetValue turns the stored integer into a TransportServiceType name for
 * sending. SetValue turns a received name or number back into the integer the combo box holds. The
 * tag is built from the "ST_{PUSH}_DELIVERY_METHOD" template and the push number.
 */
using System;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;

/// <summary>
/// Метод доставки.
/// </summary>
[Obsolete("Using DeliveryMethodParameter")]
[AtCaptionLocalizationKey("AT_PUSH_DELIVERY_METHOD_CAPTION")]
public class DeliveryMethodParameter1 : CommonReadWriteParameter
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
      // The value goes through int first, so anything that is not an integer string fails.
      // Enum.TryParse then accepts any integer, so a value without a named member comes back as
      // the bare number: 5 becomes the member name if 5 is defined, and "5" otherwise.
      var val = Values[0].Value;
      if (val != null && int.TryParse(val.ToString(), out var intVal) &&
          Enum.TryParse(intVal.ToString(), out TransportServiceType deliveryMethode))
        return deliveryMethode.ToString();
    }
    catch
    {
      // ignored
    }

    // Reached on every failure path, including exceptions swallowed above; the state is cleared,
    // and null signals that no value can be sent.
    SetState(false);
    return null;
  }

  /// <summary>
  /// Установить значение параметра.
  /// </summary>
  /// <param name="val">Значение.</param>
  /// <param name="setState">Установить состояние</param>
  public override void SetValue(string? val, bool setState = true)
  {
    // Accepts either a member name or a decimal number; the stored value is the member's integer.
    if (val != null && Enum.TryParse(val, out TransportServiceType parseVal))
    {
      Values[0].Value = (int)parseVal;
      ExecState = ParameterExecutionState.Successful;
    }
    else
    {
      // Null or unparsable input leaves the previous value in place and only marks the parameter
      // failed.
      ExecState = ParameterExecutionState.Failure;
    }
  }

  #endregion

  /// <param name="localizer">Локализатор.</param>
  /// <param name="pushNumber">Номер Push.</param>
  public DeliveryMethodParameter1(ICEStringLocalizer localizer, string pushNumber) : base(null,
    new[] { CommonMethods.GetTagObis("ST_{PUSH}_DELIVERY_METHOD", null, "PUSH", pushNumber) })
  {
    Visible = true;
    ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
    State = ParameterState.Enabled;
    Values = new ObservableCollection<ParameterValue>
    {
      new(null)
      {
        Editable = true,
        Editor = Editor.CreateCommonComboBoxObjectValue(new ParameterItem("HDLC", "5",
            localizer["DELIVERY_METHOD_Hdlc"]),
          new ParameterItem("HDLC", "200", localizer["DELIVERY_METHOD_CommunicationModule"])),
        Value = null
      }
    };
  }
}
