using System.Collections;
using System.Globalization;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Media;
using Oblatia.AdminTools.DataModel;

namespace AdminTools.Panels.DevicePages;

/// <summary>
/// Makes the control of a parameter value from the editor its EditorsType names; the user may enter
/// a value where both the parameter and the value are editable. What the user enters is turned into
/// the editor's value type and marks the parameter for writing.
/// </summary>
public static class ParameterEditors
{
    public static Control Create(Parameter parameter, ParameterValue value, bool check = true)
    {
        var editor = value.Editor;
        // After the binding has stored the entered value, its owner (a page or plugin) hears of it;
        // of a text box when the entry is done (focus leaves), as the owner may rewrite the value.
        Action tell = () => Avalonia.Threading.Dispatcher.UIThread.Post(() => value.TriggerValueUpdated(new() { IsUserValueUpdate = true }));
        TextBox? typing = null;
        var typed = false;
        Action onInput = () =>
        {
            parameter.State = ParameterState.Checked;
            if (typing is null) tell(); else typed = true;
        };
        // A control also hands back a value the page has just set (a combo's index): only a change is input.
        var converter = new EditorValueConverter(editor, entered => { if (!Equals(entered, value.Value)) onInput(); },
            error => { if (typing is { IsReadOnly: false }) DataValidationErrors.SetErrors(typing, error is null ? null : [error.Message]); }, check ? value : null);
        Control control = editor?.EditorsType switch
        {
            EditorsTypes.TextBox or EditorsTypes.TimeSpan or EditorsTypes.DateSelector or EditorsTypes.DateTimeSelector
                or EditorsTypes.FileSelector => Text(converter),
            EditorsTypes.TextArea => Text(converter, multiline: true),
            EditorsTypes.PasswordBox => Text(converter, password: true),
            EditorsTypes.CheckBox => new CheckBox { [!ToggleButton_IsChecked] = Bind(converter) },
            EditorsTypes.ComboBox => Combo(editor, converter),
            EditorsTypes.ListBox => List(editor, value, onInput),
            EditorsTypes.Image or EditorsTypes.TariffSchedulesEditor => new Border { MinWidth = 16, MinHeight = 16 },
            _ => new TextBlock { [!TextBlock.TextProperty] = Bind(converter, BindingMode.OneWay), VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center }
        };
        control.DataContext = value;
        control.MinWidth = Math.Max(control.MinWidth, 140);
        var fixedEditable = parameter.Editable;
        if (control is TextBox text)
        {
            typing = text;
            text.LostFocus += (_, _) => { if (typed) { typed = false; tell(); } };
            // A refused entry leaves the value as it was, so a read or write that gives it again changes nothing:
            // once one is done, the field shows the value held again, with no error.
            parameter.ParameterExecStateChanged += (_, state, _) => { if (state == ParameterExecutionState.Success) Avalonia.Threading.Dispatcher.UIThread.Post(() =>
            {
                if (!DataValidationErrors.GetHasErrors(text)) return;
                text.Text = converter.Convert(value.Value, typeof(string), null, CultureInfo.CurrentCulture) as string;
                DataValidationErrors.SetErrors(text, null);
            }); };
            if (fixedEditable) text.Bind(TextBox.IsReadOnlyProperty, new Binding(nameof(ParameterValue.Editable)) { Converter = Not });
            else text.IsReadOnly = true;
        }
        else if (editor?.EditorsType is not (null or EditorsTypes.Label or EditorsTypes.Group))
        {
            if (fixedEditable) control.Bind(InputElement.IsEnabledProperty, new Binding(nameof(ParameterValue.Editable)));
            else control.IsEnabled = false;
        }
        control.Bind(Visual.IsVisibleProperty, new Binding(nameof(ParameterValue.Visible)));
        if (value.Hint is { Length: > 0 } hint) ToolTip.SetTip(control, hint);
        return control;
    }

    private static readonly IValueConverter Not = new FuncValueConverter<bool, bool>(x => !x);

    private static readonly AvaloniaProperty ToggleButton_IsChecked = Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty;

    private static Binding Bind(IValueConverter converter, BindingMode mode = BindingMode.TwoWay)
        => new(nameof(ParameterValue.Value)) { Mode = mode, Converter = converter };

    private static TextBox Text(IValueConverter converter, bool multiline = false, bool password = false)
    {
        // The entry is taken when it is done (focus leaves): a number refused whole is not taken by its first digits.
        var box = new TextBox { [!TextBox.TextProperty] = new Binding(nameof(ParameterValue.Value)) { Converter = converter, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus }, AcceptsReturn = multiline };
        if (multiline) box.MinHeight = 60;
        if (password) box.PasswordChar = '*';
        return box;
    }

    private static ComboBox Combo(Editor editor, EditorValueConverter converter)
    {
        var combo = new ComboBox { ItemsSource = editor.ValidValues };
        if (editor.EditorValueType == EditorValueType.Int64)
            combo[!Avalonia.Controls.Primitives.SelectingItemsControl.SelectedIndexProperty] = Bind(converter);
        else
            combo[!Avalonia.Controls.Primitives.SelectingItemsControl.SelectedItemProperty] = Bind(converter);
        return combo;
    }

