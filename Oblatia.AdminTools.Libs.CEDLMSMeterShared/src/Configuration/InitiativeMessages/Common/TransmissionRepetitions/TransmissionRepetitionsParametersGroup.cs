/*
 * Groups the repetition settings of one push channel and exchanges them with the device in a fixed
 * order: the repetition count, then the minimum, maximum and exponent delays, then the random
 * output delay interval. Number handles the count and the random interval, each as a single
 * unsigned 16-bit value under its own state key. RepetitionsDelay exchanges the three delay values
 * together as one JSON-encoded state, and only for versions whose symbol contains "SPODES v4". Any
 * exception other than cancellation marks the affected parameters and is rethrown, which stops the
 * remaining steps.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionRepetitions;

public class TransmissionRepetitionsParametersGroup : GroupEx
{
    /// <summary>
    /// Symbol of the combined delay state. It is built directly from the push number rather than
    /// through GetKey, so push number "2" gives "ST_2_REPETITION_DELAY".
    /// </summary>
    private readonly string _repetitionDelaySymbol;

    private readonly Runtime _runtime;

    private readonly DeviceVersion _version;

    private readonly ICEStringLocalizer _localizer;
    private readonly string _pushNumber;

    /// <summary>
    /// Typed references to the same objects held in Parameters, so Handle can run them in its own
    /// order instead of list order.
    /// </summary>
    readonly TransmissionRepetitionsNumberParameter _transmissionRepetitionsNumberParameter;

    readonly RepetitionDelayMinParameter _repetitionDelayMinParameter;

    readonly RepetitionDelayExponentaParameter _repetitionDelayExponentaParameter;

    readonly RepetitionDelayMaxParameter _repetitionDelayMaxParameter;

    readonly RandomOutputDelayIntervalParameter _randomOutputDelayIntervalParameter;

    public TransmissionRepetitionsParametersGroup(
        Runtime runtime,
        ICEStringLocalizer localizer,
        DeviceVersion version,
        string pushNumber,
        TransmissionRepetitionsNumberParameter transmissionRepetitionsNumberParameter,
        RepetitionDelayMinParameter repetitionDelayMinParameter,
        RepetitionDelayExponentaParameter repetitionDelayExponentaParameter,
        RepetitionDelayMaxParameter repetitionDelayMaxParameter,
        RandomOutputDelayIntervalParameter randomOutputDelayIntervalParameter)
    {
        _repetitionDelaySymbol = $"ST_{pushNumber}_REPETITION_DELAY";
        _pushNumber = pushNumber;

        _runtime = runtime;
        _version = version;
        _localizer = localizer;

        Caption = localizer["AT_INITIATIVE_TRANSMISSION_REPETITIONS"];
        Visible = true;
        CheckBoxShow = true;
        Editable = true;

        Parameters =
        [
            transmissionRepetitionsNumberParameter,
            repetitionDelayMinParameter,
            repetitionDelayExponentaParameter,
            repetitionDelayMaxParameter,
            randomOutputDelayIntervalParameter
        ];

        _transmissionRepetitionsNumberParameter = transmissionRepetitionsNumberParameter;

        _repetitionDelayMinParameter = repetitionDelayMinParameter;

        _repetitionDelayExponentaParameter = repetitionDelayExponentaParameter;

        _repetitionDelayMaxParameter = repetitionDelayMaxParameter;

        _randomOutputDelayIntervalParameter = randomOutputDelayIntervalParameter;

        foreach (var parameter in Parameters)
        {
            parameter.GroupObj = this;
        }
    }

    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // When no parameter is applied nothing is exchanged; otherwise each step still checks its
        // own parameters.
        if (!Parameters.Where(w => w.State == ParameterState.Applied).Any())
        {
            return;
        }

        if (_transmissionRepetitionsNumberParameter.State == ParameterState.Applied)
        {
            await Number(context, _transmissionRepetitionsNumberParameter, cancellationToken);
        }

        // The delay step checks on its own whether any delay parameter is applied and whether the
        // version supports it.
        await RepetitionsDelay(context, cancellationToken);

        if (_randomOutputDelayIntervalParameter.State == ParameterState.Applied)
        {
            await Number(context, _randomOutputDelayIntervalParameter, cancellationToken);
        }
    }

    /// <summary>
    /// Exchanges one parameter holding a single unsigned 16-bit value under its own push-specific
    /// key. A parameter with no state key is skipped silently.
    /// </summary>
    private async Task Number(PageExchangeContext context, CommonOperationParameter parameter, CancellationToken cancellationToken)
    {
        var key = parameter.GetStateKey();
        if (key is null)
        {
            return;
        }

        key = GetKey(key);

        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                try
                {
                    var raw = await ((IDeviceDataReader)context.Session).ReadState(key, cancellationToken);
                    // A reply that isn't a number from 0 to 65535 sets an error state without
                    // throwing; a reply of "7" stores 7 as a ushort.
                    if (ushort.TryParse(raw, out ushort ind))
                    {
                        parameter.Values[0].Value = ind;
                        parameter.ExecState = ParameterExecutionState.Success;
                    }
                    else
                    {
                        parameter.ExecState = ParameterExecutionState.Error;
                    }
                }
                catch (OperationCanceledException) { throw; }
                catch (Exception)
                {
                    // A read exception marks the parameter failed through SetState, whereas a
                    // write exception below only sets ExecState to Error.
                    parameter.SetState(false);
                    throw;
                }
                break;

            case DeviceActionType.Write:
                try
                {
                    var raw = parameter.Values[0].Value;
                    // A null or non-numeric value is not written and leaves the execution state as
                    // it was.
                    if (raw is not null && ushort.TryParse(raw.ToString(), out ushort ind))
                    {
                        // The value is sent as its decimal text, and the boolean the session
                        // returns decides success or error.
                        if (!await ((IDeviceDataWriter)context.Session).WriteState(key, ind.ToString(), cancellationToken))
                        {
                            parameter.ExecState = ParameterExecutionState.Error;
                        }
                        else
                        {
                            parameter.ExecState = ParameterExecutionState.Success;
                        }
                    }
                }
                catch (OperationCanceledException) { throw; }
                catch (Exception)
                {
                    parameter.ExecState = ParameterExecutionState.Error;
                    throw;
                }
                break;
        }
    }

    private async Task RepetitionsDelay(PageExchangeContext context, CancellationToken cancellationToken)
    {
        Parameter[] parameters;

        // Only SPODES v4 versions carry the combined delay; for every other version the three
        // delay parameters are never exchanged.
        if (_version.Symbol.Contains("SPODES v4"))
        {
            parameters = [_repetitionDelayMinParameter, _repetitionDelayMaxParameter, _repetitionDelayExponentaParameter];
        }
        else
        {
            return;
        }

        // If any one of the three is applied, all three are read or written together and share one
        // result state.
        if (!parameters.Any(a => a.State == ParameterState.Applied))
        {
            return;
        }

        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                try
                {
                    string? result = await ((IDeviceDataReader)context.Session).ReadState(_repetitionDelaySymbol, cancellationToken);

                    if (_version.Symbol.Contains("SPODES v4"))
                    {
                        // A null reply or a JSON null marks all three failed; malformed JSON
                        // throws and is handled by the catch below.
                        var res = result is null ? null : JsonSerializer.Deserialize<InitiativeMessagesRepetitionDelayDTO>(result);
                        if (res is null)
                        {
                            parameters.SetExecutionResultState(false);
                            break;
                        }

                        // The deserialized Max, Exponenta and Min values fill the matching
                        // parameters directly.
                        _repetitionDelayMaxParameter.Values[0].Value = res.Max;
                        _repetitionDelayExponentaParameter.Values[0].Value = res.Exponenta;
                        _repetitionDelayMinParameter.Values[0].Value = res.Min;

                        parameters.SetExecutionResultState(true);
                    }
                }
                catch (OperationCanceledException) { throw; }
                catch (Exception)
                {
                    parameters.SetExecutionResultState(false);
                    throw;
                }
                break;

            case DeviceActionType.Write:
                try
                {
                    string? value = null;

                    if (_version.Symbol.Contains("SPODES v4"))
                    {
                        var minV = _repetitionDelayMinParameter.Values[0].Value;
                        var maxV = _repetitionDelayMaxParameter.Values[0].Value;
                        var exponentV = _repetitionDelayExponentaParameter.Values[0].Value;

                        // All three values must parse as ushort. If any is missing or invalid,
                        // nothing is sent and all three are marked failed.
                        if (minV is not null && ushort.TryParse(minV.ToString(), out ushort minRepetitionDelaySeconds)
                            && maxV is not null && ushort.TryParse(maxV.ToString(), out ushort maxRepetitionDelaySeconds)
                            && exponentV is not null && ushort.TryParse(exponentV.ToString(), out ushort exponenta))
                        {
                            // The DTO takes its arguments in the order maximum, minimum, exponent,
                            // which differs from the order the values are read above.
                            value = JsonSerializer.Serialize(new InitiativeMessagesRepetitionDelayDTO(
                            maxRepetitionDelaySeconds,
                            minRepetitionDelaySeconds,
                            exponenta));
                        }
                    }
                    else
                    {
                        break;
                    }

                    if (value is not null)
                    {
                        var r = await ((IDeviceDataWriter)context.Session).WriteState(_repetitionDelaySymbol, value, cancellationToken);
                        // The single write result is applied to all three parameters.
                        parameters.SetExecutionResultState(r);
                    }
                    else
                    {
                        parameters.SetExecutionResultState(false);
                    }
                }
                catch (OperationCanceledException) { throw; }
                catch (Exception)
                {
                    // Any other exception marks all three failed before it is rethrown to Handle.
                    parameters.SetExecutionResultState(false);
                    throw;
                }
                break;
        }
    }

    /// <summary>
    /// Resolves a parameter's state key against the "PUSH" prefix and this group's push number. The
    /// combined delay symbol does not go through it.
    /// </summary>
    private string GetKey(string meta) => CommonMethods.GetHesSymbolByPrefix(meta, "PUSH", _pushNumber);
}
