using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.SharedResources;

namespace Oblatia.AdminTools.DataModel;

[DebuggerDisplay("ParameterValue[{DebugId}]")]
public class ParameterValue : DrawableWidgetBase, IEquatable<ParameterValue>
{
    /// <summary>
    /// Shared by all instances; Interlocked keeps DebugId unique when instances are created on
    /// several threads.
    /// </summary>
    private static long Counter;
    internal long DebugId = Interlocked.Increment(ref Counter);

    /// <summary>
    /// Если хотя бы один метод вернет false, то значение будет считано невалидным
    /// </summary>
    public delegate bool ValidationDelegate(object? newValue, [NotNullWhen(false)] out string? validationError);

    public ParameterValueUpdatedDelegate? ValueUpdated;

    #region Fields

    string? m_caption;
    string? m_hint;
    public string Symbol { get;  set; } ="";
    object? m_value;
    /// <summary>
    /// Стандартный редактор значения, что выбран в конфигурации.
    /// Может быть 0, если редактирование данного значения запрещено. В конфигурации задается именем.
    /// </summary>
    Editor? m_editor;
    /// <summary>
    /// Если false, то устройство "считает" это значение, если true - то "записывает"
    /// </summary>
    private bool m_editable = true;
    /// <summary>
    /// A HashSet, so adding the same delegate twice registers it once and it runs once per check.
    /// </summary>
    protected readonly HashSet<ValidationDelegate> _validators = new();
    bool m_forceErrorCheck;

    #endregion

    // due serializer require default constructor to exists. Usage of param
    public ParameterValue(List<ValidationDelegate>? valueValidators = null)
    {
        // A null list leaves the instance with no validators, so every value counts as valid
        // unless CheckDefault adds an error.
        if (valueValidators == null) 
            return;

        foreach (var validator in valueValidators)
            _validators.Add(validator);
    }

    /// <summary>
    /// Текущее значение параметра. Для передачи между HES, SCADA и EMMI, для конвертации в строковые представления - используются BtfValue функции.
    /// </summary>
    public object? Value
    {
        get => m_value;
        set
        {
            var oldValue = m_value;
            // OnValueChanged runs only when SetAndNotify reports a real change, and it receives
            // the value captured before the assignment.
            if (SetAndNotify(ref m_value, value))
                OnValueChanged(oldValue, value);
        }
    }

    protected virtual void OnValueChanged(object? oldValue, object? newValue)
    {
    }

    /// <summary>
    /// Raises ValueUpdated even when Value did not change; a null argument is replaced by a new
    /// ParameterValueUpdatedArg with IsUserValueUpdate false.
    /// </summary>
    public void TriggerValueUpdated(ParameterValueUpdatedArg? refreshView = null)
    {
        refreshView ??= new();
        ValueUpdated?.Invoke(refreshView, this);
    }

    #region Название параметра и его примечание из конфигурации устройства или файл *_info. Возможны локализации (разные значения per language key).

    public string? Caption
    {
        get => m_caption;
        set => SetAndNotify(ref m_caption, value);
    }

    public string? Hint
    {
        get => m_hint;
        set => SetAndNotify(ref m_hint, value);
    }

    #endregion


        /// <summary>
        /// Стандартный редактор значения, что выбран в конфигурации. Может быть 0, если редактирование данного значения запрещено. В конфигурации задается именем.
        /// </summary>
    public Editor? Editor
    {
        get => m_editor;
        set => SetAndNotify(ref m_editor, value);
    }

    /// <summary>
    /// Если false, то устройство "считает" это значение, true - то "записывает"
    /// </summary>
    public bool Editable
    {
        get => m_editable;
        set => SetAndNotify(ref m_editable, value);
    }

    public IEnumerable<ValidationDelegate> Validators => _validators;

    /// <summary>
    /// Adds validators at initialization.
    /// </summary>
    public IEnumerable<ValidationDelegate> Validations
    {
        get => _validators;
        init
        {
            foreach (var validator in value)
                _validators.Add(validator);
        }
    }

