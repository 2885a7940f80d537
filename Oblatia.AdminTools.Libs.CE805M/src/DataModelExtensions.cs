using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE805M;

/// <summary>
/// Параметр со строковым значением только для чтения
/// </summary>
public class ReadOnlyTextParameter : Parameter
{
    /// <summary>
    /// Текстовый параметр только для чтения
    /// </summary>
    public ReadOnlyTextParameter()
    {
        // Starts in the Ready state because there is nothing to read. The single value begins as
        // an empty string and cannot be edited.
        this.Visible = true;
        this.Editable = false;
        this.ParameterAccessLevel = ParameterAccessLevel.ReadOnly;
        this.State = ParameterState.Ready;
        this.Values =
        [
            new ()
            {
                Value = "",
                Editable = false,
                Editor = _editor
            }
        ];
    }
    /// <summary>
    /// One editor instance is shared by every ReadOnlyTextParameter. Static initialization runs
    /// before the first constructor, so its place below the constructor does not matter.
    /// </summary>
    private static readonly Editor _editor = Editor.CreateCommonTextEditor();
}
/// <summary>
/// Параметр для чтения/записи со строковым значением
/// </summary>
public class ReadWriteParameter : Parameter
{
    /// <summary>
    /// Концструктор
    /// </summary>
    public ReadWriteParameter(string symbol, Editor editor)
    {
        // The caption is resolved through Main.GetString once, at construction. A later change of
        // culture does not update it.
        this.Caption = Main.GetString(symbol);
        this.Visible = true;
        this.ParameterAccessLevel = ParameterAccessLevel.Read | ParameterAccessLevel.Write;
        // Stays NotRead until a value is read from the device.
        this.State = ParameterState.NotRead;
        this.Symbol = symbol;
        this.Values = new ObservableCollection<ParameterValue>
        {
            new ()
            {
                // The value uses the same symbol as the parameter, so value and parameter can be
                // matched by one key.
                Symbol = symbol,
                Visible = true,
                Editor = editor
            }
        };
    }
}
/// <summary>
/// Параметр для чтения/записи для параметров со значениями, выбираемыми из справочника
/// Подходит для значений, описанных в шаблонах
/// </summary>
public class ReadWriteRelationParameter : Parameter
{
    /// <summary>
    /// Концструктор
    /// </summary>
    public ReadWriteRelationParameter(string symbol, string relationKey, Editor editor, ParameterValue.ValidationDelegate? validation = null)
    {
        this.Caption = Main.GetString(symbol);
        this.Visible = true;
        this.ParameterAccessLevel = ParameterAccessLevel.Read | ParameterAccessLevel.Write;
        this.State = ParameterState.NotRead;
        // RelationKey selects the reference list the value is chosen from.
        this.RelationKey = relationKey;
        this.Symbol = symbol;
        this.Values = new ObservableCollection<ParameterValue>
        {
            new ()
            {
                // Carries no validations, so any value the editor allows is accepted.
                Symbol = symbol,
                Visible = true,
                Editor = editor,
            }
        };

    }
}

/// <summary>
/// Параметр для чтения/записи для IP-адреса для параметров со значениями, выбираемыми из справочника
/// Подходит для значений, описанных в шаблонах
/// </summary>
public class ReadWriteRelationParameterWithIP : Parameter
{
    /// <summary>
    /// Концструктор
    /// </summary>
    public ReadWriteRelationParameterWithIP(string symbol, string relationKey, Editor editor, ParameterValue.ValidationDelegate validation)
    {
        this.Caption = Main.GetString(symbol);
        this.Visible = true;
        this.ParameterAccessLevel = ParameterAccessLevel.Read | ParameterAccessLevel.Write;
        this.State = ParameterState.NotRead;
        this.RelationKey = relationKey;
        this.Symbol = symbol;
        this.Values = new ObservableCollection<ParameterValue>
        {
            new ()
            {
                // The supplied validation becomes the only entry in Validations, so a non-null
                // delegate is expected.
                Symbol = symbol,
                Editor = editor,
                Visible = true,
                Validations = [validation]
            }
        };
    }
}

/// <summary>
/// Параметр только для чтения со строковым значением
/// </summary>
public class ReadParameter : Parameter
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public ReadParameter(string symbol)
    {
        // Has read access only, and a label editor, so the value is shown but never written back.
        this.Caption = Main.GetString(symbol);
        this.Visible = true;
        this.ParameterAccessLevel = ParameterAccessLevel.Read;
        this.State = ParameterState.NotRead;
        this.Symbol = symbol;
        this.Values = new ObservableCollection<ParameterValue>
        {
            new ()
            {
                Symbol = symbol,
                Visible = true,
                Editor = Editor.CreateLabel()
            }
        };
    }
}
