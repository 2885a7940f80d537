/*
 * Defines editable meter parameters for a network and consumption control configuration page, and
 * the page that puts them together. Several parameters convert between the value the editor holds
 * and the value exchanged with callers: power values are divided by 1000 on set and multiplied by
 * 1000 on get, and the interval combo boxes store enum member names but return the underlying
 * integer. ThresholdCalculating shows a read-only value computed as a percentage of another value.
 * NetworkControlPage picks its groups from substrings of the device version symbol, then passes
 * Load, Save and Exchange to each GroupEx group in the order the groups were added.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.NetworkControl;

using CEDevice.Attrubutes;
using Cloud.Primitives.Exchange.IntegrationIntervals;
using Cloud.Primitives.Exchange.LimitersAndThresholds;
using CEDlmsMeterCommon.CommonUtils;
using CEDlmsMeterCommon.CommonControls;
using DataModel;
using DataModel.AbstractUI;
using Extensions;
using Hes.Exchanger.Core;
using Hes.Exchanger.Core.Abstractions;

/// <summary>
/// Double editor with range 0 to Int32.MaxValue whose optional tags go to the base; values cross
/// its boundary scaled by 1000, so setting "2500" stores 2.5 and GetValue returns "2500" again.
/// </summary>
public class ActivePowerThreshold(Tag[]? tags = null) : NumberEditorCommonParameter(typeof(double), 0, Int32.MaxValue, tags)
{
	public override void SetValue(string val, bool setState = true)
	{
#pragma warning disable
		// Text that does not parse as a float is ignored, so the previously held value stays in
		// place.
		if (float.TryParse(val, out var value))
			base.SetValue((value / 1000).ToString(), setState);
#pragma warning restore
	}

	public override string GetValue()
	{
		// The value comes back from the base as text and is parsed again before scaling.
		var valuestr = base.GetValue();
		var result = Convert.ToDouble(valuestr) * 1000;
		return result.ToString();
	}
}
/// <summary>
/// Applies the scaled threshold behaviour to the state key given in the attribute; the peak-load
/// variant below differs only in its attributes.
/// </summary>
[AtLibraryKey("AT_ACTIVE_POWER_THRESHOLD")]
[AtCaptionLocalizationKey("AT_ACTIVE_POWER_THRESHOLD_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "THR_OVER_ACTIVE_POWER_ON_INTERVAL")]
public class ActivePowerThresholdParameter() : ActivePowerThreshold();

[AtLibraryKey("AT_ACTIVE_POWER_THRESHOLD_PEAK_LOAD")]
[AtCaptionLocalizationKey("AT_ACTIVE_POWER_THRESHOLD_PEAK_LOAD_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "THR_OVER_ACTIVE_POWER_ON_INTERVAL_DURING_PEAK")]
public class ActivePowerThresholdPeakLoadParameter() : ActivePowerThreshold();

/// <summary>
/// Byte editor from 0 to 255, stored and returned with no unit conversion.
/// </summary>
[AtLibraryKey("AT_CURRENT_THRESHOLD_PERSENT_OF_NOMINAL_PARAMETER")]
[AtCaptionLocalizationKey("AT_CURRENT_THRESHOLD_PERSENT_OF_NOMINAL_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_CURRENT_THRESHOLD_PERSENT_OF_NOMINAL")]
public class CurrentThresholdPersentOfNominalParameter() : NumberEditorCommonParameter(typeof(byte), 0, byte.MaxValue);

/// <summary>
/// Read-only double editor whose value is always produced by SetCalculatingValue rather than typed
/// by the user.
/// </summary>
public class ThresholdCalculating : NumberEditorReadOnlyCommonParameter
{
	public ThresholdCalculating() : base(typeof(double))
	{
	}

	public void SetCalculatingValue(string threshold, string thresholdPercent, bool setState = true)
	{
		string? finalValue = null;
#pragma warning disable
		// Both inputs must parse, and the percent must fit a byte, so negative, fractional or
		// over-255 text fails; the product is computed in double, so threshold "230" with percent
		// "50" gives 50 * 230 / 100 = 115.
		if (byte.TryParse(thresholdPercent, out var Ui) && double.TryParse(threshold, out var TNi))
			finalValue = (Ui * TNi / 100).ToString();
#pragma warning restore
		// When either parse fails, null is passed to the base, which replaces any earlier computed
		// value.
		base.SetValue(finalValue, setState);
	}
}

/// <summary>
/// Shares the percentage calculation with NominalVoltageParameter and differs from it only in
/// library key, caption and state key.
/// </summary>
[AtLibraryKey("AT_NOMINAL_CURRENT_CALCULATED_PARAMETER")]
[AtCaptionLocalizationKey("AT_CURRENT_THRESHOLD_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_NOMINAL_CURRENT")]
public class NominalCurrentParameter() : ThresholdCalculating();

[AtLibraryKey("AT_NOMINAL_VOLTAGE_CALCULATED_PARAMETER")]
[AtCaptionLocalizationKey("AT_VOLTAGE_THRESHOLD_FOR_DETECTING_ABSENCE_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_NOMINAL_VOLTAGE")]
public class NominalVoltageParameter() : ThresholdCalculating();

[AtLibraryKey("AT_ACTIVE_POWER_LIMIT_SOURCE")]
[AtCaptionLocalizationKey("AT_POWER_LIMIT_SOURCE_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "LIMITER_MONITOR_ACTIV_POWER")]
public class ActivePowerLimitSourceParameter : ComboBoxCommonParameter<LimiterPowerMonitoredValue>
{
	/// <summary>
	/// Offers three monitored power sources; each item uses the enum member name as both key and
	/// value, with a localized label.
	/// </summary>
	public ActivePowerLimitSourceParameter(ICEStringLocalizer localizer) : base([
		new ParameterItem(LimiterPowerMonitoredValue.SumP_P.ToString(), LimiterPowerMonitoredValue.SumP_P.ToString(), localizer["ActivePiPe"]),
		new ParameterItem(LimiterPowerMonitoredValue.SumP.ToString(), LimiterPowerMonitoredValue.SumP.ToString(), localizer["ActivePi"]),
		new ParameterItem(LimiterPowerMonitoredValue.SumP_N.ToString(), LimiterPowerMonitoredValue.SumP_N.ToString(), localizer["ActivePe"])
	]) { }
}

/// <summary>
/// Double editor limited to 0 to 1000, holding the value divided by 1000.
/// </summary>
[AtLibraryKey("AT_ACTIVE_POWER_LIMIT_VALUE_PARAMETER")]
[AtCaptionLocalizationKey("LIMITER_TYPE_PowerActive")]
[AtMeta<string>("HES_STATE_KEY", "THR_LIMITER_ACTIV_POWER_VALUE")]
public class ActivePowerLimitValueParameter() : NumberEditorCommonParameter(typeof(double), 0, 1000)
{
	public override void SetValue(string val, bool setState = true)
	{
		var finalVal = val;
#pragma warning disable
		// Unlike ActivePowerThreshold, text that does not parse is passed on to the base unchanged
		// rather than ignored.
		if (double.TryParse(val, out var v)) //перевод в kWh
			finalVal = (v / 1000).ToString();
#pragma warning restore
		base.SetValue(finalVal, setState);
	}

	public override string? GetValue()
	{
		var val = base.GetValue();
#pragma warning disable
		// Scales the stored value back up, so "1.5" in the editor returns "1500"; non-numeric or
		// missing text returns null.
		if (double.TryParse(val, out var v)) //перевод в Wh
			return (v * 1000).ToString();
#pragma warning restore
		return null;
	}
}

[AtLibraryKey("AT_INTEGRATION_INTERVAL_NETWORK")]
[AtCaptionLocalizationKey("AT_INTEGRATION_INTERVAL_NETWORK_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_PARAMETERS_WRITE_PERIOD")]
public class IntegrationIntervalNetworkParameter : ComboBoxCommonParameter<IntegrationIntervals>
{
	/// <summary>
	/// Nine intervals from Interval_60 to Interval_3600; each item's key is the member name and its
	/// value is the member's integer as text, and the parameter carries the OBIS tag looked up for
	/// its state key.
	/// </summary>
	public IntegrationIntervalNetworkParameter(ICEStringLocalizer localizer) : base([
		new ParameterItem(nameof(IntegrationIntervals.Interval_60), ((int)IntegrationIntervals.Interval_60).ToString(), localizer["INTEGRATION_INTERVAL_Min_1"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_120), ((int)IntegrationIntervals.Interval_120).ToString(), localizer["INTEGRATION_INTERVAL_Min_2"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_180), ((int)IntegrationIntervals.Interval_180).ToString(), localizer["INTEGRATION_INTERVAL_Min_3"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_300), ((int)IntegrationIntervals.Interval_300).ToString(), localizer["INTEGRATION_INTERVAL_Min_5"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_600), ((int)IntegrationIntervals.Interval_600).ToString(), localizer["INTEGRATION_INTERVAL_Min_10"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_900), ((int)IntegrationIntervals.Interval_900).ToString(), localizer["INTEGRATION_INTERVAL_Min_15"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_1200), ((int)IntegrationIntervals.Interval_1200).ToString(), localizer["INTEGRATION_INTERVAL_Min_20"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_1800), ((int)IntegrationIntervals.Interval_1800).ToString(), localizer["INTEGRATION_INTERVAL_Min_30"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_3600), ((int)IntegrationIntervals.Interval_3600).ToString(), localizer["INTEGRATION_INTERVAL_Min_60"])
	], [CommonMethods.GetTagObis("ST_PARAMETERS_WRITE_PERIOD")])
	{ }
	public override void SetValue(string val, bool setState = true)
	{
		// Enum.TryParse accepts either the member name or numeric text, so the editor always
		// stores a member name; a number that matches no member still parses and its ToString is
		// just that number.
		if (Enum.TryParse<IntegrationIntervals>(val, out var value))
			base.SetValue(value.ToString(), setState);
	}

	public override string? GetValue()
	{
		var sValue = base.GetValue();
		// Returns the member's integer rather than its name, or null when the stored text is not a
		// member name or number.
		if (Enum.TryParse<IntegrationIntervals>(sValue, out var value))
			return ((int)value).ToString();
		return null;
	}
}

[AtLibraryKey("AT_MAXIMUM_POWER_INTEGRATION_PERIOD")]
[AtCaptionLocalizationKey("AT_MAXIMUM_POWER_INTEGRATION_PERIOD_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_MAXIMUM_POWER_INTEGRATION_PERIOD")]
public class MaximumPowerIntegrationPeriodParameter : ComboBoxCommonParameter<IntegrationIntervals>
{
	/// <summary>
	/// Same pattern as the network interval list with twelve items: it adds Interval_240,
	/// Interval_360 and Interval_720, whose labels are the literal texts "4", "6" and "12" instead
	/// of localized strings.
	/// </summary>
	public MaximumPowerIntegrationPeriodParameter(ICEStringLocalizer localizer) : base([
		new ParameterItem(nameof(IntegrationIntervals.Interval_60), ((int)IntegrationIntervals.Interval_60).ToString(), localizer["INTEGRATION_INTERVAL_Min_1"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_120), ((int)IntegrationIntervals.Interval_120).ToString(), localizer["INTEGRATION_INTERVAL_Min_2"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_180), ((int)IntegrationIntervals.Interval_180).ToString(), localizer["INTEGRATION_INTERVAL_Min_3"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_240), ((int)IntegrationIntervals.Interval_240).ToString(), "4"),
		new ParameterItem(nameof(IntegrationIntervals.Interval_300), ((int)IntegrationIntervals.Interval_300).ToString(), localizer["INTEGRATION_INTERVAL_Min_5"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_360), ((int)IntegrationIntervals.Interval_360).ToString(), "6"),
		new ParameterItem(nameof(IntegrationIntervals.Interval_600), ((int)IntegrationIntervals.Interval_600).ToString(), localizer["INTEGRATION_INTERVAL_Min_10"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_720), ((int)IntegrationIntervals.Interval_720).ToString(), "12"),
		new ParameterItem(nameof(IntegrationIntervals.Interval_900), ((int)IntegrationIntervals.Interval_900).ToString(), localizer["INTEGRATION_INTERVAL_Min_15"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_1200), ((int)IntegrationIntervals.Interval_1200).ToString(), localizer["INTEGRATION_INTERVAL_Min_20"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_1800), ((int)IntegrationIntervals.Interval_1800).ToString(), localizer["INTEGRATION_INTERVAL_Min_30"]),
		new ParameterItem(nameof(IntegrationIntervals.Interval_3600), ((int)IntegrationIntervals.Interval_3600).ToString(), localizer["INTEGRATION_INTERVAL_Min_60"])
	], [CommonMethods.GetTagObis("ST_MAXIMUM_POWER_INTEGRATION_PERIOD")])
	{ }
	public override void SetValue(string val, bool setState = true)
	{
		// Input that does not parse as an interval leaves the current selection untouched.
		if (Enum.TryParse<IntegrationIntervals>(val, out var interval))
			base.SetValue(interval.ToString(), setState);
	}

	public override string? GetValue()
	{
		var ivalValue = base.GetValue();
		if (Enum.TryParse<IntegrationIntervals>(ivalValue, out var intervalValue))
			return ((int)intervalValue).ToString();
		return null;
	}
}

/// <summary>
/// Byte editor limited to 0 to 30 with no conversion.
/// </summary>
[AtLibraryKey("AT_INSTANTANEOUS_POWER_LIMIT_CONTROL_FILTERING_TIME_PARAMETER")]
[AtCaptionLocalizationKey("AT_POWER_LIMIT_FILTERING_TIME_PARAMETER_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_POWER_LIMIT_FILTERING_TIME")]
public class PowerLimitFilteringTimeParameter() : NumberEditorCommonParameter(typeof(byte), 0, 30);

[AtLibraryKey("ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND")]
[AtCaptionLocalizationKey("ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND")]
[AtMeta<string>("HES_STATE_KEY", "ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND")]
public class CurrentThresholdToExceedWithin30SecParameters : NumberEditorCommonParameter
{
	/// <summary>
	/// Double editor from 0 to 120, stored and returned unchanged.
	/// </summary>
	public CurrentThresholdToExceedWithin30SecParameters() : base(typeof(double), 0, 120)
	{
	}
}

public class CurrentImbalanceParametersGroup : ParametersGroup
{
	/// <summary>
	/// Groups the differential current threshold and filtration time parameters, in that order,
	/// under a localized caption.
	/// </summary>
	public CurrentImbalanceParametersGroup(ICEStringLocalizer localizer, Runtime runtime, DeviceVersion version, DifferentialCurrentThresholdParameter differentialCurrentThresholdParameter, DifferentialCurrentFiltrationTimedParameter differentialCurrentFiltrationTimedParameter)
		: base(localizer, runtime, version, localizer["AT_CURRENT_IMBALANCE_FIXATION"],
			  [differentialCurrentThresholdParameter,
			  differentialCurrentFiltrationTimedParameter])
	{ }
}

/// <summary>
/// Shown only for the device versions listed in these attributes, as a page under the configuration
/// tree node.
/// </summary>
[AtDeviceVersion("CE207 (SPODES v4)")]
[AtDeviceVersion("CE207 (SPODES v2)")]
[AtDeviceVersion("CE208 (SPODES v2)")]
[AtDeviceVersion("CE208 (SPODES v4)")]
[AtDeviceVersion("CE308 (SPODES v2)")]
[AtDeviceVersion("CE308 (SPODES v4)")]
[AtDeviceVersion("CE307 (SPODES v2)")]
[AtDeviceVersion("CE307 (SPODES v4)")]
[AtDeviceVersion("CE210 (SPODES v4)")]
[AtDeviceVersion("CE310 (SPODES v4)")]
[AtDeviceVersion("CE401 (SPODES v4)")]
[AtLibraryKey("AT_NETWORK_AND_CONSUMPTION_MODE_CONTROL")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_NETWORK_AND_CONSUMPTION_MODE_CONTROL_PAGE", TreeNodesType.Page)]
public class NetworkControlPage : Page
{
	private Runtime _runtime;
	private readonly ICEStringLocalizer _localizer;

	/// <summary>
	/// Groups that are not GroupEx are skipped by Load and Save alike.
	/// </summary>
	public override void Load(IKeyValueStore store)
	{
		foreach (var group in Groups.OfType<GroupEx>())
			group.Load(store);
	}

	public override void Save(IKeyValueStore store)
	{
		foreach (var group in Groups.OfType<GroupEx>())
			group.Save(store);
	}
	public NetworkControlPage(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version,
		CurrentImbalanceParametersGroup currentImbalanceParametersGroup,
		ReactivePowerParametersGroup reactivePowerParametersGroup,
		IntegrationIntervalsParametersGroup integrationIntervalsParametersGroup,
		ActivePowerIntervalNetworkGroup activePowerIntervalNetworkGroup,
		FixConsumptionWhileAbsenceVoltageGroup fixConsumptionWhileAbsenceVoltageGroup,
		InstantaneousPowerLimitExceededGroup instantaneousPowerLimitExceededGroup,
		CurrentThresholdToExceedWithin30SecParametersGroup currentThresholdToExceedWithin30SecParametersGroup) : base()
	{
		_localizer = localizer;
		_runtime = runtime;
		Editable = true;

		// Parameter visibility is set before the groups are assembled; Symbol.Contains is
		// case-sensitive, so only symbols holding "SPODES v4" show the network interval.
		var intervalNetworkParameter = integrationIntervalsParametersGroup.Parameters.OfType<IntegrationIntervalNetworkParameter>().FirstOrDefault();
		if (intervalNetworkParameter is not null)
		{
			intervalNetworkParameter.Visible = version.Symbol.Contains("SPODES v4");
		}

		// Replaces Groups with a new list of the three groups every version gets; this order is
		// also the order of Load, Save and Exchange.
		Groups =
		[
			reactivePowerParametersGroup,
			integrationIntervalsParametersGroup,
			activePowerIntervalNetworkGroup
		];
		// The CE401 check splits the versions: others get the absence-voltage and current
		// imbalance groups, while CE401 gets only the instantaneous power limit group, so "CE401
		// (SPODES v4)" ends with four groups plus any CEx10 group.
		if (!version.Symbol.Contains("CE401"))
		{
			Groups.Add(fixConsumptionWhileAbsenceVoltageGroup);
			Groups.Add(currentImbalanceParametersGroup);
		}
		if (version.Symbol.Contains("CE401"))
		{
			Groups.Add(instantaneousPowerLimitExceededGroup);
		}
		// Added when any entry of Constants.MetersCEx10 appears as a substring of the version
		// symbol, after all other groups.
		if (Constants.MetersCEx10.Any(s => version.Symbol.Contains(s)))
		{
			Groups.Add(currentThresholdToExceedWithin30SecParametersGroup);
		}

		var intervalNetworkGroup = Groups.OfType<IntegrationIntervalsParametersGroup>().FirstOrDefault();
		if (intervalNetworkGroup is null)
			return;

		// Hides the interval group when its parameter list is empty; a parameter hidden at the top
		// of the constructor still counts here.
		intervalNetworkGroup.Visible = integrationIntervalsParametersGroup.Parameters.Any();
	}

	public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
	{
		foreach (var group in Groups.OfType<GroupEx>())
		{
			// Groups exchange one after another, each awaited before the next starts; an exception
			// or cancellation stops the groups that follow.
			await group.HandleAction(context, cancellationToken);
		}
	}
}
