/*
 * Reads and writes a meter's push repetition settings through session state keys, choosing the
 * parameter set by whether the device version symbol contains "SPODES v2" or "SPODES v4". The
 * constructor picks which parameters the group exposes and links each of them back to the group.
 * HandleAction then runs three steps in a fixed order: the repetitions number, then the repetition
 * delay, then the random output delay interval. The number and the interval each use their own
 * state key and carry a single ushort. All delay values share the key "ST_PUSH_REPETITION_DELAY",
 * sent as a plain number on v2 and as a JSON InitiativeMessagesRepetitionDelayDTO on v4. Each step
 * catches an exception only to update parameter state and then rethrows it, so a failure in one
 * step skips the steps after it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Security.Parameters.Secret;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Services;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Utilities;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Security.Logic;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.API.Session;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Providers;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using System.Text.Json;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionRepetitions
{
    /// <summary>
    /// Keeps all six parameter instances in fields because the exchange methods address them
    /// directly, while Parameters holds only the subset exposed for the current version.
    /// </summary>
    public class TransmissionRepetitionsParametersGroup : GroupEx
    {
        private readonly Oblatia.Hes.Exchanger.Core.Abstractions.Runtime _runtime;
        /// <summary>
        /// Its Symbol is tested by substring at construction and again on every exchange, so any
        /// symbol containing "SPODES v2" is treated as v2.
        /// </summary>
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;
        private readonly TransmissionRepetitionsNumberParameter _transmissionRepetitionsNumberParameter;
        private readonly RepetitionDelayParameter _repetitionDelayParameter;
        private readonly RepetitionDelayMinParameter _repetitionDelayMinParameter;
        private readonly RepetitionDelayExponentaParameter _repetitionDelayExponentaParameter;
        private readonly RepetitionDelayMaxParameter _repetitionDelayMaxParameter;
        private readonly RandomOutputDelayIntervalParameter _randomOutputDelayIntervalParameter;

        public TransmissionRepetitionsParametersGroup(
            Oblatia.Hes.Exchanger.Core.Abstractions.Runtime runtime,
            ICEStringLocalizer localizer,
            DeviceVersion version,
            TransmissionRepetitionsNumberParameter transmissionRepetitionsNumberParameter,
            RepetitionDelayParameter repetitionDelayParameter,
            RepetitionDelayMinParameter repetitionDelayMinParameter,
            RepetitionDelayExponentaParameter repetitionDelayExponentaParameter,
            RepetitionDelayMaxParameter repetitionDelayMaxParameter,
            RandomOutputDelayIntervalParameter randomOutputDelayIntervalParameter
        )
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;
            Caption = localizer["AT_INITIATIVE_TRANSMISSION_REPETITIONS"];

            Visible = true;
            CheckBoxShow = true;
            Editable = true;

            // A symbol without "SPODES v2" exposes five parameters, with the min, exponenta and
            // max trio in place of the single delay. RepetitionsDelay exchanges that trio only
            // when the symbol also contains "SPODES v4".
            if (!version.Symbol.Contains("SPODES v2"))
            {
                Parameters =
                [
                        transmissionRepetitionsNumberParameter,
                        repetitionDelayMinParameter,
                        repetitionDelayExponentaParameter,
                        repetitionDelayMaxParameter,
                        randomOutputDelayIntervalParameter
                ];
            }
            else
            {
                Parameters =
                [
                        transmissionRepetitionsNumberParameter,
                        repetitionDelayParameter,
                        randomOutputDelayIntervalParameter
                ];
            }

            _transmissionRepetitionsNumberParameter = transmissionRepetitionsNumberParameter;
            _repetitionDelayParameter = repetitionDelayParameter;
            _repetitionDelayMinParameter = repetitionDelayMinParameter;
            _repetitionDelayExponentaParameter = repetitionDelayExponentaParameter;
            _repetitionDelayMaxParameter = repetitionDelayMaxParameter;
            _randomOutputDelayIntervalParameter = randomOutputDelayIntervalParameter;
            // Runs after Parameters is assigned, so only the parameters listed for this version
            // get GroupObj set to this group.
            foreach (var par in Parameters) par.GroupObj = this;
        }

        /// <summary>
        /// Does nothing unless at least one exposed parameter is OnRead. Each step then checks its
        /// own parameters, so with only the interval OnRead, the number step is skipped,
        /// RepetitionsDelay returns at its own guard, and only the interval is exchanged.
        /// </summary>
        public override async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var check = Parameters.Where(w => w.State == ParStates.OnRead);
            if (!check.Any()) return;
            if (_transmissionRepetitionsNumberParameter.State == ParStates.OnRead) await Number(context, _transmissionRepetitionsNumberParameter, cancellationToken);
            // Called without a state check because it selects its parameters by version and checks
            // their states itself.
            await RepetitionsDelay(context, cancellationToken);
            if (_randomOutputDelayIntervalParameter.State == ParStates.OnRead) await Number(context, _randomOutputDelayIntervalParameter, cancellationToken);
        }

        /// <summary>
        /// Exchanges one parameter whose first value is a ushort, through the state key that the
        /// parameter supplies. A null key returns without touching the parameter. Actions other
        /// than Read and Write do nothing.
        /// </summary>
        private async Task Number(PageExchangeContext context, CommonOperationParameter parameter, CancellationToken cancellationToken)
        {
            var meta = parameter.GetStateKey();
            if (meta is null) return;
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        var result = await context.Session.ReadState(meta, cancellationToken);
                        // Only text that parses as a ushort is accepted. For example, "3" stores
                        // 3, while "70000" or "-1" sets Fail and leaves the previous value in
                        // place.
                        if (ushort.TryParse(result, out var value))
                        {
                            parameter.Values[0].Value = value;
                            parameter.ExecState = ParExecStates.Success;
                        }
                        else
                        {
                            parameter.ExecState = ParExecStates.Fail;
                        }
                    }
                    catch
                    {
                        // On an exception the read calls SetState(false) and then lets the
                        // exception reach HandleAction's caller.
                        parameter.SetState(false);
                        throw;
                    }
                    break;
                case Actions.Write:
                    try
                    {
                        var v = parameter.Values[0].Value;
                        // The value is passed through ToString, so both a number and its text form
                        // are accepted. A null or out-of-range value writes nothing and leaves
                        // ExecState as it was.
                        if (v is not null && ushort.TryParse(v.ToString(), out ushort write))
                        {
                            var res = await context.Session.WriteState(meta, write.ToString(), cancellationToken);
                            parameter.ExecState = res ? ParExecStates.Success : ParExecStates.Fail;
                        }
                    }
                    catch
                    {
                        parameter.ExecState = ParExecStates.Fail;
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Treats the delay as one unit. All of the version's delay parameters share a single state
        /// key, so they are always read or written together.
        /// </summary>
        private async Task RepetitionsDelay(PageExchangeContext context, CancellationToken cancellationToken)
        {
            CommonOperationParameter[] parameters;
            if (_version.Symbol.Contains("SPODES v2"))
            {
                // On v2 the whole delay is one ushort held in a single parameter.
                parameters = [_repetitionDelayParameter];
            }
            else if (_version.Symbol.Contains("SPODES v4"))
            {
                // On v4 the delay is three values carried in one DTO. This array is the set whose
                // result state is updated together.
                parameters = [_repetitionDelayMinParameter, _repetitionDelayMaxParameter, _repetitionDelayExponentaParameter];
            }
            else return;

            // One OnRead parameter is enough to exchange the whole set. On a v4 read, all three
            // values are overwritten, not only the one that was OnRead.
            if (!parameters.Any(a => a.State == ParStates.OnRead)) return;
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        var result = await context.Session.ReadState("ST_PUSH_REPETITION_DELAY", cancellationToken);
                        if (_version.Symbol.Contains("SPODES v2"))
                        {
                            // A v2 result that does not parse as a ushort calls SetState(false)
                            // and keeps the old value.
                            if (ushort.TryParse(result, out var value))
                            {
                                _repetitionDelayParameter.Values[0].Value = value;
                                _repetitionDelayParameter.SetState(true);
                            }
                            else
                                _repetitionDelayParameter.SetState(false);
                        }
                        else if (_version.Symbol.Contains("SPODES v4"))
                        {
                            // A null result skips deserialization, and JSON "null" also yields
                            // null. Both count as failure. Malformed JSON throws a JsonException,
                            // which the catch below turns into a failed result before rethrowing.
                            var delay = result is null ? null : JsonSerializer.Deserialize<InitiativeMessagesRepetitionDelayDTO>(result);
                            if (delay != null)
                            {
                                _repetitionDelayMaxParameter.Values[0].Value = delay.Max;
                                _repetitionDelayExponentaParameter.Values[0].Value = delay.Exponenta;
                                _repetitionDelayMinParameter.Values[0].Value = delay.Min;
                                // All three values come from one device value, so a single result
                                // is recorded for the whole set.
                                parameters.SetExecutionResultState(true);
                            }
                            else
                            {
                                parameters.SetExecutionResultState(false);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        parameters.SetExecutionResultState(false);
                        throw;
                    }
                    break;
                case Actions.Write:
                    try
                    {
                        string write = null;
                        if (_version.Symbol.Contains("SPODES v2"))
                        {
                            var v = _repetitionDelayParameter.Values[0].Value;
                            // Converted through ToString and ushort parsing, as in Number, so 5
                            // and "5" both write "5".
                            if (v is not null && ushort.TryParse(v.ToString(), out var delay))
                            {
                                write = delay.ToString();
                            }
                        }
                        else if (_version.Symbol.Contains("SPODES v4"))
                        {
                            var cMin = _repetitionDelayMinParameter.Values[0].Value;
                            var cMax = _repetitionDelayMaxParameter.Values[0].Value;
                            var cExp = _repetitionDelayExponentaParameter.Values[0].Value;
                            // All three values must be non-null and parse as ushort. If any one
                            // fails, write stays null and nothing is sent.
                            if (cMin is not null && ushort.TryParse(cMin.ToString(), out var min) && cMax is not null && ushort.TryParse(cMax.ToString(), out var max) && cExp is not null && ushort.TryParse(cExp.ToString(), out var exp))
                            {
                                // The DTO constructor is called with max first, then min, then the
                                // exponenta value. For example, min 10, max 600 and exponenta 2
                                // become new(600, 10, 2) before serialization.
                                var delay = new InitiativeMessagesRepetitionDelayDTO(max, min, exp);
                                write = JsonSerializer.Serialize(delay);
                            }
                        }
                        else
                        {
                            break;
                        }

                        // Unlike Number, an unusable value here records a failure for the whole
                        // set instead of leaving its state unchanged.
                        if (write is not null)
                        {
                            var res = await context.Session.WriteState("ST_PUSH_REPETITION_DELAY", write, cancellationToken);
                            parameters.SetExecutionResultState(res);
                        }
                        else
                        {
                            parameters.SetExecutionResultState(false);
                        }
                    }
                    catch
                    {
                        parameters.SetExecutionResultState(false);
                        throw;
                    }
                    break;
            }
        }
    }
}
