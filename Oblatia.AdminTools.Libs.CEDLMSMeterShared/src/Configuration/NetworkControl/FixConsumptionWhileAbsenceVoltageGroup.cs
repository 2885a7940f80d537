/*
 * Reads and writes a group of three consumption-during-voltage-absence settings. On read, the
 * threshold-percent setting is read first, and its raw value is then passed to every enabled
 * ThresholdCalculating parameter so each can derive its own value. On write, ThresholdCalculating
 * parameters are skipped and every other enabled read-write value is sent as it stands.
 * Cancellation always propagates without marking anything, while other failures mark the parameter
 * FAIL and rethrow, ending the pass.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.NetworkControl
{
    public class FixConsumptionWhileAbsenceVoltageGroup : ParametersGroup
    {
        public FixConsumptionWhileAbsenceVoltageGroup(ICEStringLocalizer localizer 
            , Runtime runtime
            , DeviceVersion version
            , CurrentThresholdPersentOfNominalParameter currentThresholdPersentOfNominalParameter
            , NominalCurrentParameter nominalCurrentParameter
            , NominalVoltageParameter nominalVoltageParameter
            )
            : base(localizer, runtime, version, localizer["FIX_CONSUMPTION_WHILE_ABSENCE_VOLTAGE"],
                   new Parameter[] { currentThresholdPersentOfNominalParameter, nominalCurrentParameter, nominalVoltageParameter })
        {
        }

        /// <summary>
        /// Replaces the base handler because the base Read and Write are private; action types
        /// other than Read and Write do nothing.
        /// </summary>
        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // A deferred query: it is re-filtered against parameter state every time it is
            // enumerated.
            var check = Parameters.Where(w => w.State == ParameterState.Enabled);

            if (!check.Any())
                return;

            switch (context.DeviceActionType)
            {
                case DeviceActionType.Read:
                    await Read(context, check, cancellationToken);
                    break;
                case DeviceActionType.Write:
                    await Write(context, check, cancellationToken);
                    break;
            }
        }

        private async Task Read(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
        {
            // Get paramerter CurrentThresholdPersentOfNominalParameter
            var first = Parameters.FirstOrDefault(f => f is CurrentThresholdPersentOfNominalParameter);
            // The threshold parameter is looked up among all parameters, not just the enabled
            // ones, because every calculation below needs its value.
            if (first is not CurrentThresholdPersentOfNominalParameter paraThresholdPersent || paraThresholdPersent == null)
                return;

            string thresholdPersent;
            try
            {
                var keyState = paraThresholdPersent.GetStateKey();
                // Without a state key the percent cannot be read, so the parameter is disabled and
                // nothing else in the group is read.
                if (keyState == null)
                {
                    paraThresholdPersent.SetState(false);
                    return;
                }

                thresholdPersent = await context.Session.ReadState(keyState, cancellationToken);
                // The percent is read even when its own parameter is disabled, but it is only
                // stored as the parameter's value when enabled.
                if (paraThresholdPersent.State == ParameterState.Enabled)
                {
                    paraThresholdPersent.SetValue(thresholdPersent);
                }
            }
            catch (OperationCanceledException) { throw; }
            catch
            {
                // A failed percent read reports failure for all enabled parameters and stops,
                // since no dependent value could be calculated.
                check.SetExecutionResultState(false); return;
            }

            IEnumerable<ThresholdCalculating> parameters = check.OfType<ThresholdCalculating>();
            foreach (var para in parameters)
            {
                try
                {
                    var keyState = para.GetStateKey();
                    if (keyState == null)
                        continue;

                    var readValues = await context.Session.ReadState(keyState, cancellationToken);
                    if (readValues != null)
                    {
                        // Each dependent parameter gets its own raw reading plus the percent
                        // string read above; the combination happens inside SetCalculatingValue.
                        para.SetCalculatingValue(readValues, thresholdPersent);
                        continue;
                    }
                    // A null reading counts as failure; after a successful calculation ExecState
                    // is left untouched here.
                    para.ExecState = ParameterExecutionState.FAIL;
                }
                catch (OperationCanceledException) { throw; }
                catch
                {
                    para.ExecState = ParameterExecutionState.FAIL; throw;
                }
            }
        }

        private async Task Write(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
        {
            IEnumerable<CommonReadWriteParameter> parameters = check.OfType<CommonReadWriteParameter>();
            foreach (var para in parameters)
            {
                try
                {
                    // Calculated values are derived from device readings and are not written back
                    // here.
                    if (para is ThresholdCalculating)
                        continue;

                    var keyState = para.GetStateKey();
                    if (keyState == null)
                        continue;

                    var write = para.GetValue();
                    // A null value skips the write and leaves ExecState unchanged.
                    if (write != null)
                    {
                        var res = await context.Session.WriteState(keyState, write, cancellationToken);
                        para.ExecState = res ? ParameterExecutionState.SUCCESS : ParameterExecutionState.FAIL;
                    }
                }
                catch (OperationCanceledException) { throw; }
                catch
                {
                    para.ExecState = ParameterExecutionState.FAIL; throw;
                }
            }
        }
    }
}
