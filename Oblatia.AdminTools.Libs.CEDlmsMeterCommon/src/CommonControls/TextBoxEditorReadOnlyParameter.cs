/*
 * Read-only text parameter that starts in the Set state with an empty string and is updated only
 * through SetValue.
 */
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{

  public class TextBoxEditorReadOnlyParameter : CommonReadParameter
  {

    #region Константы

    /// <summary>
    /// Static, so every instance of this class shares one Editor object, and anything that changes
    /// it affects all of them.
    /// </summary>
    private static readonly Editor _editor = Editor.CreateCommonTextEditor();

    #endregion

    #region Конструктор класса

    public TextBoxEditorReadOnlyParameter() : base(null, null)
    {
      // Значения по умолчанию
      Visible = true;
      Editable = false;
      ParameterAccessLevel = ParameterAccessLevel.ReadOnly;
      State = ParameterState.Set;
      //
      this.Values = new ObservableCollection<ParameterValue>()
      {
        // Значение
        new ParameterValue()
        {
          Value = "",
          Editable = false,
          Editor = _editor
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
      // SetState is called on both paths whatever setState holds; a null val keeps the previous
      // text and reports failure.
      if (val is null)
      {
        SetState(false);
      }
      else
      {
        Values[0].Value = val;
        SetState(true);
      }
    }

    #endregion

  }
}
