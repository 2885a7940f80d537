/*
 * Maps the push client name between the device state and a four-item combo box by position rather
 * than by enum value. SetValue finds the received ConnectionTypes member's index in Enum.GetValues
 * and stores that index. GetValue returns the stored index as a string when it is below the number
 * of enum members. Every failure path clears the state through SetState(false).
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Settings;

/// <summary>
/// Имя клиента.
/// </summary>
[AtCaptionLocalizationKey("AT_PUSH_CLIENT_NAME_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_{PUSH}_CLIENT_NAME")]
public class PushClientNameParameter : CommonReadWriteParameter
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
      // The returned string is the index itself, not a member name. A stored 2 with four or more
      // enum members gives "2", while a stored 7 with four members gives null.
      if (val != null && int.TryParse(val.ToString(), out var i))
      {
        var index = i < Enum.GetValues<ConnectionTypes>().Count()
          ? i
          : -1;

        if (index != -1)
          return index.ToString();
      }
    }
    catch
    {
      // Невозможно получить значение
    }

    SetState(false);
    return null;
  }

  /// <summary>
  /// Converts a received member name or number into its position in the Enum.GetValues array and
  /// stores that position as the combo box value.
  /// </summary>
  public override void SetValue(string? val, bool setState = true)
  {
    try
    {
      if (val != null && Enum.TryParse(val, out ConnectionTypes eventSource))
      {
        // Enum.GetValues is ordered by underlying value, so the index reflects that order rather
        // than the numeric value. An undefined number accepted by Enum.TryParse is not in the
        // array and yields -1.
        var index = Array.IndexOf(Enum.GetValues<ConnectionTypes>(), eventSource);
        if (index == -1)
        {
          SetState(false);
          return;
        }

        Values[0].Value = index;
        SetState(true);
      }
      else
      {
        SetState(false);
      }
    }
    catch
    {
      // Any exception marks the parameter failed instead of propagating.
      SetState(false);
    }
  }

  #endregion

  /// <param name="localizer">Локализатор строк.</param>
  /// <param name="pushNumber">Номер Push.</param>
  public PushClientNameParameter(ICEStringLocalizer localizer, string pushNumber) : base(null,
    [CommonMethods.GetTagObis("ST_{PUSH}_CLIENT_NAME", null, "PUSH", pushNumber)])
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
          localizer["CLIENT_NAME_PublicClient"],
          localizer["CLIENT_NAME_Reader"],
          localizer["CLIENT_NAME_Configurator"],
          localizer["CLIENT_NAME_Initiative"]),
        Value = null
      }
    };
  }
}
