/*
 * Defines the read-only fields of a meter's current-state page and the group that holds them. Each
 * field class carries attributes that give it a library key, a caption key and, for most fields, a
 * HES_STATE_KEY. The freeze-frame group attaches the same HES_STATE_KEY and library-key attributes
 * to its parameters at runtime through TypeDescriptor. The base editor classes handle display. The
 * tariff, temperature and operation-time fields override SetValue to check or reformat the raw
 * text before storing it. The group gets every field by injection and passes them to
 * StateGroupCommon, with the localized caption ahead of them.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupInformation;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Current;

/// <summary>
/// Current-state page; all fields are injected, and the caption key is passed ahead of them.
/// </summary>
public class CurrentStateParametersGroup : StateGroupCommon
{
	/// <summary>
	/// Argument positions follow StateGroupCommon's parameter list, not this constructor's, so the
	/// exchange-port field moves ahead of the turn-on and turn-off times; reordering either list
	/// without the other mismatches fields and slots.
	/// </summary>
	public CurrentStateParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, OperationTimeParameter operationTimeParameter, DeviceTypeParameter deviceTypeParameter, SerialNumberParameter serialNumberParameter, TemperatureIntoDeviceParameter temperatureIntoDeviceParameter, DateTimeParameter dateTimeParameter, LithiumBatteryStatusParameter lithiumBatteryStatusParameter, LithiumBatteryVoltageParameter lithiumBatteryVoltageParameter, CurrentTariffParameter currentTariffParameter, DeviceTurnOnDateTimeParameter deviceTurnOnDateTimeParameter, DeviceTurnOffDateTimeParameter deviceTurnOffDateTimeParameter, ClockCurrentStatusParameter clockCurrentStatusParameter, ClockSourceParameter clockSourceParameter, CurrentExchangePortParameter currentExchangePortParameter)
		: base(runtime, version, localizer, localizer["CommonInformation"], operationTimeParameter, deviceTypeParameter, serialNumberParameter, temperatureIntoDeviceParameter, dateTimeParameter, lithiumBatteryStatusParameter, lithiumBatteryVoltageParameter, currentTariffParameter, currentExchangePortParameter, deviceTurnOnDateTimeParameter, deviceTurnOffDateTimeParameter, clockCurrentStatusParameter, clockSourceParameter)
	{
	}
}

/// <summary>
/// The HES_STATE_KEY meta names the device-time state; the caption comes from the caption-key
/// attribute, not from the constructor.
/// </summary>
[AtLibraryKeyAttribute("AT_STATE_DATE_TIME")]
[AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TIME")]
[AtCaptionLocalizationKeyAttribute("DATE_TIME_DateTime")]
public class DateTimeParameter : TextBoxEditorReadOnlyCommonParameter
{
	/// <summary>
	/// Passes neither a relation key nor tags, unlike the T1 to T4 tariff fields, which share one
	/// relation key.
	/// </summary>
	public DateTimeParameter()
		: base((string)null, (Tag[])null)
	{
	}
}

/// <summary>
/// The turn-on and turn-off fields differ only in their three keys and are filled as plain text.
/// </summary>
[AtLibraryKeyAttribute("AT_STATE_DEVICE_TURN_ON_DATE_TIME")]
[AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TURN_ON_DATE_TIME")]
[AtCaptionLocalizationKeyAttribute("AT_STATE_DEVICE_TURN_ON_DATE_TIME_CAPTION")]
public class DeviceTurnOnDateTimeParameter : TextBoxEditorReadOnlyCommonParameter
{
	public DeviceTurnOnDateTimeParameter()
		: base((string)null, (Tag[])null)
	{
	}
}

[AtLibraryKeyAttribute("AT_STATE_DEVICE_TURN_OFF_DATE_TIME")]
[AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TURN_OFF_DATE_TIME")]
[AtCaptionLocalizationKeyAttribute("AT_STATE_DEVICE_TURN_OFF_DATE_TIME_CAPTION")]
public class DeviceTurnOffDateTimeParameter : TextBoxEditorReadOnlyCommonParameter
{
	public DeviceTurnOffDateTimeParameter()
		: base((string)null, (Tag[])null)
	{
	}
}

/// <summary>
/// Each of the seven items has an empty first argument and a localized display text, so only the
/// second argument, the enum name, identifies the item.
/// </summary>
[AtLibraryKeyAttribute("AT_STATE_DATE_TIME_STATUS")]
[AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TIME_STATUS")]
[AtCaptionLocalizationKeyAttribute("AT_STATE_DATE_TIME_CURRENT_STATUS_CAPTION")]
public class ClockCurrentStatusParameter : ComboBoxReadOnlyCommonParameter
{
	/// <summary>
	/// Item keys are ClockSettingsStatus enum names, so the value read must match the enum name
	/// text, not its number.
	/// </summary>
	public ClockCurrentStatusParameter(ICEStringLocalizer localizer)
		: base(new ParameterItem[7]
		{
			new ParameterItem("", ClockSettingsStatus.Ok.ToString(), localizer["ClockSettingsStatus_Ok"]),
			new ParameterItem("", ClockSettingsStatus.InvalidValue.ToString(), localizer["ClockSettingsStatus_InvalidValue"]),
			new ParameterItem("", ClockSettingsStatus.DoubtfulValue.ToString(), localizer["ClockSettingsStatus_DoubtfulValue"]),
			new ParameterItem("", ClockSettingsStatus.FromBackupDataSource.ToString(), localizer["ClockSettingsStatus_FromBackupDataSource"]),
			new ParameterItem("", ClockSettingsStatus.InvalidClockStatus.ToString(), localizer["ClockSettingsStatus_InvalidClockStatus"]),
			new ParameterItem("", ClockSettingsStatus.DaylightSavingTimeEnabled.ToString(), localizer["ClockSettingsStatus_DaylightSavingTimeEnabled"]),
			new ParameterItem("", ClockSettingsStatus.NotUsed.ToString(), localizer["ClockSettingsStatus_NotUsed"])
		})
	{
	}
}

/// <summary>
/// Six source items, keyed by ClockSettingsSource names in the same layout as the clock-status
/// list.
/// </summary>
[AtLibraryKeyAttribute("AT_STATE_DATE_TIME_SOURCE")]
[AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TIME_SOURCE")]
[AtCaptionLocalizationKeyAttribute("AT_STATE_DATE_TIME_SOURCE_CAPTION")]
public class ClockSourceParameter : ComboBoxReadOnlyCommonParameter
{
	/// <summary>
	/// Item keys are ClockSettingsSource enum names, matched by text as for the clock status.
	/// </summary>
	public ClockSourceParameter(ICEStringLocalizer localizer)
		: base(new ParameterItem[6]
		{
			new ParameterItem("", ClockSettingsSource.NotDefined.ToString(), localizer["ClockSettingsSource_NotDefined"]),
			new ParameterItem("", ClockSettingsSource.Internal.ToString(), localizer["ClockSettingsSource_Internal"]),
			new ParameterItem("", ClockSettingsSource.FromPowerSupply50Hz.ToString(), localizer["ClockSettingsSource_FromPowerSupply50Hz"]),
			new ParameterItem("", ClockSettingsSource.FromPowerSupply60Hz.ToString(), localizer["ClockSettingsSource_FromPowerSupply60Hz"]),
			new ParameterItem("", ClockSettingsSource.SystemGnss.ToString(), localizer["ClockSettingsSource_SystemGnss"]),
			new ParameterItem("", ClockSettingsSource.FromRadioTimeSignals.ToString(), localizer["ClockSettingsSource_FromRadioTimeSignals"])
		})
	{
	}
}

/// <summary>
/// Unlike the clock lists, these keys are fixed digit strings rather than enum names.
/// </summary>
[AtLibraryKeyAttribute("AT_LITHIUM_BATTERY_STATUS")]
[AtMeta<string>("HES_STATE_KEY", "ST_LITHIUM_BATTERY_STATUS")]
[AtCaptionLocalizationKeyAttribute("AT_LITHIUM_BATTERY_STATUS_CAPTION")]
public class LithiumBatteryStatusParameter : ComboBoxReadOnlyCommonParameter
{
	/// <summary>
	/// The battery state arrives as the codes "0" to "2"; any other code has no matching item.
	/// </summary>
	public LithiumBatteryStatusParameter(ICEStringLocalizer localizer)
		: base(new ParameterItem[3]
		{
			new ParameterItem("", "0", localizer["LITHIUM_BATTERY_BatteryCharged"]),
			new ParameterItem("", "1", localizer["LITHIUM_BATTERY_BatterySoonDischarged"]),
			new ParameterItem("", "2", localizer["LITHIUM_BATTERY_BatteryDischargedOrMissing"])
		})
	{
	}
}

/// <summary>
/// Numeric rather than text field, typed as double; it has no override, so the raw value goes
/// straight to the number editor base.
/// </summary>
[AtLibraryKeyAttribute("AT_LITHIUM_BATTERY_VOLTAGE")]
[AtMeta<string>("HES_STATE_KEY", "ST_LITHIUM_BATTERY_VOLTAGE")]
[AtCaptionLocalizationKeyAttribute("AT_LITHIUM_BATTERY_VOLTAGE_CAPTION")]
public class LithiumBatteryVoltageParameter : NumberEditorReadOnlyCommonParameter
{
	public LithiumBatteryVoltageParameter()
		: base(typeof(double))
	{
	}
}

/// <summary>
/// This HES_STATE_KEY names the single active tariff; the T1 to T4 fields below carry none.
/// </summary>
[AtLibraryKeyAttribute("AT_STATE_CURRENT_TARIFF")]
[AtMeta<string>("HES_STATE_KEY", "ST_CURRENT_TARIFF")]
[AtCaptionLocalizationKeyAttribute("AT_CURRENT_TARIFF_CAPTION")]
public class CurrentTariffParameter : TextBoxEditorReadOnlyCommonParameter
{
	/// <summary>
	/// Only a value parsing as a byte (0 to 255) is shown; anything else, including an empty
	/// string, marks the field as failed.
	/// </summary>
	public override void SetValue(string? val, bool setState = true)
	{
		// byte.TryParse accepts "3" but rejects "256", "-1" and "", so only 0 to 255 reaches the
		// base.
		if (val != null && byte.TryParse(val, out var _))
		{
			// Unlike the temperature and operation-time overrides, setState is passed through
			// here.
			base.SetValue(val, setState);
		}
		else
		{
			// base.SetValue is not called, so this method writes no value on a failed parse;
			// setState is ignored.
			SetState(state: false);
		}
	}

	public CurrentTariffParameter()
		: base((string)null, (Tag[])null)
	{
	}
}

/// <summary>
/// T1 to T4 have a library key and caption key but no HES_STATE_KEY meta.
/// </summary>
[AtLibraryKeyAttribute("AT_STATE_CURRENT_TARIFF_T1")]
[AtCaptionLocalizationKeyAttribute("AT_STATE_CURRENT_TARIFF_T1_CAPTION")]
public class CurrentTariffT1Parameter : TextBoxEditorReadOnlyCommonParameter
{
	/// <summary>
	/// The four tariff fields share one relation key so that a single day-tariff read feeds all of
	/// them.
	/// </summary>
	public CurrentTariffT1Parameter()
		: base("CURRENT_DAY_TATIFFS", (Tag[])null)
	{
	}
}

/// <summary>
/// Same relation key as T1; only the library and caption keys differ.
/// </summary>
[AtLibraryKeyAttribute("AT_STATE_CURRENT_TARIFF_T2")]
[AtCaptionLocalizationKeyAttribute("AT_STATE_CURRENT_TARIFF_T2_CAPTION")]
public class CurrentTariffT2Parameter : TextBoxEditorReadOnlyCommonParameter
{
	public CurrentTariffT2Parameter()
		: base("CURRENT_DAY_TATIFFS", (Tag[])null)
	{
	}
}

[AtLibraryKeyAttribute("AT_STATE_CURRENT_TARIFF_T3")]
[AtCaptionLocalizationKeyAttribute("AT_STATE_CURRENT_TARIFF_T3_CAPTION")]
public class CurrentTariffT3Parameter : TextBoxEditorReadOnlyCommonParameter
{
	public CurrentTariffT3Parameter()
		: base("CURRENT_DAY_TATIFFS", (Tag[])null)
	{
	}
}

[AtLibraryKeyAttribute("AT_STATE_CURRENT_TARIFF_T4")]
[AtCaptionLocalizationKeyAttribute("AT_STATE_CURRENT_TARIFF_T4_CAPTION")]
public class CurrentTariffT4Parameter : TextBoxEditorReadOnlyCommonParameter
{
	public CurrentTariffT4Parameter()
		: base("CURRENT_DAY_TATIFFS", (Tag[])null)
	{
	}
}

/// <summary>
/// The library key, HES key and caption key all say enclosure, while the class name says device.
/// </summary>
[AtLibraryKeyAttribute("AT_TEMPERATURE_INTO_ENCLOSURE")]
[AtMeta<string>("HES_STATE_KEY", "ST_TEMPERATURE_INTO_ENCLOSURE")]
[AtCaptionLocalizationKeyAttribute("AT_TEMPERATURE_INTO_ENCLOSURE_CAPTION")]
public class TemperatureIntoDeviceParameter : TextBoxEditorReadOnlyCommonParameter
{
	/// <summary>
	/// The parsed float is stored in place of the text, and state is set without consulting
	/// setState.
	/// </summary>
	public override void SetValue(string? val, bool setState = true)
	{
		// float.TryParse uses the current culture, so a decimal separator that differs from the
		// culture's makes the parse fail.
		if (val != null && float.TryParse(val, out var result))
		{
			// Stores the boxed float, not the text, so "23.5" becomes 23.5f under a culture that
			// uses a dot as decimal separator; readers of Values[0] get a float here.
			base.Values[0].Value = result;
			// Success is set even when setState is false, because this override never reads it.
			base.ExecState = ParameterExecutionState.Success;
		}
		else
		{
			// Values[0] is not touched, so the last good reading stays in place next to the error
			// state.
			base.ExecState = ParameterExecutionState.Error;
		}
	}

	public TemperatureIntoDeviceParameter()
		: base((string)null, (Tag[])null)
	{
	}
}

/// <summary>
/// The T0 to T4 energy fields use bare HES keys without the ST_ prefix and have no caption-key
/// attribute.
/// </summary>
[AtLibraryKeyAttribute("AT_STATE_PHT_WAI_T0")]
[AtMeta<string>("HES_STATE_KEY", "PHT_WAI_T0")]
public class MeasWaiT0Parameter : MeasParameterCommon
{
	/// <summary>
	/// The caption is built directly, for example the localized T0 name plus ", " plus the
	/// localized watt-hour unit.
	/// </summary>
	public MeasWaiT0Parameter(ICEStringLocalizer local)
		: base((Tag[])null, local["PHT_WAI_T0"] + ", " + local["MEAS_U_WATT_HOUR"])
	{
	}
}

[AtLibraryKeyAttribute("AT_STATE_PHT_WAI_T1")]
[AtMeta<string>("HES_STATE_KEY", "PHT_WAI_T1")]
public class MeasWaiT1Parameter : MeasParameterCommon
{
	/// <summary>
	/// Same layout as T0; only the key and caption text change.
	/// </summary>
	public MeasWaiT1Parameter(ICEStringLocalizer local)
		: base((Tag[])null, local["PHT_WAI_T1"] + ", " + local["MEAS_U_WATT_HOUR"])
	{
	}
}

[AtLibraryKeyAttribute("AT_STATE_PHT_WAI_T2")]
[AtMeta<string>("HES_STATE_KEY", "PHT_WAI_T2")]
public class MeasWaiT2Parameter : MeasParameterCommon
{
	/// <summary>
	/// Same layout as T0 with the T2 key.
	/// </summary>
	public MeasWaiT2Parameter(ICEStringLocalizer local)
		: base((Tag[])null, local["PHT_WAI_T2"] + ", " + local["MEAS_U_WATT_HOUR"])
	{
	}
}

[AtLibraryKeyAttribute("AT_STATE_PHT_WAI_T3")]
[AtMeta<string>("HES_STATE_KEY", "PHT_WAI_T3")]
public class MeasWaiT3Parameter : MeasParameterCommon
{
	/// <summary>
	/// Same layout as T0 with the T3 key.
	/// </summary>
	public MeasWaiT3Parameter(ICEStringLocalizer local)
		: base((Tag[])null, local["PHT_WAI_T3"] + ", " + local["MEAS_U_WATT_HOUR"])
	{
	}
}

[AtLibraryKeyAttribute("AT_STATE_PHT_WAI_T4")]
[AtMeta<string>("HES_STATE_KEY", "PHT_WAI_T4")]
public class MeasWaiT4Parameter : MeasParameterCommon
{
	/// <summary>
	/// Same layout as T0 with the T4 key.
	/// </summary>
	public MeasWaiT4Parameter(ICEStringLocalizer local)
		: base((Tag[])null, local["PHT_WAI_T4"] + ", " + local["MEAS_U_WATT_HOUR"])
	{
	}
}

/// <summary>
/// Numeric read-only field typed as double; tags and caption are optional.
/// </summary>
public class MeasParameterCommon : NumberEditorReadOnlyCommonParameter
{
	/// <summary>
	/// The two nulls fill the base arguments that come before tags and caption; both optional
	/// arguments may be null, as the freeze-frame group passes tags only.
	/// </summary>
	public MeasParameterCommon(Tag[] tags = null, string caption = null)
		: base(typeof(double), null, null, tags, caption)
	{
	}
}

/// <summary>
/// The value is turned from seconds into a day and clock text before it is stored.
/// </summary>
[AtLibraryKeyAttribute("AT_STATE_OPERATION_TIME")]
[AtMeta<string>("HES_STATE_KEY", "ST_OPERATION_TIME")]
[AtCaptionLocalizationKeyAttribute("AT_STATE_OPERATION_TIME_CAPTION")]
public class OperationTimeParameter : TextBoxEditorReadOnlyCommonParameter
{
	/// <summary>
	/// The value is a count of seconds; a negative value or one above uint.MaxValue marks the field
	/// as failed.
	/// </summary>
	public override void SetValue(string? val, bool setState = true)
	{
		// uint.TryParse rejects "-5" and "4294967296", and also a null or empty value.
		if (val != null && uint.TryParse(val, out var result))
		{
			// The dd format pads the day count to at least two digits and does not cap it; 90061 s
			// shows as "01 01:01:01", and past 99 days the day count grows wider.
			base.Values[0].Value = TimeSpan.FromSeconds(result).ToString("dd\\ hh\\:mm\\:ss");
			// Success is set whatever setState says, as in the temperature field.
			base.ExecState = ParameterExecutionState.Success;
		}
		else
		{
			// The previous formatted value stays in Values[0] after an error.
			base.ExecState = ParameterExecutionState.Error;
		}
	}

	public OperationTimeParameter()
		: base((string)null, (Tag[])null)
	{
	}
}
