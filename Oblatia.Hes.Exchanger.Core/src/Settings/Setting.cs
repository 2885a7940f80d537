using System.Diagnostics.CodeAnalysis;

namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// Definition of one library setting: caption, value type, default, validation and the values
/// offered for choice. Name and DefaultValue are computed on each read, so they follow the
/// current culture and, for a default getter, the current state (e.g. the serial ports present).
/// The constructors differ only by the parameter names the driver generations call them with.
/// </summary>
public class Setting
{
    private readonly Func<string> _name;
    private readonly Func<object?> _defaultValue;
    private readonly Validator? _validator;
    private readonly object[]? _variants;
    private readonly bool _preventValidation;

    private Setting(Func<string> name, Type type, Func<object?> defaultValue, Validator? validator,
        object[]? variants, bool required, bool preventValidation)
    {
        _name = name;
        ValueType = type;
        _defaultValue = defaultValue;
        _validator = validator;
        _variants = variants;
        ImportantFl = required;
        _preventValidation = preventValidation;
    }

    public Setting(Func<string> settingName, Type valueType, object? defaultValue, Validator? validator)
        : this(settingName, valueType, () => defaultValue, validator, null, false, false) { }

    public Setting(Func<string> name, Type type, object? defaultValue, Validator? validator,
        object[]? variants = null, bool Required = false)
        : this(name, type, () => defaultValue, validator, variants, Required, false) { }

    public Setting(string name, Type type, object? defaultValue)
        : this(() => name, type, () => defaultValue, null, null, false, false) { }

    public Setting(Func<string> captionFunc, Type type, object? defaultValue, Validator? validator, object[]? variants = null)
        : this(captionFunc, type, () => defaultValue, validator, variants, false, false) { }

    /// <summary>
    /// The hint arguments are accepted for the drivers that pass them; no hint is shown.
    /// </summary>
    public Setting(Func<string> name, Type type, object? defaultValue, Validator? validator,
        bool canPrintHintInVariantList, Func<object, string>? hintProvider)
        : this(name, type, () => defaultValue, validator, null, false, false) { }

    public Setting(Func<string> name, Type type, Func<object?> defaultValue, Validator? validator,
        bool canPrintHintInVariantList, Func<object, string>? hintProvider)
        : this(name, type, defaultValue, validator, null, false, false) { }

    public Setting(Func<string> nameGetter, Type type, object? defaultValue, Validator? isValid, bool preventValidation = false)
        : this(nameGetter, type, () => defaultValue, isValid, null, false, preventValidation) { }

    public Setting(Func<string> nameGetter, Type type, Func<object?> getDefaultValue, Validator? isValid, bool preventValidation = false)
        : this(nameGetter, type, getDefaultValue, isValid, null, false, preventValidation) { }

    public string Name => _name();

    public Type ValueType { get; }

    public object? DefaultValue => _defaultValue();

    /// <summary>
    /// Values offered for choice; null when the value is free (an enum type then offers its
    /// members).
    /// </summary>
    public virtual object[]? Variants => _variants;

    /// <summary>
    /// The setting is required, so its editor is marked as important.
    /// </summary>
    public bool ImportantFl { get; }

    /// <summary>
    /// Raised when what the setting offers changes (e.g. its variants), so editors are rebuilt.
    /// </summary>
    public event EventHandler? ModelChanged;

    protected void OnModelChanged() => ModelChanged?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// Runs the validator; a setting without one, or built with preventValidation, takes any value.
    /// </summary>
    public bool IsValidValue(object? value, [NotNullWhen(false)] out string? error)
    {
        error = null;
        return _preventValidation || _validator == null || _validator(value, out error);
    }
}
