/*
 * Bridges a library's typed settings and the admin tools parameter UI through one flat string
 * dictionary, HesSettings. The constructor seeds that dictionary with each setting's default as
 * text, overlays values from the optional JSON, then builds a page with one group that holds a
 * parameter per setting. For each parameter it records a binding that writes the editor value back
 * as text and a callback that refreshes the caption. UpdateSettingsFromEditors runs every binding
 * and then raises SettingsChanged, RefreshCaption runs the caption callbacks, and ToJson
 * serializes the dictionary. The editor kind together with the value kind decides how values are
 * converted in each direction.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

using Oblatia.AdminTools.DataModel;

using Oblatia.AdminTools.Core.Extensions;
using Oblatia.AdminTools.Core.Shared;

using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Application.Shared.Entities;

/// <summary>
/// Wraps an underlying library's settings.\n
/// Generated page and parameters are synchronized with underlying Settings.\n
/// Underlying settings values can be updated via <see cref="UpdateSettingsFromEditors"/>\n
/// And serialized via <see cref="ToJson"/>.\n
/// 
/// Ui synchronization explained.\n
/// Each parameter created has editor object and a tag symbol (which maps to a key in underlying settings).\n
/// SettingsPage captures state of underlying settings on creation.\n
/// 
/// Requirements.\n
/// Editor and it's value types must match each other (ex. EditorsType.Text and ValueTypes.String).\n
/// 
/// </summary>
internal sealed class AtLibrarySettingsWrapper
{
    /// <summary>
    /// Text parsers keyed by setting value type, used when looking up a combo box variant.
    /// PasswordString yields the raw string rather than a PasswordString. A type not listed here
    /// makes the dictionary indexer throw KeyNotFoundException, and enums are handled separately.
    /// </summary>
    private static readonly Dictionary<Type, Func<string, object?>> _parsers = new()
    {
        { typeof(sbyte), str => sbyte.Parse(str) },
        { typeof(byte), str => byte.Parse(str) },
        { typeof(ushort), str => ushort.Parse(str) },
        { typeof(short),  str => short.Parse(str) },
        { typeof(uint),  str => uint.Parse(str) },
        { typeof(int),  str => int.Parse(str) },
        { typeof(ulong),  str => ulong.Parse(str) },
        { typeof(long),  str => long.Parse(str) },
        { typeof(double), str => double.Parse(str) },
        { typeof(float), str => float.Parse(str) },
        { typeof(SystemAddress), str => SystemAddress.Parse(str) },
        { typeof(PasswordString), str => str },
        { typeof(string), str => str }
    };

    /// <summary>
    /// One action per parameter that copies the current editor value, as text, into HesSettings
    /// under the setting's key.
    /// </summary>
    private readonly IEnumerable<Action> _bindings;
    private readonly IHasSettings _hesLib;
    private readonly IEnumerable<Action> _onLanguageChanged;
    /// <summary>
    /// Starts with an empty handler, so raising the event never finds a null delegate.
    /// </summary>
    public event EventHandler SettingsChanged = (_, _)=>{ };

    public AtLibrarySettingsWrapper(IHasSettings hesLib, string? settingsJson)
    {
        // A default of 4059 is stored as "4059", and a null default is stored as null.
        var settings = hesLib.Settings.ToDictionary(x => x.Key, x => x.Value.DefaultValue?.ToString());
        // The JSON must be an object whose values are all strings. Null input becomes "{}", and a
        // literal null deserializes to an empty map. Stored keys win over defaults, so Port "4059"
        // with {"Port":"5000"} ends as "5000". Keys with no matching setting are still added.
        foreach (var (key, value) in JsonSerializer.Deserialize<Dictionary<string, string>>(settingsJson ?? "{}") ?? new Dictionary<string, string>())
            settings[key] = value;
        HesSettings = settings;
        _hesLib = hesLib;
        var bindings = new List<Action>();
        var onLanguageChanged = new List<Action>();
        // HesSettings must be assigned before this call, because building each parameter reads it
        // to fill the editor value.
        AdminToolsSettingsPage = CreateSettingsPage(_hesLib, bindings, onLanguageChanged)!;
        _bindings = bindings;
        _onLanguageChanged = onLanguageChanged;
        // Nothing is subscribed yet except the empty handler, so raising the event here has no
        // further effect.
        UpdateEditorsFromJson();
    }

    public Dictionary<string, string?> HesSettings { get; } 

    public SettingsPage AdminToolsSettingsPage { get; }

    /// <summary>
    /// Bindings run before the event, so subscribers such as the channel rebuild see the updated
    /// text values.
    /// </summary>
    public void UpdateSettingsFromEditors()
    {
        foreach (var valSource in _bindings)
            valSource.Invoke();
        SettingsChanged?.Invoke(this, EventArgs.Empty);
    }
    /// <summary>
    /// Only raises SettingsChanged; it copies nothing itself.
    /// </summary>
    public void UpdateEditorsFromJson()
    {
        SettingsChanged?.Invoke(this, EventArgs.Empty);
    }

    internal void RefreshCaption()
    {
        foreach (var change in _onLanguageChanged)
            change();
    }

    private SettingsPage CreateSettingsPage(IHasSettings underlyingLibrary,
        IList<Action> bindings, IList<Action> onChangeLangCallbacks)
    {
        // The caller's lists are emptied, so they end up holding only the actions added below.
        bindings.Clear();
        onChangeLangCallbacks.Clear();
        var pars = new List<Parameter>();
        foreach (var it in underlyingLibrary.Settings)
        {
            var setting = it.Value; // underlying setting instance
            // Null when HesSettings holds the key but the parameter has no value entry; that
            // setting then gets no parameter, binding or caption callback.
            var para = CreateAtParameter(it)/* setting gui element */;
            if (para is null) continue;

            // When the setting's model changes, a fresh parameter is built from the current
            // HesSettings and its values are copied into the existing parameter object, so the
            // page keeps the same instance.
            setting.ModelChanged += (s, e) =>
            {
                var newPara = CreateAtParameter(it);
                if (newPara is null) return;
                para.Values!.Clear();
                foreach (var val in newPara.Values ?? [])
                    (para.Values ??= []).Add(val);
            };
            // Reads Name again at call time, so after a culture change the caption shows the name
            // in the new language.
            onChangeLangCallbacks.Add(() => para.Caption = it.Value.Name);
            bindings.Add(() =>
            {
                // Only the first value entry is read or written back.
                if (para.Values is null || para.Values.Count < 1) return;
                var paraVal = para.Values[0];
                if (paraVal?.EditorObj is not null)
                {
                    // Checkbox gives "True" or "False", and text that is not a valid bool gives
                    // "False". A TimeSpan of five minutes gives "00:05:00", valid TimeSpan text is
                    // kept, and anything else gives "00:00:00". An index combo maps its index
                    // through the editor's valid values. Every other case uses ToString, which can
                    // be null.
                    var resultString = paraVal.EditorObj.EditorsType switch
                    {
                        EditorsTypes.Checkbox when paraVal.EditorObj.ValueType == ValueTypes.B =>
                            (paraVal.Value is bool b ? b : bool.TryParse(paraVal.Value?.ToString() ?? false.ToString(), out var parsed) && parsed).ToString(),
                        EditorsTypes.Timespan when paraVal.EditorObj.ValueType == ValueTypes.TimeSpan =>
                            paraVal.Value is TimeSpan ts ? ts.ToString() : paraVal.Value as string is string temptStr && TimeSpan.TryParse(temptStr, out _) ?
                            temptStr : "00:00:00",
                        EditorsTypes.ComboBox when paraVal.EditorObj.ValueType == ValueTypes.L =>
                            GetComboBoxValue(paraVal.Value, paraVal.EditorObj, it.Value),
                        EditorsTypes.ComboBox when paraVal.EditorObj.ValueType == ValueTypes.String =>
                             paraVal.Value?.ToString(),
                        _ => paraVal.Value?.ToString()
                    };
                    // Adds the key or overwrites it; a null text is stored as null.
                    HesSettings[it.Key] = resultString;
                }
            });
            pars.Add(para);
        }
        // All parameters go into a single visible group with empty captions.
        return new SettingsPage
        {
            Caption = "",
            Editable = false,
            Groups =
            [
                new() 
                {
                    Caption = "",
                    Editable = false,
                    Visible = true,
                    Parameters = [.. pars]
                }
            ]
        };
    }
    private Parameter? CreateAtParameter(KeyValuePair<string, Setting> it)
    {
        // Starts from a parameter whose value came from the setting's default, then replaces that
        // value with the HesSettings text when the key is present.
        var para = CreateAtParameter(it.Value);
        para.TagSymbol = it.Key;
        para.ImportantFl = it.Value.ImportantFl;
        if (HesSettings.TryGetValue(it.Key, out var hesValue))
        {
            if (para.Values is null || para.Values.Count < 1) return null;
            var parVal = para.Values[0];
            if (parVal?.EditorObj is not null)
            {
                // An invalid bool gives false, an unmatched index combo gives -1, and an invalid
                // TimeSpan gives TimeSpan.Zero. Fallbacks parse by value type: L as int and F64 in
                // the current culture. Text that does not parse as int, double or DateTime throws
                // FormatException. Any other value type throws NotSupportedException.
                object? val = parVal.EditorObj.EditorsType switch
                {
                    EditorsTypes.Checkbox when parVal.EditorObj.ValueType == ValueTypes.B =>
                        bool.TryParse(hesValue, out var b) && b,
                    EditorsTypes.ComboBox when parVal.EditorObj.ValueType == ValueTypes.L =>
                        GetComboBoxSelectedValue(it.Value, hesValue!, parVal),
                    EditorsTypes.ComboBox when parVal.EditorObj.ValueType == ValueTypes.String =>
                        GetComboBoxSelectedStringValue(it.Value, hesValue!, parVal),
                    EditorsTypes.Timespan when parVal.EditorObj.ValueType == ValueTypes.TimeSpan =>
                        TimeSpan.TryParse(hesValue ?? "00:00:00", out var timeSpan) ? timeSpan : TimeSpan.Zero,
                    _ => parVal.EditorObj.ValueType switch
                    {
                        ValueTypes.String => hesValue,
                        ValueTypes.L => int.Parse(hesValue ?? "0"),
                        ValueTypes.F64 => double.Parse(hesValue ?? "0", CultureInfo.CurrentCulture),
                        ValueTypes.DateTime => DateTime.Parse(hesValue ?? "2001-01-01T00:00:00"),
                        _ => throw new NotSupportedException()
                    }
                };
                // Overwrites the default that ResolveDefaultValue set.
                parVal.Value = val;
            }
        }
        return para;
    }

    #region Editors And Settings Mapping
    /// <summary>
    /// Looks up the variant (or enum value) whose text matches <paramref name="settingJsonValue"/>.
    /// </summary>
    /// <param name="settingJsonValue">Text representation of the setting value</param>
    /// <returns>Matching value text or empty string</returns>
    internal static string GetComboBoxSelectedStringValue(Setting setting, string settingJsonValue, ParValue parameterValue)
    {
        // Variants are compared by their ToString text, and a variant whose text is null counts as
        // "undefined". With variants 9600 and 19200, the input "19200" matches index 1 and returns
        // "19200". Blank input returns "".
        if (setting.Variants != null)
        {
            if (!string.IsNullOrWhiteSpace(settingJsonValue))
            {
                var valueIndex = Array.IndexOf(setting.Variants.Select(x => x.ToString() ?? "undefined").ToArray(), settingJsonValue);
                if (valueIndex >= 0)
                    return setting.Variants[valueIndex]?.ToString() ?? "";
            }
        }
        else if (setting.ValueType.IsEnum && !string.IsNullOrWhiteSpace(settingJsonValue))
        {
            // Enum settings have no variants; CreateEditor gives them a string combo of member
            // names, so this branch turns the stored text back into a member name.
            var enumVals = Enum.GetValues(setting.ValueType);
            // Text that names no member yields "".
            if (!Enum.TryParse(setting.ValueType, settingJsonValue, out var value)) return "";
            var valueIndex = Array.IndexOf(enumVals, value);
            if (valueIndex >= 0)
                return enumVals.GetValue(valueIndex)?.ToString() ?? "";
        }
        return "";
    }
    /// <summary>
    /// Getting underlying setting value by combobox selected index and serializing to json as string
    /// </summary>
    /// <param name="indexValue">Realistically, setting variants index</param>
    private static string? GetComboBoxValue(object? indexValue, Editor editorObj, Setting setting)
    {
        if (indexValue is null) return null;
        // Only a boxed int counts as a selected index; any other value type, or a negative index,
        // returns null, which is then stored in HesSettings as null.
        int selected = indexValue switch
        {
            int v => v,
            _ => -1
        };
        if (selected < 0) return null;
        // A null ValidValues list returns "".
        return editorObj.ValidValues?[selected]?.ToString() ?? "";
    }
    /// <summary>
    /// Looks up the index of the deserialized <paramref name="settingJsonValue"/> among the setting variants (or enum values).
    /// </summary>
    /// <param name="settingJsonValue">Text representation of the setting value</param>
    /// <returns>Index of the value or -1</returns>
    private static int GetComboBoxSelectedValue(Setting setting, string settingJsonValue, ParValue parameterValue)
    {
        if (setting.Variants != null)
        {
            if (!string.IsNullOrWhiteSpace(settingJsonValue))
            {
                // The text is parsed to the setting's type and then matched by equality among the
                // variants. For an int setting with variants 1, 2 and 3, the input "2" parses to 2
                // and gives index 1.
                var hesSettingVal = GetSettingsValueDeserializer(setting.ValueType)(settingJsonValue);
                return Array.IndexOf((object[])setting.Variants, hesSettingVal);
            }
        }
        else if (setting.ValueType.IsEnum && !string.IsNullOrWhiteSpace(settingJsonValue))
        {
            var enumVals = Enum.GetValues(setting.ValueType);
            // Unlike the string lookup, Enum.Parse throws ArgumentException for text that names no
            // member.
            var value = Enum.Parse(setting.ValueType, settingJsonValue);
            return Array.IndexOf(enumVals, value);
        }
        return -1;
    }

    internal static Func<string, object?> GetSettingsValueDeserializer(Type valueType)
    {
        // Enum text is parsed as a member name or as numeric text; any other type uses the table
        // above.
        if (valueType.IsEnum)
            return str => Enum.Parse(valueType, str);
        return _parsers[valueType];
    }

    private static string GetValueFromVariantsByComboBoxIndex(KeyValuePair<string, Setting> it, ParValue paraVal)
    {
        // Maps a combo index back to its variant text. A value that is not an int makes the cast
        // throw, and that is caught, so both that case and an out-of-range index return "".
        var variants = (it.Value.Variants as object[]) ?? [];
        try
        {
            if (paraVal.Value is not null)
            {
                var valueIndex = (int)paraVal.Value;
                if (valueIndex >= 0 && valueIndex < variants.Length)
                    return $"{variants[valueIndex]}";
            }
        }
        catch (Exception)
        { }
        return "";
    }

    /// <summary>
    /// byte, sbyte, DateTime, a null type and any other unlisted type all fall through to a plain
    /// text editor; enums get a combo of their member names.
    /// </summary>
    public static Editor CreateEditor(Type type) =>
        type switch
        {
            not null when type == typeof(string) => Editor.CreateCommonTextEditor(),
            not null when type == typeof(SystemAddress)  => Editor.CreateCommonTextEditor(),
            not null when type == typeof(PasswordString) => Editor.CreateCommonPasswordEditor(),
            not null when type == typeof(bool) => Editor.CreateCheckbox(),
            not null when type == typeof(TimeSpan) => Editor.CreateCommonTimespanEditor(),
            not null when type == typeof(float) || type == typeof(double) => Editor.CreateCommonNumberEditorDoubleValue(),
            not null when type == typeof(short) ||
                            type == typeof(int) ||
                            type == typeof(long) ||
                            type == typeof(ushort) ||
                            type == typeof(uint) ||
                            type == typeof(ulong) => Editor.CreateCommonNumberEditorIntValue(),
            not null when type.IsEnum => Editor.CreateCommonComboBoxStringValue([.. Enum.GetValues(type).Cast<object>().Select(x => x.ToString() ?? "undefined")]),
            _ => Editor.CreateCommonTextEditor()
        };

    /// <summary>
    /// Creates new AT parameter from HES setting.
    /// </summary>
    private static Parameter CreateAtParameter(Setting setting)
    {
        // Each value is validated by the setting's own IsValidValue check. Non-empty variants
        // always produce a string combo of their texts, whatever the value type.
        var temp = new Parameter()
        {
            Caption = setting.Name,
            Editable = true,
            ParType = ParTypes.ModableParameter,
            Visible = true,
            Values = [
                new ParValue([ (val) => setting.IsValidValue(val) ])
                {
                    Value = null,
                    Editable = true,
                    EditorObj = setting.Variants is { Length: > 0 }
                    ? Editor.CreateCommonComboBoxStringValue(
                        [.. setting.Variants.Select(x => x.ToString() ?? "undefined")])
                    : CreateEditor(setting.ValueType)}
                ]
        };
        // Sets the initial editor value from the setting's default.
        ResolveDefaultValue(setting, temp);
        return temp;
    }


    /// <summary>
    /// An index combo stores the variant index, a string combo stores the matched text, and every
    /// other editor stores the default object unchanged. A null default leaves Value null.
    /// </summary>
    private static void ResolveDefaultValue(Setting setting, Parameter temp)
    {
        // Throws if the parameter has no value list or its first entry has no editor.
        ArgumentNullException.ThrowIfNull(temp.Values, nameof(temp.Values));
        var editor = temp.Values[0].EditorObj;
        var value = temp.Values[0];
        ArgumentNullException.ThrowIfNull(editor, nameof(editor));
        ArgumentNullException.ThrowIfNull(value, nameof(value));
        var defValue = setting.DefaultValue;
        if (defValue is null) return;
        if (editor.EditorsType == EditorsTypes.ComboBox)
        {
            if (editor.ValueType == ValueTypes.L)
                value.Value = GetComboBoxSelectedValue(setting, defValue?.ToString() ?? "", value);
            else if (editor.ValueType == ValueTypes.String)
                value.Value = GetComboBoxSelectedStringValue(setting, defValue?.ToString() ?? "", value);
        }
        else value.Value = defValue;
    }
    #endregion

    /// <summary>
    /// Serializes all hes settings as json string
    /// </summary>
    public string ToJson() => JsonSerializer.Serialize(HesSettings);
}
