/*
 * Groups the time-synchronization settings and reads and writes them as named device states over
 * the exchange session. The constructor always includes the synchronization mode parameter and
 * adds the GPS parameter only for devices whose version symbol contains "CE401", linking each
 * parameter back to this group. Handle picks the enabled CommonReadWriteParameter entries.
 * Depending on the action type, it then either loads each one's value from the session or sends
 * each one's value to it, one parameter at a time in list order.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    public class SinchronizationParametersGroup : GroupEx
    {
        private readonly TimeSinchronizationGpsParameter _timeSinchronizationGpsParameter;
        private readonly TimeSynchronizationModeParameter _timeSynchronizationModeParameter;
        private readonly ICEStringLocalizer _localizer;
        private Runtime _runtime;
        public SinchronizationParametersGroup(
            ICEStringLocalizer localizer,
            Runtime runtime,
            DeviceVersion version,
            TimeSinchronizationGpsParameter timeSinchronizationGpsParameter,
            TimeSynchronizationModeParameter timeSynchronizationModeParameter)
        {
            _runtime = runtime;
            _localizer = localizer;
            _timeSinchronizationGpsParameter = timeSinchronizationGpsParameter;
            _timeSynchronizationModeParameter = timeSynchronizationModeParameter;

            Editable = true;
            Caption = _localizer["AT_TIME_SYNCHRONIZATION_CAPTION"];

            Parameters = new ObservableCollection<Parameter>
            {
                timeSynchronizationModeParameter
            };

            // A symbol such as "CE401 (SPODES v4)" matches, so the GPS parameter appears second;
            // other models show only the mode.
            if (version.Symbol.Contains("CE401"))
            {
                Parameters.Add(timeSinchronizationGpsParameter);
            }
            
            // GroupObj is set after the version check so that the optionally added parameter is
            // linked too.
            foreach (var parameter in Parameters)
            {
                parameter.GroupObj = this;
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The filter is a lazy query, evaluated once by Any and again by the loop in Read or
            // Write.
            var check = Parameters.Where(w => w is CommonReadWriteParameter
                                              && w.State == ParameterState.ENABLED);
            if (!check.Any())
                return;

            // Action types other than Read and Write do nothing.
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

        private async Task Read(PageExchangeContext context, IEnumerable<Parameter> check,
            CancellationToken cancellationToken)
        {
            foreach (var para in check.OfType<CommonReadWriteParameter>())
            {
                try
                {
                    var stateKeyName = para.GetStateKey();
                    // Parameters without a state key are skipped and keep their current value and
                    // state.
                    if (stateKeyName == null)
                        continue;

                    var value = await context.Session.ReadState(stateKeyName, cancellationToken);
                    // SetValue receives the raw read result, null included, and decides itself
                    // whether it is a valid reading.
                    para.SetValue(value);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch
                {
                    // Any other failure marks this parameter failed and rethrows, so later
                    // parameters in the list are not read; cancellation is rethrown without
                    // touching the state.
                    para.SetState(false);
                    throw;
                }
            }
        }

        private async Task Write(PageExchangeContext context, IEnumerable<Parameter> check,
            CancellationToken cancellationToken)
        {
            foreach (var para in check.OfType<CommonReadWriteParameter>())
            {
                try
                {
                    var stateKeyName = para.GetStateKey();
                    if (stateKeyName == null)
                        continue;

                    var value = para.GetValue();
                    // A null value skips the write and leaves the parameter's state unchanged.
                    if (value != null)
                    {
                        var isOk = await context.Session.WriteState(stateKeyName, value, cancellationToken);
                        // The session's boolean result becomes the parameter state, so a rejected
                        // write shows as failed without any exception.
                        para.SetState(isOk);
                        continue;
                    }
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch
                {
                    para.SetState(false);
                    throw;
                }
            }
        }
    }
}
