/*
 * Text parameter for a device point whose single value slot carries two validators: a character
 * mask and a length limit of 1 to 32. The validators are closures built by two static factories
 * and run by ParameterValue. Their error texts come from the localizer and are fetched only when a
 * check fails. SetValue stores the incoming string directly, and GetValue returns it as text.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{

  public class DevicePointCommonParameter : CommonReadWriteParameter
  {

    #region Константы

    private const int lMax = 32;

    private const int lMin = 1;

    /// <summary>
    /// Allows Latin and Cyrillic letters, digits, space and the listed punctuation; the + needs at
    /// least one character, so an empty string fails the mask.
    /// </summary>
    private const string _mask = @"^[A-Za-zА-Яа-я0-9-_:;,. @&$]+$";

    #endregion

    #region Конструктор

    public DevicePointCommonParameter(ICEStringLocalizer localizer, bool readOnly = true) : base(null, null)
    {
      // Значения по умолчанию
      Visible = true;
      ParameterAccessLevel = readOnly ? ParameterAccessLevel.ReadOnly : ParameterAccessLevel.ReadWrite;
      // A read-only point starts in the Set state, while an editable one starts NotSet; both start
      // with an empty string.
      State = readOnly ? ParameterState.Set : ParameterState.NotSet;
      Editable = !readOnly;
      //
      this.Values = new ObservableCollection<ParameterValue>()
      {
        // Значение
        new ParameterValue([
          MaskValidator(_mask, () => localizer[Properties.Resources.ERROR_MSG_DEVICE_POINT_MASK]),
          LenghtLimitValidator(lMin,lMax,() => localizer[Properties.Resources.ERROR_MSG_DEVICE_POINT_LENGTH])
        ])
        {
          Editable = true,
          Editor = Editor.CreateCommonTextEditor(),
          Value = ""
        }
      };
    }

    #endregion

    #region Валидаторы

    /// <summary>
    /// Проверка значения по регулярному выражению
    /// </summary>
    private static ParameterValue.ValidationDelegate MaskValidator(string mask, Func<string> errorMessageProvider)
    {
      return (object o, out string err) =>
      {
        err = null;
        if (string.IsNullOrEmpty(mask))
        {
          return true;
        }
        Regex regex = new Regex(mask);
        // Anything that is not a string, including null, fails the mask.
        if (o is string text && regex.IsMatch(text))
        {
          return true;
        }
        err = errorMessageProvider();
        return false;
      };
    }

    /// <summary>
    /// Проверка длины значения
    /// </summary>
    private static ParameterValue.ValidationDelegate LenghtLimitValidator(int? min, int? max, Func<string> errorMessageProvider)
    {
      return (object o, out string err) =>
      {
        err = null;
        // Only a null value with no bounds at all passes outright; otherwise null is measured as
        // an empty string.
        if (o is null && !min.HasValue && !max.HasValue)
        {
          return true;
        }
        string text = o as string ?? string.Empty;
        // A comparison with a null bound is false, so an absent bound is skipped; with bounds 1
        // and 32, "" fails the lower bound and a 33-character text fails the upper.
        if (text.Length > max || text.Length < min)
        {
          err = errorMessageProvider();
          return false;
        }
        return true;
      };
    }

    #endregion

    #region Методы

    /// <summary>
    /// Установить текущее значение
    /// </summary>
    /// <param name="val"></param>
    public override void SetValue(string val, bool setState = true)
    {
      ParameterExecutionState state;
      if (val is not null)
      {
        // The validators are not called here; val is stored exactly as given.
        Values[0].Value = val;
        state = ParameterExecutionState.Success;
      }
      else
      {
        state = ParameterExecutionState.Fail;
      }
      if (setState)
      {
        this.ExecState = state;
      }
    }

    /// <summary>
    /// Получить текущее значение
    /// </summary>
    /// <returns></returns>
    public override string GetValue() => Values[0].Value?.ToString();
    #endregion

  }
}
