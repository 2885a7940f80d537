/*
 * Connects a library's settings (IHasSettings and its SettingsForm) to the admin tool's editable
 * settings pages, and keeps a string copy of every value in HesSettings. The constructor builds
 * that copy from the settings' defaults plus valid stored JSON entries. It then creates one
 * Parameter per form entry, grouped into pages, and pushes the copy into the form and the editors.
 * When an editor value changes, a ValueUpdated handler writes it to the form entry, refreshes the
 * form and re-syncs every parameter. UpdateSettingsFromEditors copies all editor values back into
 * HesSettings, and ToJson serializes that string map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;

using Oblatia.AdminTools.Core.Shared;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Application.Shared;
internal sealed class AtLibrarySettingsWrapper : IDisposable
{
	/// <summary>
	/// Holds only pages whose group ended up with at least one parameter. CreateSettingsPage clears
	/// and refills this list.
	/// </summary>
	public List<SettingsPage> AdminToolsSettingsPages { get; } = [];

	/// <summary>
	/// Starts with an empty handler, so raising the event needs no null check even when nothing is
	/// subscribed.
	/// </summary>
	public event EventHandler SettingsChanged = (_, _) => { };

	/// <summary>
	/// Collects the unsubscribe actions for the ModelChanged and ValueUpdated handlers, so
	/// disposing it detaches them all.
	/// </summary>
	private readonly DisposableUniqueContainer _disposable = new();
	/// <summary>
	/// Links each form entry to the Parameter shown for it. SetFormValueToParameter skips any entry
	/// that is not in this map, and UpdateParValuesFromForm walks the whole map.
	/// </summary>
	private readonly Dictionary<SettingFormDecryption, Parameter> _settingFormDescriptionToParameterMap = [];
	private readonly SettingsForm _form;
	private readonly IHasSettings _hesLib;

	private readonly List<Action> _onLanguageChangedCallbacks;
	private readonly List<Action> _setHesSettingsFromParameterCallbacks;
	/// <summary>
	/// Set while UpdateParValuesFromForm is running, so a nested call made during that sync returns
	/// at once instead of recursing.
	/// </summary>
	private bool _preventUpdate;

	public AtLibrarySettingsWrapper(IHasSettings hesLib, string settingsJson)
	{
		// Starts with every known setting at its default, turned into a string. A setting with a
		// null default keeps its key, with a null value.
		var valuesBySettingSymbolMap = hesLib.Settings.ToDictionary(x => x.Key, x => x.Value.DefaultValue?.ToString());

		// A null settingsJson, or JSON that deserializes to null, counts as an empty object. A
		// stored entry is ignored, and the default kept, when its symbol is not a known setting or
		// its value fails that setting's IsValidValue check.
		foreach (var (symbol, stringJson) in JsonSerializer.Deserialize<Dictionary<string, string>>(settingsJson ?? "{}") ?? [])
		{
			if (!hesLib.Settings.TryGetValue(symbol, out var setting))
			{
				continue;
			}

			if (!setting.IsValidValue(stringJson!, out _))
			{
				continue;
			}

			valuesBySettingSymbolMap[symbol] = stringJson;
		}

		HesSettings = valuesBySettingSymbolMap;
		_hesLib = hesLib;
		_form = hesLib.Form;

		_setHesSettingsFromParameterCallbacks = [];
		_onLanguageChangedCallbacks = [];

		// The parameters and the form-to-parameter map must exist before the next call, which
		// relies on the map to copy form values into the editors.
		CreateSettingsPage(_setHesSettingsFromParameterCallbacks, _onLanguageChangedCallbacks);

		UpdateEditorsFromHesSettings();
	}

	/// <summary>
	/// Keys are setting symbols and values are strings. This map is read by
	/// SetFormValuesFromHesSettings and ToJson, and rewritten by SetFormValueToParameter and the
	/// setter callbacks.
	/// </summary>
	public Dictionary<string, string?> HesSettings { get; }

	/// <summary>
	/// Runs each setting's check on the value its editor holds; the settings that fail are named in
	/// the exception.
	/// </summary>
	public static void ThrowIfInvalid(params AtLibrarySettingsWrapper?[] wrappers)
	{
		// Null wrappers add no pages. Every parameter of every group runs its own IsValid check,
		// and the captions of the failing ones are joined with ", ".
		var invalid = wrappers.SelectMany(x => x?.AdminToolsSettingsPages ?? []).SelectMany(x => x.Groups).SelectMany(x => x.Parameters)
			.Where(x => !x.IsValid(out _)).Select(x => x.Caption).ToList();
		if (invalid.Count > 0)
			throw new AtValidationException(string.Format(Properties.Resources.VALIDATION_ERROR_PREFIX, string.Join(", ", invalid)));
	}

	public void Dispose()
	{
		_disposable.Dispose();

		_settingFormDescriptionToParameterMap.Clear();
		_setHesSettingsFromParameterCallbacks.Clear();
		_onLanguageChangedCallbacks.Clear();
	}

	/// <summary>
	/// Each callback writes its editor's first value into HesSettings and into the form entry.
	/// SettingsChanged is raised once after all callbacks have run.
	/// </summary>
	public void UpdateSettingsFromEditors()
	{
		foreach (var callback in _setHesSettingsFromParameterCallbacks)
		{
			callback();
		}
		SettingsChanged(this, EventArgs.Empty);
	}
	public void UpdateEditorsFromHesSettings()
	{
		SetFormValuesFromHesSettings();
		SettingsChanged(this, EventArgs.Empty);
	}

	/// <summary>
	/// Runs in two passes. First, each stored string is parsed into its form entry; a null string
	/// clears the entry, and a parse failure leaves the entry's earlier value. After UpdateForm,
	/// the second pass copies each form entry, with its enabled and visible state, into its
	/// parameter.
	/// </summary>
	private void SetFormValuesFromHesSettings()
	{
		foreach (var it in HesSettings)
		{
			var matchingFormSetting = _form.Groups
				.SelectMany(x => x.Decryptions)
				.FirstOrDefault(x => x.Symbol == it.Key);
			if (matchingFormSetting == null)
			{
				continue;
			}

			if (it.Value == null)
			{
				matchingFormSetting.Value = null;
				continue;
			}

			try
			{
				// For example, with an int ValueType the string "42" parses to 42, while "4x"
				// throws and is swallowed below.
				var parser = GetParser(matchingFormSetting.Setting.ValueType);
				var parsedValue = parser(it.Value);
				matchingFormSetting.Value = parsedValue; // until parsing always applicable, this setting assignment remains in try block
			}
			catch (Exception) // parsing values can throw exceptions
			{
				
			}
		}
		_form.UpdateForm();

		foreach (var it in HesSettings)
		{
			var formSetting = _form.Groups
						.SelectMany(x => x.Decryptions)
						.FirstOrDefault(x => x.Symbol == it.Key);
			if (formSetting == null)
			{
				continue;
			}

			SetFormValueToParameter(formSetting);
		}
	}

	private void SetFormValueToParameter(SettingFormDecryption p)
	{
		if (!_settingFormDescriptionToParameterMap.TryGetValue(p, out var param))
		{
			return;
		}

		// Writes the form value back as a string, so HesSettings ends up holding the form's own
		// ToString form of the value.
		HesSettings[p.Symbol] = p.Value?.ToString();
		// Only the first ParameterValue is synced; CreateAtParameter creates exactly one.
		param.Values![0].Editable = p.IsEnabled;
		param.Values[0].Visible = p.IsVisible;

		SetParValueValue(p.Setting, param.Values![0], p.Value);
	}

	/// <summary>
	/// Re-reads group and setting names through the callbacks collected in CreateSettingsPage, so
	/// page and parameter captions follow the current language.
	/// </summary>
	internal void RefreshCaption()
	{
		foreach (var action in _onLanguageChangedCallbacks)
		{
			action();
		}
	}

	private void CreateSettingsPage(IList<Action> setHesSettingsFromParameterCallbacks, IList<Action> onChangeLangCallbacks)
	{
		// Resets all state from an earlier build; disposing _disposable detaches the handlers
		// registered then.
		setHesSettingsFromParameterCallbacks.Clear();
		onChangeLangCallbacks.Clear();
		_disposable.Dispose();
		_settingFormDescriptionToParameterMap.Clear();
		AdminToolsSettingsPages.Clear();

		foreach (var g in _form.Groups)
		{
			var page = new SettingsPage()
			{
				Caption = g.Name!(),
				Symbol = $"SETTINGS_{Guid.NewGuid()}"
			};
			onChangeLangCallbacks.Add(() => page.Caption = g.Name!());
			var group = new Group();
			foreach (var desc in g.Decryptions)
			{
				var setting = desc.Setting;
				var para = CreateAtParameter(desc);
				if (para == null)
				{
					continue;
				}

				group.Parameters.Add(para);

				var onModelChanged = CreateOnModelChangedHandler(desc, para);
				// The unsubscribe action is recorded right after subscribing, so Dispose or a
				// rebuild detaches this handler.
				setting.ModelChanged += onModelChanged;
				_disposable.Add(() => setting.ModelChanged -= onModelChanged);

				onChangeLangCallbacks.Add(() => para.Caption = setting.Name);

				setHesSettingsFromParameterCallbacks.Add(CreateSetHesSettingsFromParameterHandler(desc, para));
			}

			// A group whose entries produced no parameters gets no page.
			if (group.Parameters.Count <= 0)
			{
				continue;
			}

			page.Groups.Add(group);
			AdminToolsSettingsPages.Add(page);
			onChangeLangCallbacks.Add(() => page.Caption = g.Name!());
		}
	}

	/// <summary>
	/// When the setting's model changes, a fresh parameter is built to get the current editor and
	/// value. Its values are moved into the existing Parameter object already on the page, and each
	/// moved value is also written to the form entry.
	/// </summary>
	private EventHandler CreateOnModelChangedHandler(SettingFormDecryption desc, Parameter para)
	{
		return (_, _) =>
		{
			var pTemp = CreateAtParameter(desc);
			if (pTemp == null)
			{
				return;
			}

			para.Values!.Clear();
			var tempValues = pTemp.Values ?? [];
			foreach (var value in tempValues)
			{
				para.Values ??= [];
				para.Values.Add(value);
				desc.Value = value.Value;
			}
		};
	}

	/// <summary>
	/// Only the first value of a parameter is read, which matches the single ParameterValue that
	/// CreateAtParameter creates.
	/// </summary>
	private Action CreateSetHesSettingsFromParameterHandler(SettingFormDecryption desc, Parameter para)
	{
		// Reads only the first value, converts it into an object for the form entry and a string
		// for HesSettings, and stores both.
		return () =>
		{
			if (para.Values == null || para.Values!.Count < 1)
			{
				return;
			}

			var value = para.Values[0];
			if (value != null)
			{
				var valueAsObj = GetParValueInternalValue(value);
				var valueAsString = GetParValueInternalValueAsString(value);
				HesSettings[desc.Symbol] = valueAsString;
				desc.Value = valueAsObj;
			}
		};
	}

	/// <summary>
	/// Converts an editor value by editor kind. A checkbox yields a bool: a non-bool value is
	/// parsed, and "yes" gives false. An Int combo box maps its selected index to the ValidValues
	/// entry. Every other kind returns the value as it is.
	/// </summary>
	private static object? GetParValueInternalValue(ParameterValue paraVal)
	{
		if (paraVal.Editor == null)
		{
			return null;
		}

		var editorType = paraVal.Editor.EditorsType;
		var valueType = paraVal.Editor.ValueType;

		if (editorType == EditorsTypes.CheckBox && valueType == EditorValueType.Bool)
		{
			return paraVal.Value is bool boolVal ? boolVal : (bool.TryParse(paraVal.Value?.ToString() ?? false.ToString(), out var b) ? b : false);
		}

		if (editorType == EditorsTypes.TextSpin && valueType == EditorValueType.TimeSpan)
		{
			return paraVal.Value is TimeSpan timeSpan ? timeSpan : paraVal.Value as string is string strVal && TimeSpan.TryParse(strVal, out var ts) ? strVal : TimeSpan.Zero;
		}

		if (editorType == EditorsTypes.ComboBox && valueType == EditorValueType.Int)
		{
			return GetComboBoxValue(paraVal.Value, paraVal.Editor);
		}

		if (editorType == EditorsTypes.ComboBox && valueType == EditorValueType.Object)
		{
			return paraVal.Value;
		}

		if (editorType == EditorsTypes.ComboBox && valueType == EditorValueType.String)
		{
			return paraVal.Value;
		}

		return paraVal.Value;
	}

	/// <summary>
	/// Mirrors GetParValueInternalValue but returns text; for example, a checked checkbox gives
	/// "True" and an Int combo box gives the selected ValidValues entry's string.
	/// </summary>
	private static string? GetParValueInternalValueAsString(ParameterValue paraVal)
	{
		if (paraVal.Editor == null)
		{
			return null;
		}

		var editorType = paraVal.Editor.EditorsType;
		var valueType = paraVal.Editor.ValueType;

		if (editorType == EditorsTypes.CheckBox && valueType == EditorValueType.Bool)
		{
			return paraVal.Value is bool boolVal ? boolVal.ToString() : (bool.TryParse(paraVal.Value?.ToString() ?? false.ToString(), out var b) ? b.ToString() : false.ToString());
		}
		if (editorType == EditorsTypes.TextSpin && valueType == EditorValueType.TimeSpan)
		{
			return paraVal.Value is TimeSpan timeSpan ? timeSpan.ToString() : paraVal.Value as string is string strVal && TimeSpan.TryParse(strVal, out var ts) ? strVal : TimeSpan.Zero.ToString();
		}
		if (editorType == EditorsTypes.ComboBox && valueType == EditorValueType.Int)
		{
			return GetComboBoxValueAsString(paraVal.Value, paraVal.Editor);
		}
		if (editorType == EditorsTypes.ComboBox && valueType == EditorValueType.Object)
		{
			return paraVal.Value?.ToString();
		}
		if (editorType == EditorsTypes.ComboBox && valueType == EditorValueType.String)
		{
			return paraVal.Value?.ToString();
		}

		return paraVal.Value?.ToString();
	}

	/// <summary>
	/// Finds the variant whose string form equals the stored value and returns that variant's
	/// string, or "" when the value is blank or not found. For example, variants [1, 2, 3] and "2"
	/// give index 1 and return "2". For an enum, Enum.Parse throws on a name it does not know.
	/// </summary>
	internal static string GetComboBoxSelectedStringValue(Setting setting, string settingJsonValue)
	{
		if (setting.Variants is object[] variants)
		{
			if (!string.IsNullOrWhiteSpace(settingJsonValue))
			{
				var strVars = variants.Select(x => (x.ToString() ?? "undefined")).ToArray();
				int index = Array.IndexOf(strVars, settingJsonValue);
				if (index >= 0)
				{
					return variants[index]?.ToString() ?? "";
				}
			}
		}
		else if (setting.ValueType.IsEnum)
		{
			if (!string.IsNullOrWhiteSpace(settingJsonValue))
			{
				var vars = Enum.GetValues(setting.ValueType);
				var enumVal = Enum.Parse(setting.ValueType, settingJsonValue);
				var index = Array.IndexOf(vars, enumVal);
				if (index >= 0)
				{
					return vars!.GetValue(index)?.ToString() ?? "";
				}
			}
		}

		return "";
	}

	/// <summary>
	/// A null, non-int or negative index gives null.
	/// </summary>
	private static object? GetComboBoxValue(object? indexValue, Editor editorObj)
	{
		if (indexValue != null && indexValue is int index)
		{
			if (index >= 0)
			{
				return editorObj.ValidValues?[index];
			}
		}

		return null;
	}

	private static string? GetComboBoxValueAsString(object? indexValue, Editor editorObj)
	{
		return GetComboBoxValue(indexValue, editorObj)?.ToString() ?? null;
	}

	/// <summary>
	/// Returns -1 when there are no variants and no enum, when the value is blank, or when no match
	/// is found. For example, int variants [10, 20] and "20" parse to 20, which is at index 1.
	/// </summary>
	private static int GetSelectedIndexOfComboBoxValue(Setting setting, string? settingJsonValue)
	{
		if (setting.Variants is object[] variants)
		{
			if (!string.IsNullOrWhiteSpace(settingJsonValue))
			{
				var parser = GetParser(setting.ValueType);
				var parsedValue = parser(settingJsonValue);
				return Array.IndexOf(variants, parsedValue);
			}
		}
		else if (setting.ValueType.IsEnum)
		{
			if (!string.IsNullOrWhiteSpace(settingJsonValue))
			{
				var vars = Enum.GetValues(setting.ValueType);
				var enumVal = Enum.Parse(setting.ValueType, settingJsonValue);
				return Array.IndexOf(vars, enumVal);
			}
		}

		return -1;
	}

	/// <summary>
	/// Maps a setting's value type to a parser from string. The numeric and date parsers use the
	/// current culture. PasswordString maps to the plain string.
	/// </summary>
	private static readonly Dictionary<Type, Func<string, object>> _parsers = new()
	{
		[typeof(sbyte)] = (str) => sbyte.Parse(str),
		[typeof(byte)] = (str) => byte.Parse(str),
		[typeof(ushort)] = (str) => ushort.Parse(str),
		[typeof(short)] = (str) => short.Parse(str),
		[typeof(uint)] = (str) => uint.Parse(str),
		[typeof(int)] = (str) => int.Parse(str),
		[typeof(ulong)] = (str) => ulong.Parse(str),
		[typeof(long)] = (str) => long.Parse(str),
		[typeof(double)] = (str) => double.Parse(str),
		[typeof(float)] = (str) => float.Parse(str),
		[typeof(IPAddress)] = (str) => IPAddress.Parse(str),
		[typeof(bool)] = (str) => bool.Parse(str),
		[typeof(SystemAddress)] = (str) => SystemAddress.Parse(str),
		[typeof(PasswordString)] = (str) => str,
		[typeof(string)] = (str) => str,
		[typeof(DateTime)] = (str) => DateTime.Parse(str),
		[typeof(DateTimeOffset)] = (str) => DateTimeOffset.Parse(str),
		[typeof(TimeSpan)] = (str) => TimeSpan.Parse(str),
		[typeof(DateOnly)] = (str) => DateOnly.Parse(str),
		[typeof(TimeOnly)] = (str) => TimeOnly.Parse(str),
	};

	/// <summary>
	/// A type missing from the table falls back to Enum.Parse for enums, or to JSON deserialization
	/// for any other type.
	/// </summary>
	private static Func<string, object> GetParser(Type valueType)
	{
		if (!_parsers.TryGetValue(valueType, out var parser))
		{
			if (!valueType.IsEnum)
			{
				return (str) => JsonSerializer.Deserialize(str, valueType, JsonSerializerOptions.Default)!;
			}
			else
			{
				return (str) => Enum.Parse(valueType, str);
			}
		}

		return parser;
	}

	/// <summary>
	/// Builds a parameter with one ParameterValue. That value is checked by the setting's
	/// IsValidValue and uses an editor chosen for the setting. It also subscribes ValueUpdated,
	/// records the form-to-parameter mapping, and applies the setting's default.
	/// </summary>
	private Parameter CreateAtParameter(SettingFormDecryption description)
	{
		var setting = description.Setting;

		var param = new Parameter
		{
			Symbol = description.Symbol,
			Caption = setting.Name,
			Editable = true,
			ImportantFl = description.Setting.ImportantFl,
			ParType = ParameterAccessLevel.Parameter,
			Visible = true,
		};

		param.Values =
		[
			new ParameterValue(
			[
				setting.IsValidValue
			])
			{
				Value = null,
				Editable = description.IsEnabled,
				Visible = description.IsVisible,
				Editor = CreateEditor(setting),
			}
		];

		var temp = param;

		var updateFormDelegate = CreateUpdateDelegate(description, temp);
		temp.Values[0].ValueUpdated += updateFormDelegate;
		_disposable.Add(() => temp.Values[0].ValueUpdated -= updateFormDelegate);
		_settingFormDescriptionToParameterMap[description] = temp;

		ResolveDefaultValue(setting, temp);

		return param;
	}

	private static Editor CreateEditor(Setting setting)
	{
		// Variants take priority over the value type; they are shown as strings, and "undefined"
		// is used when ToString returns null.
		if (setting.Variants is object[] vals && vals.Length > 0)
		{
			var strVals = vals.Select(x => (x.ToString() ?? "undefined")).ToArray();
			return Editor.CreateCommonComboBoxObjectValue(strVals!);
		}

		return CreateEditor(setting.ValueType);
	}

	private static Editor CreateEditor(Type type)
	{
		if (type == typeof(string))
		{
			return Editor.CreateCommonTextEditor();
		}
		else if (type == typeof(SystemAddress))
		{
			return Editor.CreateCommonTextEditor();
		}
		else if (type == typeof(PasswordString))
		{
			return Editor.CreateCommonPasswordEditor();
		}
		else if (type == typeof(bool))
		{
			return Editor.CreateCheckbox();
		}
		else if (type == typeof(TimeSpan))
		{
			return Editor.CreateCommonTimespanEditor(format: "{0:hh\\:mm\\:ss}");
		}
		else if ((type == typeof(float)) || (type == typeof(double)))
		{
			return Editor.CreateCommonNumberEditorDoubleValue();
		}
		else if ((type == typeof(short)) || (type == typeof(int)) || (type == typeof(long)) || (type == typeof(ushort)) || (type == typeof(uint)) || (type == typeof(ulong)))
		{
			return Editor.CreateCommonNumberEditorIntValue();
		}
		else if (type.IsEnum)
		{
			var vals = new List<object>();
			foreach (var val in Enum.GetValues(type))
			{
				vals.Add(val);
			}

			var strVals = vals.Select(x => (x.ToString() ?? "undefined")).ToArray();
			return Editor.CreateCommonComboBoxObjectValue(strVals!);
		}

		// Any type not handled above falls back to a plain text editor.
		return Editor.CreateCommonTextEditor();
	}

	/// <summary>
	/// When an editor value changes, it is converted by editor kind and may be re-parsed from its
	/// string form. If that parse fails, the converted value is kept. The result is then written to
	/// the form entry, and every parameter is re-synced from the form.
	/// </summary>
	private ParameterValueUpdatedDelegate CreateUpdateDelegate(SettingFormDecryption description, Parameter temp)
	{
		return (_, _) =>
		{
			var paramValue = GetParValueInternalValue(temp.Values![0]);
			if (paramValue != null && paramValue!.GetType() != description.Setting.GetType())
			{
				var parser = GetParser(description.Setting.ValueType);
				try
				{
					paramValue = parser(paramValue.ToString() ?? "");
				}
				catch
				{
					// ignored, will remain as before
				}
			}

			description.Value = paramValue;
			UpdateParValuesFromForm();
		};
	}

	/// <summary>
	/// The finally block clears the guard even when UpdateForm or a sync throws, so later updates
	/// are not blocked.
	/// </summary>
	private void UpdateParValuesFromForm()
	{
		if (_preventUpdate)
		{
			return;
		}

		try
		{
			_preventUpdate = true;
			_form.UpdateForm();
			foreach (var (desc, _) in _settingFormDescriptionToParameterMap)
			{
				SetFormValueToParameter(desc);
			}
		}
		finally
		{
			_preventUpdate = false;
		}
	}

	/// <summary>
	/// A null default leaves the editor value null, as set in CreateAtParameter.
	/// </summary>
	private static void ResolveDefaultValue(Setting setting, Parameter temp)
	{
		ArgumentNullException.ThrowIfNull(temp.Values, nameof(temp.Values));
		_ = temp.Values[0].Editor;
		var value = temp.Values[0];
		ArgumentNullException.ThrowIfNull(value, nameof(value));
		var deflt = setting.DefaultValue;
		if (deflt == null)
		{
			return;
		}
		SetParValueValue(setting, value, deflt);
	}

	/// <summary>
	/// An Int combo box stores the matching index, or -1 if none. An Object or String combo box
	/// stores the matching variant string, or "". A combo box with any other value type is left
	/// unchanged, and every other editor receives the value as given.
	/// </summary>
	private static void SetParValueValue(Setting setting, ParameterValue value, object? parValueCandidate)
	{
		var editor = value.Editor;
		ArgumentNullException.ThrowIfNull(editor, nameof(editor));
		if (editor.EditorsType == EditorsTypes.ComboBox)
		{
			if (editor.ValueType == EditorValueType.Int)
			{
				value.Value = GetSelectedIndexOfComboBoxValue(setting, parValueCandidate?.ToString() ?? "");
			}
			else if (editor.ValueType == EditorValueType.Object || editor.ValueType == EditorValueType.String)
			{
				value.Value = GetComboBoxSelectedStringValue(setting, parValueCandidate?.ToString() ?? "");
			}
		}
		else
		{
			value.Value = parValueCandidate;
		}
	}

	/// <summary>
	/// Produces a flat string-to-string JSON object, the same shape the constructor reads back.
	/// </summary>
	public string ToJson()
	{
		return JsonSerializer.Serialize(HesSettings);
	}
}
