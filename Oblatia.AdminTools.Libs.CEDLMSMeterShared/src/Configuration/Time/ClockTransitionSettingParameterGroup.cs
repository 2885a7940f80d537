/*
 * Groups the transition permission with the summer and winter transition parameters and moves
 * their values between the UI, a key-value store and the device session. The constructor hooks
 * each transition row's month, day and last-Sunday cells to DayUpdate, so the day cell is locked
 * or clamped as the user edits. Load and Save pick each store key from the AtLibraryKeyAttribute
 * on the parameter's type. Handle reads or writes only read-write parameters already in the Valid
 * state. Before writing, Write calls CheckMonths, which requires the summer month to come strictly
 * before the winter month and reads the other side from the device when only one side is being
 * written.
 */
using System.Text.Json;
using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    public class ClockTransitionSettingParameterGroup : GroupEx
    {
        private readonly SummerClockTransitionParameter _TIME_TRANSITION_SUMMER;
        private readonly WinterClockTransitionParameter _TIME_TRANSITION_WINTER;
        private readonly TransitionPermissionParameter _TIME_TRANSITION_PERMISSION;
        private readonly ICEStringLocalizer _localizer;
        private Runtime _runtime;
        /// <summary>
        /// Each handler passes its own row's day cell and row to DayUpdate, so one method serves
        /// both rows.
        /// </summary>
        private ParameterValueUpdatedDelegate? _daySummerUpdate;
        private ParameterValueUpdatedDelegate? _dayWinterUpdate;


        /// <summary>
        /// This is evaluated again on each use. Parameters whose type lacks AtLibraryKeyAttribute
        /// are neither loaded nor saved, which is why the key is non-null wherever it is
        /// dereferenced.
        /// </summary>
        IEnumerable<(Parameter Parameter, string? LibraryKey)> LoadableParameters => this.Parameters
            .Select(x => (Parameter: x, LibraryKey: x.GetType().GetCustomAttribute<AtLibraryKeyAttribute>()?.Value))
            .Where(x => x.LibraryKey != null);

        public ClockTransitionSettingParameterGroup(ICEStringLocalizer localizer, Runtime runtime, DeviceVersion version,
            SummerClockTransitionParameter TIME_TRANSITION_SUMMER,
            WinterClockTransitionParameter TIME_TRANSITION_WINTER,
            TransitionPermissionParameter TIME_TRANSITION_PERMISSION)
        {
            _runtime = runtime;
            _localizer = localizer;

            _TIME_TRANSITION_SUMMER = TIME_TRANSITION_SUMMER;
            _TIME_TRANSITION_WINTER = TIME_TRANSITION_WINTER;
            _TIME_TRANSITION_PERMISSION = TIME_TRANSITION_PERMISSION;

            this.Editable = true;
            this.CheckBoxShow = true;
            this.ParValueCaptions =
            [
                _localizer["DATE_TIME_month"],
                _localizer["DATE_TIME_day"],
                _localizer["DATE_TIME_TRANSITION_LastSunday"],
                _localizer["DATE_TIME_hour"]
            ];
            Caption = _localizer["DATE_TIME_WINTER_SUMMER_TRANSITION_TIME"];


            _daySummerUpdate = (RefreshView, Value) => DayUpdate(_TIME_TRANSITION_SUMMER.Values[1], Value, _TIME_TRANSITION_SUMMER);
            // The hour cell gets no handler, since DayUpdate only deals with the month, day and
            // last-Sunday cells.
            foreach (var paraValue in _TIME_TRANSITION_SUMMER.Values)
                if (paraValue.Tag?.ToString() != ControlColumnMonthDayHour.Hour.ToString())
                    paraValue.ValueUpdated = _daySummerUpdate;


            _dayWinterUpdate = (RefreshView, Value) => DayUpdate(_TIME_TRANSITION_WINTER.Values[1], Value, _TIME_TRANSITION_WINTER);
            foreach (var paraValue in _TIME_TRANSITION_WINTER.Values)
                if (paraValue.Tag?.ToString() != ControlColumnMonthDayHour.Hour.ToString())
                    paraValue.ValueUpdated = _dayWinterUpdate;


            // Load, Save, Read and Write visit the parameters in this order.
            this.Parameters =
            [
                _TIME_TRANSITION_PERMISSION,
                _TIME_TRANSITION_SUMMER,
                _TIME_TRANSITION_WINTER
            ];
        }

        public override void Load(IKeyValueStore store)
        {
            foreach (var(parameter, libraryKey) in LoadableParameters)
            {
                var value = store.Load(libraryKey!);
                // Keys missing from the store and hidden parameters are skipped. setState false
                // fills the cells without touching the state.
                if (value != null && parameter is CommonReadWriteParameter ctrl && ctrl.Visible)
                    ctrl.SetValue(value, setState: false);
            }
        }

        public override void Save(IKeyValueStore store)
        {
            foreach (var(parameter,libraryKey) in LoadableParameters)
            {
                if (parameter is CommonReadWriteParameter ctrl && ctrl.Visible)
                {
                    var value = ctrl.GetValue();
                    // When GetValue returns null, for example for an incomplete or impossible
                    // date, nothing is saved under that key.
                    if (value != null)
                        store.Save(libraryKey!, value);
                }
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // This query is deferred and runs again each time Read or Write enumerates it. When no
            // parameter is valid, nothing is read or written.
            var check = Parameters.Where(w => w is CommonReadWriteParameter && w.State == ParameterState.Valid);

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

                default: break;
            }
        }

        private async Task Read(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
        {
            foreach (var para in check.OfType<CommonReadWriteParameter>())
            {
                try
                {
                    var key = para.GetStateKey();
                    // Parameters without a state key are skipped instead of failing.
                    if (key == null)
                        continue;

                    var data = await context.Session.ReadState(key, cancellationToken);
                    para.SetValue(data);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is rethrown without marking the parameter.
                    throw;
                }
                catch
                {
                    // Any other failure marks the parameter Error and rethrows, so parameters
                    // later in this pass are not read.
                    para.ExecState = ParameterExecutionState.Error;
                    throw;
                }
            }
        }

        private async Task Write(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
        {
            var readWritePara = check.OfType<CommonReadWriteParameter>();

            var clockPara = readWritePara.Where(w => w is ClockTransitionParameter).OfType<ClockTransitionParameter>();
            // If the month order check fails, nothing in the group is written, not even the
            // permission.
            if (!await CheckMonths(clockPara, context, cancellationToken))
                return;


            foreach (var para in check.OfType<CommonReadWriteParameter>())
            {
                try
                {
                    var key = para.GetStateKey();
                    if (key == null)
                        continue;

                    var data = para.GetValue();
                    // A row whose cells give no valid value is marked failed and skipped, so null
                    // is never sent to the device.
                    if (data == null)
                    {
                        para.SetState(false);

                        continue;
                    }
                    var result = await context.Session.WriteState(key, data, cancellationToken);
                    // The device's write result sets the parameter's success state.
                    para.SetState(result);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch
                {
                    para.ExecState = ParameterExecutionState.Error;
                    // As in Read, the error stops the remaining writes in this pass.
                    throw;
                }
            }
        }


        /// <summary>
        /// Gets the row's day cell and the cell the user changed. Ticking last Sunday locks the day
        /// cell and skips the check. Unticking it unlocks the cell and then clamps the day. Month
        /// and day edits go straight to CheckDate.
        /// </summary>
        private void DayUpdate(ParameterValue parameterDay, ParameterValue? parameterChanged, ClockTransitionParameter controlRow)
        {
            if (parameterChanged?.Tag?.ToString() == ControlColumnMonthDayHour.LastSunday.ToString())
            {
                // A value that does not parse counts as false, which unlocks the day cell.
                bool.TryParse(parameterChanged?.Value?.ToString(), out bool lastSunday);
                parameterDay.Editable = !lastSunday;
                if (lastSunday)
                    return;
            }

            CheckDate(parameterDay, controlRow);
        }

        private void CheckDate(ParameterValue parameterDay, ClockTransitionParameter controlRow)
        {

            // With last Sunday selected there is no day to clamp.
            bool.TryParse(controlRow.Values[2].Value?.ToString(), out var lastSunday);
            if (lastSunday)
                return;

            // The month is the zero-based combo index, so 1 means February.
            byte.TryParse(controlRow.Values[0].Value?.ToString(), out byte selectedMonth);
            byte.TryParse(controlRow.Values[1].Value?.ToString(), out byte selectedDay);
            byte currentDay = Convert.ToByte(parameterDay.Value);

            // February is clamped to 28 in every year, e.g. 30 becomes 28.
            if (selectedMonth == 1)
            {
                if (currentDay > 28 && currentDay <= 31)
                    parameterDay.Value = 28;

                return;
            }

            // For other months a trial date is built in the current year. DateTime throws for a
            // day the month lacks, e.g. index 3 (April) with day 31, and the day is then set to
            // 30.
            if (selectedMonth != 1 && currentDay <= 31)
            {
                try
                {
                    new DateTime(DateTime.Now.Year, selectedMonth + 1, currentDay);
                }
                catch
                {
                    parameterDay.Value = 30;
                }
            }
        }

        /// <summary>
        /// Returns true when writing may go ahead. Months are compared as month numbers: the combo
        /// index plus one for local values and the device's MonthOfYear for read values. Equal
        /// months fail, e.g. summer 3 with winter 10 passes, but summer 10 with winter 3, or 3 with
        /// 3, fails.
        /// </summary>
        private async Task<bool> CheckMonths(IEnumerable<ClockTransitionParameter> clockParameters, PageExchangeContext context, CancellationToken cancellationToken)
        {
            if (clockParameters.Count() == 0)
                return true;

            int? summerMonth = null, winterMonth = null;
            ClockTransitionParameter? toRead = null, toWrite = null;

            var sumParameters = clockParameters.FirstOrDefault(w => w is SummerClockTransitionParameter);
            var winterParameters = clockParameters.FirstOrDefault(w => w is WinterClockTransitionParameter);

            // Only one side is being written, so its local month is used and the other side's
            // current value must be read from the device.
            if (sumParameters != null && winterParameters == null)
            {
                summerMonth = GetSelectedMonth(sumParameters);
                toRead = _TIME_TRANSITION_WINTER;
                toWrite = _TIME_TRANSITION_SUMMER;
            }
            else if (sumParameters == null && winterParameters != null)
            {
                winterMonth = GetSelectedMonth(winterParameters);
                toRead = _TIME_TRANSITION_SUMMER;
                toWrite = _TIME_TRANSITION_WINTER;
            }
            else
            {
                // When both sides are written, only the local values are compared and nothing is
                // read.
                if (sumParameters != null && winterParameters != null)
                {
                    summerMonth = GetSelectedMonth(sumParameters);
                    winterMonth = GetSelectedMonth(winterParameters);
                }
            }

            if (toRead == null)
            {
                // If either month is unselected, the comparison is skipped and the check passes.
                if (summerMonth != null && winterMonth != null && summerMonth >= winterMonth)
                {
                    _runtime.LogError(_localizer[nameof(SharedConstClockTransition.Log_SummerMonthLessWinter)]);
                    clockParameters.SetExecutionResultState(false);
                    return false;
                }
                return true;
            }

            // A missing key or an empty reply marks only the row being written as failed.
            // Exceptions from ReadState, or from JsonSerializer on malformed text, are not caught
            // here and leave Write.
            var key = toRead?.GetStateKey();
            if (key == null)
            {
                toWrite?.SetExecutionResultState(false);
                return false;
            }

            var readValue = await context.Session.ReadState(key, cancellationToken);
            var deserialize = JsonSerializer.Deserialize<DateTimeTransition>(readValue);
            if (deserialize == null)
            {
                toWrite?.SetExecutionResultState(false);
                return false;
            }

            // The device value fills whichever side was not taken from the local rows.
            if (toRead is SummerClockTransitionParameter)
                summerMonth = (int)deserialize.MonthOfYear;
            else
                winterMonth = (int)deserialize.MonthOfYear;

            if (summerMonth != null && winterMonth != null && summerMonth >= winterMonth)
            {
                _runtime.LogError(_localizer[nameof(SharedConstClockTransition.Log_SummerMonthLessWinter)]);
                // Every clock row in this write is marked failed.
                clockParameters.SetExecutionResultState(false);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns the zero-based combo index into a month number, e.g. 9 becomes 10, or returns null
        /// when no month is chosen.
        /// </summary>
        private int? GetSelectedMonth(ClockTransitionParameter parameter)
        {
            if (parameter.Values[0].Value != null)
                return Convert.ToInt32(parameter.Values[0].Value) + 1;

            return null;
        }

    }
}
