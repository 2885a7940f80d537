namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Describes how a parameter value is shown and edited: the control, the type of the value it
/// holds, the choices of list editors and the limits of number editors. Editors are made through
/// the Create* factories.
/// </summary>
public class Editor
{
    public EditorsTypes EditorsType { get; init; }

    public EditorValueType EditorValueType { get; init; }

    /// <summary>
    /// EditorValueType under its older name.
    /// </summary>
    public EditorValueType ValueType => EditorValueType;

    /// <summary>
    /// Choices of combo and list boxes. A combo box with Int64 values stores the index of the
    /// chosen item; with Object or String values it stores the item itself.
    /// </summary>
    public IList<object>? ValidValues { get; init; }

    public decimal? MinLimit { get; init; }
    public decimal? MaxLimit { get; init; }

    /// <summary>
    /// Input mask and display format of time editors, e.g. "99\:99" and "{0:HH\:mm}".
    /// </summary>
    public string? Mask { get; init; }
    public string? Format { get; init; }

    public object? GetComboBoxParameterItemByValue(string value)
        => ValidValues?.FirstOrDefault(x => x is ParameterItem item && item.Value == value);

    public static Editor CreateLabel() => new() { EditorsType = EditorsTypes.Label, EditorValueType = EditorValueType.String };

    /// <summary>
    /// For a text editor the limits are those of the text's length.
    /// </summary>
    public static Editor CreateCommonTextEditor(int? minLengthText = null, int? maxLengthText = null)
        => new() { EditorsType = EditorsTypes.TextBox, EditorValueType = EditorValueType.String, MinLimit = minLengthText, MaxLimit = maxLengthText };

    public static Editor CreateTextArea() => new() { EditorsType = EditorsTypes.TextArea, EditorValueType = EditorValueType.String };

    public static Editor CreateCommonPasswordEditor() => new() { EditorsType = EditorsTypes.PasswordBox, EditorValueType = EditorValueType.String };

    public static Editor CreateCheckbox() => new() { EditorsType = EditorsTypes.CheckBox, EditorValueType = EditorValueType.Boolean };

    public static Editor CreateCommonNumberEditorIntValue(long? min = null, long? max = null)
        => new() { EditorsType = EditorsTypes.TextBox, EditorValueType = EditorValueType.Int64, MinLimit = min, MaxLimit = max };

    public static Editor CreateCommonNumberEditorDoubleValue(decimal? min = null, decimal? max = null)
        => new() { EditorsType = EditorsTypes.TextBox, EditorValueType = EditorValueType.Double, MinLimit = min, MaxLimit = max };

    public static Editor CreateCommonTimespanEditor(string? mask = null, string? format = null)
        => new() { EditorsType = EditorsTypes.TimeSpan, EditorValueType = EditorValueType.TimeSpan, Mask = mask, Format = format };

    public static Editor CreateCommonDateTimeSelector() => new() { EditorsType = EditorsTypes.DateTimeSelector, EditorValueType = EditorValueType.DateTime };

    public static Editor CreateCommonDateTimeEditor() => CreateCommonDateTimeSelector();

    public static Editor CreateCommonDateSelector() => new() { EditorsType = EditorsTypes.DateSelector, EditorValueType = EditorValueType.DateTime };

    /// <summary>
    /// Combo box whose value is the index of the chosen item.
    /// </summary>
    public static Editor CreateCommonComboBox(params object[] values)
        => new() { EditorsType = EditorsTypes.ComboBox, EditorValueType = EditorValueType.Int64, ValidValues = values };

    /// <summary>
    /// Combo box whose value is the chosen item itself.
    /// </summary>
    public static Editor CreateCommonComboBoxObjectValue(params object[] values)
        => new() { EditorsType = EditorsTypes.ComboBox, EditorValueType = EditorValueType.Object, ValidValues = values };

    public static Editor CreateCommonComboBoxStringValue(params string[] values)
        => new() { EditorsType = EditorsTypes.ComboBox, EditorValueType = EditorValueType.String, ValidValues = values.Cast<object>().ToArray() };

    /// <summary>
    /// List box whose value is an array of the indexes of the chosen items.
    /// </summary>
    public static Editor CreateCommonListBox(params object[] values)
        => new() { EditorsType = EditorsTypes.ListBox, EditorValueType = EditorValueType.Int64, ValidValues = values };

    /// <summary>
    /// List box whose value is an array of the chosen items themselves.
    /// </summary>
    public static Editor CreateCommonListBoxObjectValue(params object[] values)
        => new() { EditorsType = EditorsTypes.ListBox, EditorValueType = EditorValueType.Object, ValidValues = values };
}
