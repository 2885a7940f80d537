/*
 * Groups two-column parameters into one table and fills them by reading HES state during a page
 * exchange. The constructor takes ownership of the given parameters by pointing each one's
 * GroupObj at the group and adding it to Parameters. It also uses the given column captions as
 * table headers. Handle reads both symbols of every parameter still waiting in NeedExec and parses
 * each result as a float. It then records Success or Error on the parameter and logs each failure
 * once. PowerOnIntegrationIntervalParametersGroup supplies fixed power parameters with min and max
 * captions.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.NetworkQualityParameters
{
    public class TwoColumnCommonParametersGroup : GroupEx
    {

        private readonly Runtime _runtime;
        private readonly ICEStringLocalizer _localizer;
        private readonly DeviceVersion _version;
        /// <summary>
        /// The version argument is stored but not used by Handle. The order of the parameters array
        /// sets the order of the table rows.
        /// </summary>
        public TwoColumnCommonParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, TwoColumnCommonParameter[] parameters, string[] columns, string caption)
        {

            // The column captions become the table headers for Values[0] and Values[1], so exactly
            // two are expected.
            ParValueCaptions = [.. columns];

            foreach (TwoColumnCommonParameter par in parameters)
            {
                par.GroupObj = this;
                Parameters.Add(par);
            }

            Visible = true;

            ShowTable = true;
            Editable = true;

            Caption = caption;

            _runtime = runtime;
            _localizer = localizer;
            _version = version;

        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The query is lazy, so it is evaluated again by Any and then by the loop below.
            IEnumerable<Parameter> pars = Parameters.Where(w =>
            w.State == ParameterState.NeedExec
            );

            if (!pars.Any()) return;

            // Reads happen only for a plain exchange. For any other action type, parameters stay
            // in NeedExec and no ExecState is set.
            if (context.DeviceActionType != DeviceActionType.None) return;

            foreach (TwoColumnCommonParameter par in pars.OfType<TwoColumnCommonParameter>())
            {

                try
                {

                    if (par == null) continue;

                    // State is checked again here because the lazy query re-runs.
                    if (par.State != ParameterState.NeedExec) continue;

                    string errorMessage = string.Empty;

                    // Each read is awaited in turn, so one parameter costs two sequential session
                    // calls.
                    string val = await context.Session.ReadState(par.FirstParameterHesSymbol, cancellationToken);

                    // float.TryParse uses the current culture, so the decimal separator must match
                    // it. On failure the cell keeps its earlier value rather than being cleared.
                    if (!string.IsNullOrWhiteSpace(val) && float.TryParse(val, out float fval))
                    {
                        par.Values[0].Value = fval;
                    }
                    else
                    {
                        errorMessage = string.Format(_localizer["Log_ReadError"], par.Caption ?? "", "null");
                    }

                    val = await context.Session.ReadState(par.SecondParameterHesSymbol, cancellationToken);

                    if (!string.IsNullOrWhiteSpace(val) && float.TryParse(val, out fval))
                    {
                        par.Values[1].Value = fval;
                    }
                    else
                    {
                        // If both reads fail, this overwrites the first message with an identical
                        // one. The result is one log entry, not two.
                        errorMessage = string.Format(_localizer["Log_ReadError"], par.Caption ?? "", "null");
                    }

                    if (string.IsNullOrWhiteSpace(errorMessage))
                    {
                        // Success requires both columns to parse. A single bad read marks the
                        // whole parameter as Error.
                        par.ExecState = ParameterExecutionState.Success;
                        continue;
                    }
                    else
                    {
                        par.ExecState = ParameterExecutionState.Error;
                        _runtime.LogError(errorMessage);
                    }


                }
                catch (OperationCanceledException)
                {
                    // Cancellation is rethrown so the loop stops rather than logging it as a read
                    // error and moving on.
                    throw;
                }
                catch (Exception ex)
                {
                    // Any other exception, such as a failing session read, marks only this
                    // parameter as Error. The loop then continues with the rest.
                    par.ExecState = ParameterExecutionState.Error;
                    _runtime.LogError(string.Format(_localizer["Log_ReadError"], par == null ? _localizer["VoltageDeviation"] : par.Caption, ex.Message));
                    continue;
                }

            }
        }

    }

    public class PowerOnIntegrationIntervalParametersGroup : TwoColumnCommonParametersGroup
    {
        /// <summary>
        /// Groups active, reactive and full power rows under min and max columns. The caption order
        /// matches the min-then-max symbol order of those parameters.
        /// </summary>
        public PowerOnIntegrationIntervalParametersGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, PowerActiveOnIntegrationIntervalParameter powerActiveOnIntegrationIntervalParameter, PowerReactiveOnIntegrationIntervalParameter powerReactiveOnIntegrationIntervalParameter, PowerFullOnIntegrationIntervalParameter powerFullOnIntegrationIntervalParameter) : base(runtime, localizer, version, [powerActiveOnIntegrationIntervalParameter, powerReactiveOnIntegrationIntervalParameter, powerFullOnIntegrationIntervalParameter],
    [localizer["POWER_ON_INTEGRATION_INTERVAL_MinValue"], localizer["POWER_ON_INTEGRATION_INTERVAL_MaxValue"]],
            localizer["PowerOnIntegrationInterval"])
        {

        }
    }
}
