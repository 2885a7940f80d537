/*
 * Manages up to four two-element metering settings that are read and written together as one JSON
 * document under a single state key. The constructor chooses which parameters to show by substring
 * checks on the version symbol, but it keeps all four in fields. On READ, dictionary entries from
 * the deserialized DTO are routed into each parameter's SetValue. On WRITE, the settings that
 * parse as their enums are collected, serialized and written in one call. Success or failure is
 * then applied to every parameter in the group at once, and failures are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.RelativeSupplement;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.ActivePowerBalanceControl;

/// <summary>
/// Parameters group class.
/// </summary>
public class ActivePowerBalanceControlGroup : GroupEx
{
	private readonly Runtime _runtime;

	private readonly ICEStringLocalizer _localizer;

	/// <summary>
	/// All four fields are assigned even when their parameter is not added to Parameters, so Handle
	/// can address them directly.
	/// </summary>
	private ActiveEnergyMeteringWithLoadDisconnectedParameter _activeEnergyMeteringWithLoadDisconnectedParameter;

	private ActivePowerBalanceMonitoringParameter _activePowerBalanceMonitoringParameter;

	private ActivePowerBalanceMonitoringRangeParameter _activePowerBalanceMonitoringRangeParameter;

	private ImbalanceMeteringParameter _imbalanceMeteringParameter;

	/// <summary>
	/// Initializes a new instance of the class.
	/// </summary>
	/// <param name="runtime">Runtime object.</param>
	/// <param name="localizer">Localization string provider.</param>
	/// <param name="version">Device version.</param>
	/// <param name="activeEnergyMeteringWithLoadDisconnectedParameter">ActiveEnergyMeteringWithLoadDisconnectedParameter.</param>
	/// <param name="activePowerBalanceMonitoringParameter">ActivePowerBalanceMonitoringParameter.</param>
	/// <param name="activePowerBalanceMonitoringRangeParameter">ActivePowerBalanceMonitoringRangeParameter.</param>
	/// <param name="imbalanceMeteringParameter">ImbalanceMeteringParameter.</param>
	public ActivePowerBalanceControlGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, ActiveEnergyMeteringWithLoadDisconnectedParameter activeEnergyMeteringWithLoadDisconnectedParameter, ActivePowerBalanceMonitoringParameter activePowerBalanceMonitoringParameter, ActivePowerBalanceMonitoringRangeParameter activePowerBalanceMonitoringRangeParameter, ImbalanceMeteringParameter imbalanceMeteringParameter)
	{
		_runtime = runtime;
		_localizer = localizer;
		base.Caption = localizer["AT_ACTIVE_POWER_BALANCE_MONITORING_CAPTION"];
		base.ShowTable = true;
		base.Visible = true;
		base.Editable = false;
		if (version.Symbol.Contains("SPODES v4"))
		{
			base.Parameters.Add(activeEnergyMeteringWithLoadDisconnectedParameter);
		}
		// The three balance parameters are added for "SPODES v4" with CE207, CE208 or CE210, or
		// for "SPODES v2" with CE207. For example, a "SPODES v2" CE208 symbol gets none of them.
		if (version.Symbol.Contains("SPODES v4") && (version.Symbol.Contains("CE207") || version.Symbol.Contains("CE208") || version.Symbol.Contains("CE210")) || version.Symbol.Contains("SPODES v2") && version.Symbol.Contains("CE207"))
		{
			base.Parameters.Add(activePowerBalanceMonitoringParameter);
			base.Parameters.Add(activePowerBalanceMonitoringRangeParameter);
			base.Parameters.Add(imbalanceMeteringParameter);
		}
		_activeEnergyMeteringWithLoadDisconnectedParameter = activeEnergyMeteringWithLoadDisconnectedParameter;
		_activePowerBalanceMonitoringParameter = activePowerBalanceMonitoringParameter;
		_activePowerBalanceMonitoringRangeParameter = activePowerBalanceMonitoringRangeParameter;
		_imbalanceMeteringParameter = imbalanceMeteringParameter;
		foreach (Parameter parameter in base.Parameters)
		{
			// Every included parameter shares the same relation key and this group as its owner.
			parameter.RelationKey = "TWO_ELEMENT_ACCOUNTING_SETTINGS";
			parameter.GroupObj = this;
		}
	}

	/// <summary>
	/// Handles the context of the operation.
	/// </summary>
	/// <param name="context">Content of the request</param>
	/// <param name="cancellationToken">Interrupt token.</param>
	public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
	{
		// One parameter in READ_WRITE_AND_READ is enough to exchange the whole document; with
		// none, nothing is sent.
		if (!base.Parameters.Any((Parameter w) => w.State == ParameterState.READ_WRITE_AND_READ))
		{
			return;
		}
		// A single state key carries all four settings.
		string stateKey = "ST_TWO_ELEMENT_ACCOUNTING_SETTINGS";
		switch (context.DeviceActionType)
		{
		case DeviceActionType.READ:
			try
			{
				TwoElementMeteringSettingsDTO Setts = null;
				string json = await context.Session.ReadState(stateKey, cancellationToken);
				if (json != null)
				{
					Setts = JsonSerializer.Deserialize<TwoElementMeteringSettingsDTO>(json);
				}
				// A null JSON string or null deserialization result marks every group parameter
				// failed without throwing.
				if (Setts == null)
				{
					ParametersEx.SetExecutionResultState(base.Parameters, isSuccess: false);
				}
				else
				{
					// A missing dictionary key passes null to SetValue. Parameters not shown in
					// the group still receive values here.
					_activeEnergyMeteringWithLoadDisconnectedParameter.SetValue(Setts.Settings.ContainsKey(TwoElementMeteringSettings.ActiveEnergyMeteringWithloadDisconnected) ? Setts.Settings[TwoElementMeteringSettings.ActiveEnergyMeteringWithloadDisconnected] : null);
					_activePowerBalanceMonitoringParameter.SetValue(Setts.Settings.ContainsKey(TwoElementMeteringSettings.PowerBalanceMonitoring) ? Setts.Settings[TwoElementMeteringSettings.PowerBalanceMonitoring] : null);
					_activePowerBalanceMonitoringRangeParameter.SetValue(Setts.Settings.ContainsKey(TwoElementMeteringSettings.PowerBalanceMonitoringRange) ? Setts.Settings[TwoElementMeteringSettings.PowerBalanceMonitoringRange] : null);
					_imbalanceMeteringParameter.SetValue(Setts.Settings.ContainsKey(TwoElementMeteringSettings.PowerImbalanceMetering) ? Setts.Settings[TwoElementMeteringSettings.PowerImbalanceMetering] : null);
				}
			}
			catch (OperationCanceledException)
			{
				// Cancellation propagates without marking parameters failed.
				throw;
			}
			catch (Exception e)
			{
				// Other errors are reported to the runtime, logged with a localized prefix, marked
				// as failures on all parameters, and rethrown to the caller.
				_runtime.HandleException(e);
				_runtime.LogError(_localizer["Log_FailedReadFromDevice"] + ": " + e.Message);
				ParametersEx.SetExecutionResultState(base.Parameters, isSuccess: false);
				throw;
			}
			break;
		case DeviceActionType.WRITE:
			try
			{
				// Only parameters in READ_WRITE_AND_READ whose GetValue parses as their enum are
				// included; the rest are omitted rather than sent as null.
				Dictionary<TwoElementMeteringSettings, string> Settings = new Dictionary<TwoElementMeteringSettings, string>();
				ActiveEnergyMeteringWithloadDisconnected loadDisconnectedMetering;
				if (_activeEnergyMeteringWithLoadDisconnectedParameter.State == ParameterState.READ_WRITE_AND_READ && Enum.TryParse<ActiveEnergyMeteringWithloadDisconnected>(_activeEnergyMeteringWithLoadDisconnectedParameter.GetValue(), out loadDisconnectedMetering))
				{
					// Parsing and then calling ToString normalizes the value to the enum member
					// name, e.g. a numeric "1" is sent as its defined member name.
					Settings.Add(TwoElementMeteringSettings.ActiveEnergyMeteringWithloadDisconnected, loadDisconnectedMetering.ToString());
				}
				PowerBalanceMonitoring balanceMonitoring;
				if (_activePowerBalanceMonitoringParameter.State == ParameterState.READ_WRITE_AND_READ && Enum.TryParse<PowerBalanceMonitoring>(_activePowerBalanceMonitoringParameter.GetValue(), out balanceMonitoring))
				{
					Settings.Add(TwoElementMeteringSettings.PowerBalanceMonitoring, balanceMonitoring.ToString());
				}
				PowerBalanceMonitoringRange monitoringRange;
				if (_activePowerBalanceMonitoringRangeParameter.State == ParameterState.READ_WRITE_AND_READ && Enum.TryParse<PowerBalanceMonitoringRange>(_activePowerBalanceMonitoringRangeParameter.GetValue(), out monitoringRange))
				{
					Settings.Add(TwoElementMeteringSettings.PowerBalanceMonitoringRange, monitoringRange.ToString());
				}
				PowerImbalanceMetering imbalanceMetering;
				if (_imbalanceMeteringParameter.State == ParameterState.READ_WRITE_AND_READ && Enum.TryParse<PowerImbalanceMetering>(_imbalanceMeteringParameter.GetValue(), out imbalanceMetering))
				{
					Settings.Add(TwoElementMeteringSettings.PowerImbalanceMetering, imbalanceMetering.ToString());
				}
				TwoElementMeteringSettingsDTO dto = new TwoElementMeteringSettingsDTO(Settings);
				// The DTO wraps the collected dictionary, so an empty dictionary is still written
				// when no value parsed.
				bool result = await context.Session.WriteState(stateKey, JsonSerializer.Serialize(dto), cancellationToken);
				// The single boolean result from the write is applied to every parameter in the
				// group.
				ParametersEx.SetExecutionResultState(base.Parameters, result);
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception e)
			{
				// The parameters are marked failed before the exception is handled, logged and
				// rethrown.
				ParametersEx.SetExecutionResultState(base.Parameters, isSuccess: false);
				_runtime.HandleException(e);
				_runtime.LogError("Log_FailedWriteToDevice: " + e.Message);
				throw;
			}
			break;
		}
	}
}