    /// <summary>
    /// The value of a list box is the array of the chosen indexes (Int64 editors) or items.
    /// </summary>
    private static ListBox List(Editor editor, ParameterValue value, Action onInput)
    {
        var list = new ListBox { ItemsSource = editor.ValidValues, SelectionMode = SelectionMode.Multiple, MaxHeight = 160 };
        var valid = editor.ValidValues ?? [];
        bool byIndex = editor.EditorValueType == EditorValueType.Int64;
        bool updating = false;
        void FromValue()
        {
            updating = true;
            list.SelectedItems?.Clear();
            foreach (var item in value.Value as IEnumerable ?? Array.Empty<object>())
            {
                var chosen = byIndex ? valid.ElementAtOrDefault(System.Convert.ToInt32(item)) : item;
                if (chosen is not null) list.SelectedItems?.Add(chosen);
            }
            updating = false;
        }
        // Items a page chose before its list had a value (CE805M: the first quantity) are the list's choice.
        if (value.Value is null && valid.OfType<IMeasurementSelectableItem>().Where(x => x.Selected).ToArray<object?>() is { Length: > 0 } chosen)
            value.Value = chosen;
        FromValue();
        // The owner hears of the selection the list first shows (CE805M groups and channels: all
        // chosen), as it does of a later one.
        if (list.SelectedItems?.Count > 0) Avalonia.Threading.Dispatcher.UIThread.Post(() => value.TriggerValueUpdated());
        // A read or a page sets the value on its exchange thread (events relay response, CE805M meters): the list follows on the UI thread.
        value.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(ParameterValue.Value) && !updating) { if (Avalonia.Threading.Dispatcher.UIThread.CheckAccess()) FromValue(); else Avalonia.Threading.Dispatcher.UIThread.Post(FromValue); } };
        list.SelectionChanged += (_, _) =>
        {
            if (updating) return;
            var items = list.SelectedItems?.Cast<object>() ?? [];
            updating = true;
            value.Value = byIndex ? items.Select(x => (object?)valid.IndexOf(x)).ToArray() : items.ToArray<object?>();
            updating = false;
            onInput();
        };
        return list;
    }

    /// <summary>
    /// Colour of a parameter's last exchange: green done, red failed, orange changed, grey absent.
    /// </summary>
    public static readonly IValueConverter ExecStateBrush = new FuncValueConverter<ParameterExecutionState, IBrush>(state => state switch
    {
        ParameterExecutionState.Success => Brushes.LimeGreen,
        ParameterExecutionState.Error => Brushes.Red,
        ParameterExecutionState.Changed => Brushes.Orange,
        ParameterExecutionState.Absent => Brushes.Gray,
        _ => Brushes.Transparent
    });
}

/// <summary>
/// Between a parameter value and its control: to text (combo indexes as their items' captions) and
/// back to the editor's value type; text that does not parse, or that the value's own checks refuse, is refused and leaves the value.
/// </summary>
public class EditorValueConverter(Editor? editor, Action<object?>? onInput = null, Action<Exception?>? onError = null, ParameterValue? checks = null) : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (targetType == typeof(bool?) || targetType == typeof(bool))
            return value is bool b ? b : bool.TryParse(value?.ToString(), out var parsed) && parsed;
        if (targetType == typeof(int))
            return value is null ? -1 : System.Convert.ToInt32(value);
        if (targetType == typeof(object))
            return value;
        if (value is null) return "";
        if (editor?.EditorsType == EditorsTypes.ComboBox && editor.EditorValueType == EditorValueType.Int64 && editor.ValidValues is { } items)
        {
            var index = System.Convert.ToInt32(value);
            return index >= 0 && index < items.Count ? items[index]?.ToString() : "";
        }
        if (value is DateTime dt)
            return editor?.EditorsType == EditorsTypes.DateSelector ? dt.ToString("d", culture) : dt.ToString(culture);
        if (value is IFormattable formattable && editor?.Format is { Length: > 0 } format && format.Contains('{'))
        {
            try { return string.Format(culture, format, formattable); }
            catch (FormatException) { return value.ToString(); }
        }
        if (value is object?[] array)
            return string.Join(", ", array);
        return value.ToString();
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // A combo hands back no choice (-1) when its value is not among its items yet: the value stays.
        if (value is int and < 0)
            return BindingOperations.DoNothing;
        object? result;
        try
        {
            result = value switch
            {
                bool b => b,
                int index when editor?.EditorValueType == EditorValueType.Int64 => index < 0 ? null : index,
                string text => Checked(Parse(text, culture)),
                _ => value
            };
        }
        catch (Exception ex) when (ex is FormatException or OverflowException)
        {
            // The value stays (a notification returned here would be stored in it); the control shows the error.
            onError?.Invoke(ex);
            return BindingOperations.DoNothing;
        }
        onError?.Invoke(null);
        onInput?.Invoke(result);
        return result;
    }

    private object? Parse(string text, CultureInfo culture) => editor?.EditorValueType switch
    {
        EditorValueType.Int64 => InLimits(string.IsNullOrWhiteSpace(text) ? null : long.Parse(text, culture)),
        EditorValueType.Double => InLimits(string.IsNullOrWhiteSpace(text) ? null : double.Parse(text.Replace(',', '.'), CultureInfo.InvariantCulture)),
        EditorValueType.DateTime => DateTime.Parse(text, culture),
        EditorValueType.TimeSpan => TimeSpan.Parse(text, culture),
        EditorValueType.Boolean => bool.Parse(text),
        _ => text
    };

    /// <summary>An entry the value's own checks refuse (a DLMS device point's mask and length) is refused with their messages.</summary>
    private object? Checked(object? entered) => checks is null || checks.IsValid(entered, out var errors) ? entered : throw new FormatException(string.Join(Environment.NewLine, errors));

    /// <summary>A number outside the editor's limits (e.g. a time zone of -12..12 h), or none where it has limits, is refused.</summary>
    private object? InLimits(object? number) => (number is null ? (editor?.MinLimit ?? editor?.MaxLimit) is not null : System.Convert.ToDecimal(number) is var d && (d < editor?.MinLimit || d > editor?.MaxLimit))
        ? throw new OverflowException($"{editor?.MinLimit}..{editor?.MaxLimit}") : number;
}