    /// <summary>
    /// Index of the chosen item of a combo box: the value itself for index combos, else the
    /// position of the value among ValidValues; -1 when nothing is chosen.
    /// </summary>
    public int SelectedIndex => Editor?.EditorValueType == EditorValueType.Int64
        ? (Value is null ? -1 : Convert.ToInt32(Value))
        : Editor?.ValidValues?.IndexOf(Value!) ?? -1;

    /// <summary>
    /// The value as text the way the editor shows it: combo and list indexes become their items'
    /// captions, lists are joined with ", ". Null when there is no value.
    /// </summary>
    public string? ConvertValueToString()
    {
        if (Value is null)
            return null;
        if (Value is object?[] items)
            return string.Join(", ", items.Select(ItemText));
        return Editor?.EditorsType == EditorsTypes.ComboBox ? ItemText(Value) : Value.ToString();
    }

    string? ItemText(object? item)
    {
        var validValues = Editor?.ValidValues;
        if (Editor?.EditorValueType == EditorValueType.Int64 && validValues is not null && item is IConvertible)
        {
            var index = Convert.ToInt32(item);
            if (index >= 0 && index < validValues.Count)
                return validValues[index]?.ToString();
        }
        return item?.ToString();
    }

    /// <summary>
    /// Runs every validator against the current Value on each read.
    /// </summary>
    public bool IsCurrentValueValid => IsValid(Value, out _);

    public bool ForceErrorCheck
    {
        get => m_forceErrorCheck;
        set => SetAndNotify(ref m_forceErrorCheck, value);
    }

    /// <summary>
    /// Runs every validator without stopping at the first failure, so all messages are collected.
    /// For example, two failing validators out of three give a list of two errors. The list stays
    /// null while everything passes.
    /// </summary>
    public virtual bool IsValid(object? newValue, [NotNullWhen(false)] out List<string>? validationErrors)
    {
        validationErrors = null;

        foreach (var validator in _validators)
        {
            if (!validator(newValue, out var e))
            {
                validationErrors ??= new();
                validationErrors.Add(e);

            }
        }

        CheckDefault(newValue, ref validationErrors);

        return validationErrors == null || validationErrors.Count == 0;
    }

    /// <summary>
    /// Returns at once when no Editor is set.
    /// </summary>
    void CheckDefault(object? value, ref List<string>? validationErrors)
    {
        if (Editor is null)
            return;

        var editorType = Editor.EditorsType;
        var valueType = Editor.EditorValueType;
        if (editorType == EditorsTypes.TextBox)
        {
        }
    }


    /// <summary>
    /// Equality uses only Editor and Value; Caption, Hint, Symbol and validators are ignored.
    /// </summary>
    public bool Equals(ParameterValue? other) => ReferenceEquals(this, other) || other is not null && Editor == other.Editor && Equals(Value, other.Value);

    public override bool Equals(object? obj) => Equals(obj as ParameterValue);

    /// <summary>
    /// The hash is built from the same fields as Equals, so it changes whenever Value or Editor
    /// changes.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Value, Editor);

    /// <summary>
    /// Validators and ForceErrorCheck are not carried over. ValueUpdated is copied, so the copy
    /// notifies the same subscribers.
    /// </summary>
    public ParameterValue CreateCopy() => new ParameterValue()
    {
        Caption = Caption,
        Editable = Editable,
        Value = Value,
        Editor = Editor,
        Hint = Hint,
        IsEnabled = IsEnabled,
        Symbol = Symbol,
        Tag = Tag,
        ValueUpdated = ValueUpdated
    };

    /// <summary>
    /// Goes through Equals, so two distinct instances with an equal Editor and Value compare equal.
    /// </summary>
    public static bool operator ==(ParameterValue? left, ParameterValue? right) => EqualityComparer<ParameterValue>.Default.Equals(left, right);

    public static bool operator !=(ParameterValue? left, ParameterValue? right) => !(left == right);
}

public class ParameterValueUpdatedArg
{
    public bool IsUserValueUpdate { get; set; }
}
