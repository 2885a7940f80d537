/*
 * Manages the voltage power-quality group of four parameters. Reading is delegated to the
 * PowerQualityParametersCommonGroup base. Writing is done here so that each interruption, dip or
 * overvoltage value can be checked against the device's current values for lower-ranked levels
 * before it is sent. A rejected value disables its parameter, logs a localized error and ends the
 * whole write pass.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl
{
    public class VoltageQualityParameterGroup : PowerQualityParametersCommonGroup
    {
        private Runtime _runtime;
        private ICEStringLocalizer _localizer;
        public VoltageQualityParameterGroup(ICEStringLocalizer localizer
            , Runtime runtime
            , DeviceVersion version
            , VoltageValueParameter POWER_QUALITY_AGREED_VOLTAGE_POWER_SUPPLY
            , VoltageInterruptionParameter POWER_QUALITY_VOLTAGE_INTERRUPTION
            , VoltageDipParameter POWER_QUALITY_VOLTAGE_DIP
            , VoltageOvervoltageParameter POWER_QUALITY_VOLTAGE_OVERVOLTAGE)
            : base(localizer, runtime, version, "AT_POWER_QUALITY_CONTROL", ["AT_POWER_QUALITY_CONTROL_Control", "AT_POWER_QUALITY_CONTROL_Value"],
                  [POWER_QUALITY_AGREED_VOLTAGE_POWER_SUPPLY, POWER_QUALITY_VOLTAGE_INTERRUPTION, POWER_QUALITY_VOLTAGE_DIP, POWER_QUALITY_VOLTAGE_OVERVOLTAGE])
        {
            _runtime = runtime;
            _localizer = localizer;
        }

        /// <summary>
        /// Only enabled ValueControlCommonParameter items count; if there are none, neither reading
        /// nor writing happens, and other action types are ignored.
        /// </summary>
        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var session = context.Session;
            var Status = context.DeviceActionType;

            var check = Parameters.Where(w => w is ValueControlCommonParameter c && c.State == ParameterState.Enabled);

            if (!check.Any())
                return;

            switch (Status)
            {
                case DeviceActionType.Read:
                    await base.Handle(context, cancellationToken);
                    break;
                case DeviceActionType.Write:
                    await Write(context, check, cancellationToken);
                    break;
            }
        }

        private async Task Write(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
        {
            IEnumerable<ValueControlCommonParameter> parameters = check.OfType<ValueControlCommonParameter>();
             
            foreach (var para in parameters)
            {
                try
                {
                    var keyState = para.GetStateKey();
                    if (keyState == null)
                        continue;

                    var write = para.GetValue();
                    if (write == null)
                    {
                        para.SetState(false);
                        continue;
                    }

                    // The ordering check runs only for a nonzero value that parses as a byte, on a
                    // parameter whose Symbol names a Voltage member; anything else is written
                    // without checking.
                    if (byte.TryParse(write, out var writeVoltage) && writeVoltage != 0
                        && Enum.TryParse<Voltage>(para.Symbol, out var nameCurrent))
                    {
                        // Lower-ranked levels are visited nearest first: for overvoltage that is
                        // dip, then interruption. Interruption has no lower level, so it is never
                        // checked.
                        var pbefore = Enum.GetValues<Voltage>().Where(w => w < nameCurrent).OrderByDescending(x => x);
                        foreach (var nameBefore in pbefore)
                        {
                            var pBefore = Parameters.OfType<ValueControlCommonParameter>().FirstOrDefault(w => w.Symbol == nameBefore.ToString());
                            if (pBefore == null)
                                continue;


                            var keyValue = pBefore.GetStateKey();
                            if (keyValue == null)
                                continue;

                            byte state;
                            // The comparison uses the value currently on the device, not a pending
                            // edit. Because parameters are written in collection order, an enabled
                            // lower level earlier in this pass has already been written.
                            var readValues = await context.Session.ReadState(keyValue, cancellationToken);

                            // A new value must exceed each lower level. Writing dip as 10 while
                            // interruption reads 20 gives 10 <= 20, so the dip is rejected. An
                            // unparsable reading skips that comparison.
                            bool s = byte.TryParse(readValues, out state) && writeVoltage <= state;

                            if (s)
                            {
                                para.SetState(false);
                                _runtime.LogError(string.Format(_localizer[Resources.Log_VoltageQualityRelation], para.Values[0].Value, pBefore.Values[0].Value));
                                // Returning here also skips every parameter after this one in the
                                // pass.
                                return;
                            }
                        }
                    }

                    var res = await context.Session.WriteState(keyState, write, cancellationToken);
                    // As in the rejection and null-value paths, the outcome goes to SetState
                    // rather than to ExecState.
                    para.SetState(res);
                }
                catch (OperationCanceledException) { throw; }
                catch
                {
                    para.SetState(false); throw;
                }
            }
        }

        /// <summary>
        /// Ranks each checked level: a level's value is compared against every member with a
        /// smaller number, matched to parameters by Symbol name.
        /// </summary>
        private enum Voltage : int
        {
            AT_POWER_QUALITY_VOLTAGE_INTERRUPTION = 0,
            AT_POWER_QUALITY_VOLTAGE_DIP = 1,
            AT_POWER_QUALITY_VOLTAGE_OVERVOLTAGE = 2,
        }
    }
}
