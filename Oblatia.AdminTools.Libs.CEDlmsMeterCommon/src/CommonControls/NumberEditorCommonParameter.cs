/*
 * Numeric parameter whose editor and parsing depend on the editorType passed in. double gets a
 * double editor and every other type gets an integer editor, but only double, int, uint and byte
 * are recognised when values move in and out. SetValue parses text into a typed value, and
 * GetValue turns the stored value back into text. Any other type gives null from GetValue and
 * failure from SetValue.
 */
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{

  public class NumberEditorCommonParameter : CommonReadWriteParameter
  {

    #region Конструктор класса

    /// <summary>
    /// Kept so GetValue and SetValue can pick the parse that matches the editor built in the
    /// constructor.
    /// </summary>
    private Type _editorType;

    public NumberEditorCommonParameter(Type editorType, long? min = null, long? max = null, Tag[] tags = null, bool onlyRead = false, string relaytionKey = null, string caption = null) : base(relaytionKey, tags)
    {
      _editorType = editorType;
      //
      Editor editor = ((editorType == typeof(double)) ? Editor.CreateCommonNumberEditorDoubleValue((decimal?)min, (decimal?)max) : Editor.CreateCommonNumberEditorIntValue(min, max));
      // Имя параметра
      if (!string.IsNullOrEmpty(caption))
      {
        Caption = caption;
      }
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
          Editable = !onlyRead,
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
        // The value is re-parsed from its string form, so a stored number or string both work; a
        // null or unparsable value falls through to the final null.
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
      if (_editorType == typeof(uint))
      {
        if (uint.TryParse(Values[0].Value?.ToString(), out var outUInt))
        {
          return outUInt.ToString();
        }
      }
      if (_editorType == typeof(byte))
      {
        if (int.TryParse(Values[0].Value?.ToString(), out var outByte))
        {
          return outByte.ToString();
        }
      }
      return null;
    }

    public override void SetValue(string val, bool setState = true)
    {
      bool result = true;
      try
      {
        if (_editorType == typeof(double)
          && double.TryParse(val, CultureInfo.CurrentCulture, out var valDouble))
        {
          // Parsed with the current culture and rounded to four places, so "2.718281" is stored as
          // 2.7183.
          Values[0].Value = Math.Round(valDouble, 4);
        }
        else if (_editorType == typeof(int)
          && int.TryParse(val, out var valInt))
        {
          Values[0].Value = valInt;
        }
        else if (_editorType == typeof(uint)
          && uint.TryParse(val, out var valUint))
        {
          Values[0].Value = valUint;
        }
        else if (_editorType == typeof(byte)
          && byte.TryParse(val, out var valByte))
        {
          Values[0].Value = valByte;
        }
        else
        {
          // Reached when the type is not one of the four or the text does not parse, e.g. "256"
          // for byte; the stored value is left unchanged.
          result = false;
        }
      }
      catch
      {
        result = false;
      }
      if (setState) {
        SetState(result);
      }
    }
    #endregion



  }
}
