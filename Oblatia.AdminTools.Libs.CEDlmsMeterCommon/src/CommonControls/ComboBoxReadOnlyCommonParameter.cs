/*
 * Read-only combo-box parameter whose value slot shows one of the given items and changes only
 * through SetValue. SetValue looks the text up among the items by value rather than by symbol, and
 * reports success or failure through ExecState when setState is true.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{

  public class ComboBoxReadOnlyCommonParameter : CommonReadParameter
  {

    #region Конструктор класса

    public ComboBoxReadOnlyCommonParameter(ParameterItem[] items) : base(null, null)
    {
      // Значения по умолчанию
      Visible = true;
      State = ParameterState.NotSet;
      ParameterAccessLevel = ParameterAccessLevel.ReadOnly;
      // Editable is cleared on the parameter itself as well as on its value slot.
      Editable = false;
      //
      this.Values = new ObservableCollection<ParameterValue>()
      {
        // Значение
        new ParameterValue()
        {
          Editable = false,
          Editor = Editor.CreateCommonComboBoxObjectValue(items),
          Value = null
        }
      };
    }

    #endregion

    #region Методы

    /// <summary>
    /// Установить состояние параметра
    /// </summary>
    /// <param name="val"></param>
    public override void SetValue(string val, bool setState = true)
    {
      ParameterExecutionState state;
      if (val is not null)
      {
        // Unlike the symbol lookup in the editable combo box, a miss here leaves the previously
        // selected item in place and only sets Fail.
        object? value = CommonMethods.GetComboBoxParameterItemByValue(this.Values[0].Editor, val);
        if (value is not null)
        {
          this.Values[0].Value = value;
          state = ParameterExecutionState.Success;
        }
        else
        {
          state = ParameterExecutionState.Fail;
        }
      }
      else
      {
        state = ParameterExecutionState.Fail;
      }
      if (setState)
      {
        ExecState = state;
      }
    }

    #endregion

  }
}
