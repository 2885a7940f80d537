/*
 * Collects the six algorithm parameters into one read-only table group and fills them from the
 * device when a profile is requested. Handle ignores every action except RequestProfile and then
 * calls Read. Read walks the group's Parameters in order and keeps only CommonReadParameter
 * entries that have a state key and are in the Exec state. For each one it awaits
 * Session.ReadState and passes the result to SetValue. A failure other than cancellation marks
 * that parameter's ExecState as Error and rethrows, which ends the pass.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.Algorithms
{
    public class AlgorithmsParametersGroup : GroupEx
    {
        private readonly Oblatia.Hes.Exchanger.Core.Abstractions.Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;
        /// <summary>
        /// These are typed references to the same instances the constructor places in Parameters,
        /// so a change to one object is seen through both paths.
        /// </summary>
        private AlgorithmActivePowerParameter _algorithmActivePowerParameter;
        private AlgorithmActiveEnergyParameter _algorithmActiveEnergyParameter;
        private AlgorithmReactivePowerParameter _algorithmReactivePowerParameter;
        private AlgorithmReactiveEnergyParameter _algorithmReactiveEnergyParameter;
        private AlgorithmApparentPowerParameter _algorithmApparentPowerParameter;
        private AlgorithmApparentEnergyParameter _algorithmApparentEnergyParamete;

        public AlgorithmsParametersGroup(Oblatia.Hes.Exchanger.Core.Abstractions.Runtime runtime,
                                         ICEStringLocalizer localizer,
                                         DeviceVersion version,
                                         AlgorithmActivePowerParameter algorithmActivePowerParameter,
                                         AlgorithmActiveEnergyParameter algorithmActiveEnergyParameter,
                                         AlgorithmReactivePowerParameter algorithmReactivePowerParameter,
                                         AlgorithmReactiveEnergyParameter algorithmReactiveEnergyParameter,
                                         AlgorithmApparentPowerParameter algorithmApparentPowerParameter,
                                         AlgorithmApparentEnergyParameter algorithmApparentEnergyParameter)
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            Caption = localizer["AT_ALGORITHM_MEASURENTS"];
            ShowTable = true;
            Visible = true;
            // The group is not editable because it has no write path: Handle only reacts to
            // RequestProfile.
            Editable = false;
            Parameters = [
                algorithmActivePowerParameter,
                algorithmActiveEnergyParameter,
                algorithmReactivePowerParameter,
                algorithmReactiveEnergyParameter,
                algorithmApparentPowerParameter,
                algorithmApparentEnergyParameter
                ];

            _algorithmActivePowerParameter = algorithmActivePowerParameter;
            _algorithmActiveEnergyParameter = algorithmActiveEnergyParameter;
            _algorithmReactivePowerParameter = algorithmReactivePowerParameter;
            _algorithmReactiveEnergyParameter = algorithmReactiveEnergyParameter;
            _algorithmApparentPowerParameter = algorithmApparentPowerParameter;
            _algorithmApparentEnergyParamete = algorithmApparentEnergyParameter;
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // SetProfile and every other action return here, so this group never writes these
            // settings back to the device.
            if (context.DeviceActionType != DeviceActionType.RequestProfile)
                return;

            await Read(context, cancellationToken);
        }

        /// <summary>
        /// Этот блок отвечает за чтение
        /// </summary>
        public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // OfType keeps only entries of type CommonReadParameter; any parameter in the list
            // that is not one is never read.
            foreach (var para in Parameters.OfType<CommonReadParameter>())
            {
                if (para == null)
                    continue;

                try
                {
                    var stateKey = para.GetStateKey();
                    if (stateKey == null)
                        continue;

                    // Parameters that are not switched to Exec keep whatever value they already
                    // show.
                    if (para.State != ParameterState.Exec)
                        continue;

                    // Each read is awaited before the next starts, so parameters are requested in
                    // list order with one session call each.
                    var val = await context.Session.ReadState(stateKey, cancellationToken);
                    para.SetValue(val);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception)
                {
                    // Rethrowing leaves the loop, so parameters after the failing one are not read
                    // in this pass and keep their earlier values.
                    para.ExecState = ParameterExecutionState.Error;
                    throw;
                }
            }
        }
    }
}
