/*
 * Numeric text-box parameter with required bounds, whose editorType chooses a double or integer
 * editor and decides how values are parsed. GetValue and SetValue handle only double and int; any
 * other type gives null and a failed state.
 */
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{

  public class TextBoxEditorCommonParameter : CommonReadWriteParameter
  {

    #region Конструктор класса

    private Type _editorType;

    public TextBoxEditorCommonParameter(long min, long max, Type editorType, Tag[] tags = null, bool onlyRead = false, string relaytionKey = null) : base(relaytionKey, tags)
    {
      // Read by GetValue and SetValue to pick the parse that matches the editor.
      _editorType = editorType;
      //
      Editor editor = editorType == typeof(double) ? 
        Editor.CreateCommonNumberEditorDoubleValue(min, max) 
        : Editor.CreateCommonNumberEditorIntValue(min, max);
      // Значения по умолчанию
      Visible = true;
      ParameterAccessLevel = onlyRead ? ParameterAccessLevel.ReadOnly : ParameterAccessLevel.ReadWrite;
      State = ParameterState.NotSet;
      //
      this.Values = new ObservableCollection<ParameterValue>()
      {
        // Значение
        new ParameterValue()
        {
          Editable = true,
          Editor = editor,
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
      if (_editorType == typeof(double))
      {
        // A null or unparsable stored value falls through to the final null.
        if (double.TryParse(Values[0].Value?.ToString(), out var outDouble))
        {
          return outDouble.ToString();
        }
      }
      if (_editorType == typeof(int))
      {
        if (int.TryParse(Values[0].Value?.ToString(), out var outInt))
        {
          return outInt.ToString();
        }
      }
      return null;
    }

    /// <summary>
    /// Установить состояние параметра
    /// </summary>
    /// <param name="val"></param>
    public override void SetValue(string val, bool setState = true)
    {
      try
			{
				// Unlike NumberEditorCommonParameter, the double is parsed without an explicit
				// format provider and stored unrounded.
				if (_editorType == typeof(double)
				  && double.TryParse(val, out var valDouble))
				{
					Values[0].Value = valDouble;
					// Each successful branch returns at once, so the failure state below is set
					// only when neither parse matched.
					if (setState) SetState(true);
					return;
				}
				if (_editorType == typeof(int)
				  && int.TryParse(val, out var valInt))
				{
					Values[0].Value = valInt;
					if (setState) SetState(true);
					return;
				}
				// Also covers a null val, since both TryParse calls return false for null.
				if (setState) SetState(false);
			}
			catch
      {
        if (setState) SetState(false); 
      }
  }

    #endregion

  }
}
