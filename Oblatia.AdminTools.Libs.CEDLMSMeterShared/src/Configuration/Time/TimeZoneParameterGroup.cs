/*
 * Groups the time-zone settings, keeps them in a local store and exchanges them with the device as
 * minute offsets. The constructor lists the time-zone parameter, preceded by the change-local
 * parameter unless the version symbol contains "v4". Load and Save keep each parameter's first
 * value in the key-value store under its AtLibraryKey attribute value. Handle reads or writes the
 * enabled TimeZoneCommonParameter entries through the session, dividing device values by 60 on
 * read and multiplying by 60 on write.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    public class TimeZoneParameterGroup: GroupEx
    {
        private readonly TimeZoneParameter _TIME_TIMEZONE;
        private readonly TimeZoneChangeLocalParameter _TIME_TIMEZONE_CHANGE_LOCALE;
        private readonly ICEStringLocalizer _localizer;
        private Runtime _runtime;

        public TimeZoneParameterGroup(
            ICEStringLocalizer localizer,
            Runtime runtime,
            DeviceVersion version,
            TimeZoneParameter TIME_TIMEZONE, 
            TimeZoneChangeLocalParameter TIME_TIMEZONE_CHANGE_LOCALE)
        {
            _runtime = runtime;
            _localizer = localizer;
            _TIME_TIMEZONE = TIME_TIMEZONE;
            _TIME_TIMEZONE_CHANGE_LOCALE = TIME_TIMEZONE_CHANGE_LOCALE;
            
            Editable = true;
            Caption =_localizer["AT_TIME_TIMEZONE"];

            var pms = new ObservableCollection<Parameter>();
            // For "CE308 (SPODES v2)" the group shows the change-local parameter and then the time
            // zone; for any v4 symbol it shows only the time zone.
            if (!version.Symbol.Contains("v4"))
            {
                pms.Add(_TIME_TIMEZONE_CHANGE_LOCALE);
            }

            pms.Add(_TIME_TIMEZONE);

            Parameters = pms;
        }

        /// <summary>
        /// Pairs each parameter with its library key and drops those whose type has no AtLibraryKey
        /// attribute, so those parameters are neither loaded nor saved.
        /// </summary>
        private IEnumerable<(Parameter,string)> LoadableParameters => Parameters
            .Select(x => (x, x.GetType().GetCustomAttribute<AtLibraryKeyAttribute>()?.Value))
            .Where(x => x.Value != null)!;

        public override void Load(IKeyValueStore store)
        {
            foreach (var pair in LoadableParameters)
            {
                var s = store.Load(pair.Item2!);
                // A null result from the store leaves the current value untouched.
                if (s != null)
                {
                    // The stored string is converted back to a number; an empty string restores no value.
                    pair.Item1.Values[0].Value = int.TryParse(s, out var n) ? n : (int?)null;
                }
            }
        }

        public override void Save(IKeyValueStore store)
        {
            foreach (var pair in LoadableParameters)
            {
                // A null value is saved as an empty string, which Load turns back into null, so an
                // empty value round-trips.
                store.Save(pair.Item2!, pair.Item1.Values[0].Value?.ToString() ?? "");
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Only enabled TimeZoneCommonParameter instances take part, and the lazy query is
            // evaluated again by the Read or Write loop.
            var check = Parameters.Where(w =>w is TimeZoneCommonParameter
                                              && w.State == ParameterState.ENABLED);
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

        private async Task Read(PageExchangeContext context, IEnumerable<Parameter> check,
            CancellationToken cancellationToken)
        {
            foreach (var para in check.OfType<TimeZoneCommonParameter>())
            {
                try
                {
                    var stateKeyName = para.GetStateKey();
                    if (stateKeyName == null)
                        continue;

                    var value = await context.Session.ReadState(stateKeyName, cancellationToken);
                    if (value != null)
                    {
                        // Convert.ChangeType turns the state into a short; a non-numeric string or
                        // one outside the short range throws and lands in the catch below.
                        var val = Convert.ChangeType(value, typeof(short));
                        if (val != null)
                        {
                            // The device value is in minutes and is shown in hours by integer
                            // division: 180 becomes 3, and -210 becomes -3 because the remainder
                            // is dropped.
                            para.Values[0].Value = ((short)val) / 60;
                            para.ExecState = ParameterExecutionState.READING_TRUE;
                            continue;
                        }
                    }
                    // A null read result marks the parameter failed without throwing.
                    para.ExecState = ParameterExecutionState.READING_FALSE;
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch
                {
                    // Other failures mark this parameter failed and rethrow, which stops the
                    // remaining parameters; cancellation is rethrown with the state untouched.
                    para.ExecState = ParameterExecutionState.READING_FALSE;
                    throw;
                }
            }
        }

        private async Task Write(PageExchangeContext context, IEnumerable<Parameter> check,
            CancellationToken cancellationToken)
        {
            foreach (var para in check.OfType<TimeZoneCommonParameter>())
            {
                try
                {
                    var stateKeyName = para.GetStateKey();
                    if (stateKeyName == null)
                        continue;

                    var value = para.Values[0].Value;
                    // A null value skips the write and leaves the parameter's state as it was.
                    if (value != null)
                    {
                        // The stored hour count is converted to short and the multiplication is
                        // done as int, so 3 is sent as "180" and no short value can overflow the
                        // product.
                        var val = Convert.ChangeType(value, typeof(short)); 
                        var sss = val!= null ? ((short)val * 60).ToString() : null;
                        if (sss != null)
                        {
                            var isOk = await context.Session.WriteState(stateKeyName, sss, cancellationToken);
                            // A successful write is reported as READING_TRUE and a rejected one as
                            // READING_FALSE, reusing the read states.
                            para.ExecState = isOk ? ParameterExecutionState.READING_TRUE : ParameterExecutionState.READING_FALSE;
                            continue;
                        }
                        else
                        {
                            para.ExecState = ParameterExecutionState.READING_FALSE;
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch
                {
                    para.ExecState = ParameterExecutionState.READING_FALSE;
                    throw;
                }
            }
        }
    }
}
