/*
 * Builds the accounting parameters table group and exchanges each of its read-write parameters
 * with the device one at a time. The direction number parameter is always included. The connection
 * scheme and power line resistance parameters are added only for matching version symbols, and
 * every included parameter gets this group as its GroupObj. Handle reads a state string into
 * SetValue, or writes the string from GetValue and reports the outcome through SetState. The first
 * non-cancellation exception stops the loop and returns only that parameter; otherwise it returns
 * an empty array.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.AccountingParameters.Parameters;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.RelativeSupplement;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.AccountingParameters;

/// <summary>
/// Parameters group class.
/// </summary>
public class AccountingParametersGroup : GroupEx
{
	private readonly Runtime _runtime;

	private readonly ICEStringLocalizer _localizer;

	/// <summary>
	/// Initializes a new instance of the class.
	/// </summary>
	/// <param name="runtime">Runtime object.</param>
	/// <param name="localizer">Localization string provider.</param>
	/// <param name="version">Device version.</param>
	/// <param name="connectionSchemeParameter">ConnectionSchemeParameter.</param>
	/// <param name="directionNumberParameter">DirectionNumberParameter.</param>
	/// <param name="powerLineResistanceParameter">PowerLineResistanceParameter.</param>
	public AccountingParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, ConnectionSchemeParameter connectionSchemeParameter, DirectionNumberParameter directionNumberParameter, PowerLineResistanceParameter powerLineResistanceParameter)
	{
		_runtime = runtime;
		_localizer = localizer;
		base.Caption = localizer["AT_ACCOUNTING_PARAMETERS_CAPTION"];
		base.ShowTable = true;
		base.Visible = true;
		base.Editable = false;
		// Replaces the Parameters collection, so the direction number comes first and the Adds
		// below append after it.
		base.Parameters = new ObservableCollection<Parameter> { directionNumberParameter };
		// Substring match: the version qualifies when its Symbol contains any entry of
		// MetersPhase3General.
		if (CEDlmsMeterCommon.CommonUtils.Constants.MetersPhase3General.Any((string a) => version.Symbol.Contains(a)))
		{
			base.Parameters.Add(connectionSchemeParameter);
			base.Parameters.Add(powerLineResistanceParameter);
		}
		foreach (Parameter parameter in base.Parameters)
		{
			// The back-reference is set only for parameters actually placed in the group.
			parameter.GroupObj = this;
		}
	}

	/// <summary>
	/// Handles the context of the operation.
	/// </summary>
	/// <param name="context">Content of the request</param>
	/// <param name="cancellationToken">Interrupt token.</param>
	public override async Task<Parameter[]> Handle(PageExchangeContext context, CancellationToken cancellationToken)
	{
		// OfType skips members that are not CommonReadWriteParameter, and the order follows
		// Parameters.
		foreach (CommonReadWriteParameter readParameter in base.Parameters.OfType<CommonReadWriteParameter>())
		{
			if (readParameter == null)
			{
				continue;
			}
			try
			{
				string stateKey = readParameter.GetStateKey();
				// Parameters without a state key have nothing to exchange and are skipped.
				if (stateKey == null)
				{
					continue;
				}
				// Only parameters currently marked READ_WRITE_AND_READ take part in this pass.
				if (readParameter.State != ParameterState.READ_WRITE_AND_READ)
				{
					continue;
				}
				switch (context.DeviceActionType)
				{
				case DeviceActionType.READ:
				{
					// The raw device string is passed to SetValue, which parses it and sets
					// ExecState.
					string val = await context.Session.ReadState(stateKey, cancellationToken);
					readParameter.SetValue(val);
					break;
				}
				case DeviceActionType.WRITE:
				{
					string value = readParameter.GetValue();
					// GetValue returns null when the current UI value cannot be converted, so the
					// parameter is marked failed and nothing is written.
					if (value == null)
					{
						readParameter.SetState(state: false);
						break;
					}
					bool result = await context.Session.WriteState(stateKey, value, cancellationToken);
					readParameter.SetState(result);
					break;
				}
				}
			}
			catch (OperationCanceledException)
			{
				// Cancellation is rethrown so it is never reported as a failed parameter.
				throw;
			}
			catch (Exception)
			{
				// Parameters after the failing one are not processed in this call.
				return new Parameter[1] { readParameter };
			}
		}
		// An empty array means no parameter threw.
		return Array.Empty<Parameter>();
	}
}
