/*
 * Combo-box parameter whose single value slot holds a ParameterItem chosen from the supplied list,
 * with T deciding how symbols are normalised. When T is an enum, GetValue and SetValue both pass
 * the symbol through Enum.TryParse, so it is compared and returned as the enum member name. For
 * any other struct the symbol text is used unchanged. SetValue finds the item by symbol and
 * reports the outcome through ExecState.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{

  public class ComboBoxCommonParameter<T> : CommonReadWriteParameter where T : struct
  {

    #region Конструктор класса

    public ComboBoxCommonParameter(ParameterItem[] values, Tag[] tags = null, bool onlyRead = false, string relaytionKey = null) : base(relaytionKey, tags)
    {
      // Значения по умолчанию
      Visible = true;
      // onlyRead sets both this access level and the Editable flag of the value slot below.
      ParameterAccessLevel = onlyRead ? ParameterAccessLevel.ReadOnly : ParameterAccessLevel.ReadWrite;
      State = ParameterState.NotSet;
      //
      this.Values = new ObservableCollection<ParameterValue>()
      {
        // Значение
        new ParameterValue()
        {
          Editable = !onlyRead,
          Editor = Editor.CreateCommonComboBoxObjectValue(values),
          Value = null
        }
      };
    }

    #endregion

    #region Методы

    /// <summary>
    /// Получить значение параметра
    /// </summary>
    /// <returns></returns>
    public override string GetValue()
    {
      try
      {
        // Value may be null or not a ParameterItem; the cast then yields null and both branches
        // end by returning null.
        ParameterItem valueItem = Values[0].Value as ParameterItem;
        if (typeof(T).IsEnum)
        {
          T tvalue;
          // Enum.TryParse also accepts numeric text, so a symbol of "1" returns the name of the
          // member with value 1 when one is defined; unparsable symbols fall through to null.
          if (Enum.TryParse<T>(valueItem?.Symbol, out tvalue))
          {
            return tvalue.ToString();
          }
        }
        else
        {
          return valueItem?.Symbol;
        }
      }
      catch { } //Nothing to do
      return null;
    }

    public override void SetValue(string val, bool setState = true)
    {
      ParameterExecutionState state;
      string stringValue = null;
      if (typeof(T).IsEnum)
      {
        T tvalue;
        if (Enum.TryParse<T>(val, out tvalue))
        { 
          stringValue = tvalue.ToString();
        }
      }
      else
      {
        stringValue = val;
      }
      if (stringValue is not null)
      {
        // The lookup is by Symbol, and its result is stored even when null, so a miss clears the
        // current selection as well as reporting Fail.
        object? value = CommonMethods.GetComboBoxParameterItemBySymbol(Values[0].Editor, stringValue.ToString());
        Values[0].Value = value;
        state = value is null ? ParameterExecutionState.Fail : ParameterExecutionState.Success;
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

    #endregion

  }
}
