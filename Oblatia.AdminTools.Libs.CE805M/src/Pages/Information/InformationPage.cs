/*
 * Shows the host clock, the device clock and their difference, plus six read-only identification
 * values, and runs the time correction and time setting commands. The constructor places the
 * injected parameters into a time group and an information group and keeps each one in a private
 * field. Load, Save and the read branch of Exchange find those fields by reflection, so every
 * private Parameter field takes part in persistence and device reads. Persistence keys come from
 * the AtLibraryKey attribute on each parameter's runtime type, and device state keys come from its
 * HES_STATE_KEY meta attribute. Exchange reads when the action is None and invokes device
 * functions for Write or Execute.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupDateTime.Commands;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information
{
    [AtLibraryKey("AT_LIB_NODE_INFORMATION_PAGE")]
    [AtNode("AT_LIB_NODE_INFORMATION", TreeNodesType.NewPage)]
    public class InformationPage : Page
    {
        /// <summary>
        /// Used only to log localized errors when a time command fails.
        /// </summary>
        readonly Runtime _runtime;
        /// <summary>
        /// Load, Save and Exchange find these Parameter fields by reflection. Each one must be
        /// non-null, and any new private Parameter field joins those loops automatically.
        /// </summary>
        readonly Parameter _DATE_TIME_DELTA;
        readonly Parameter _DATE_TIME_HOST;
        readonly Parameter _DATE_TIME_DEVICE;
        readonly Parameter _AT_TYPE_NAME_PARAMETER;
        readonly Parameter _AT_SERIAL_NUMBER_PARAMETER;
        readonly Parameter _AT_FIRMWARE_PARAMETER;
        readonly Parameter _AT_APPLICATION_ASSEMBLY_PDU_PARAMETER;
        readonly Parameter _AT_ASSEMBLY_OF_THE_APPLICATION_PART_OF_THE_SOFTWARE_PARAMETER;
        readonly Parameter _AT_LAST_CONFIGURED_METER_PARAMETER;
        /// <summary>
        /// Each argument is resolved by its AtLibraryKey. The host, device and delta time
        /// parameters go into the time group, and the other six go into the information group.
        /// </summary>
        public InformationPage(
            [AtLibraryKey("AT_DATE_TIME_HOST")]
            Parameter DATE_TIME_HOST,
            [AtLibraryKey("AT_DATE_TIME_DELTA")]
            Parameter DATE_TIME_DELTA,
            [AtLibraryKey("AT_DATE_TIME_DEVICE")]
            Parameter DATE_TIME_DEVICE,
            [AtLibraryKey("AT_TYPE_NAME_PARAMETER")]
            Parameter TYPE_NAME_PARAMETER,
            [AtLibraryKey("AT_SERIAL_NUMBER_PARAMETER")]
            Parameter SERIAL_NUMBER_PARAMETER,
            [AtLibraryKey("AT_FIRMWARE_PARAMETER")]
            Parameter FIRMWARE_PARAMETER,
            [AtLibraryKey("AT_APPLICATION_ASSEMBLY_PDU_PARAMETER")]
            Parameter APPLICATION_ASSEMBLY_PDU_PARAMETER,
            [AtLibraryKey("AT_ASSEMBLY_OF_THE_APPLICATION_PART_OF_THE_SOFTWARE_PARAMETER")]
            Parameter ASSEMBLY_OF_THE_APPLICATION_PART_OF_THE_SOFTWARE_PARAMETER,
            [AtLibraryKey("AT_LAST_CONFIGURED_METER_PARAMETER")]
            Parameter LAST_CONFIGURED_METER_PARAMETER,
             Runtime runtime)
        {
            _runtime = runtime;
            Editable = false;
            // Exchange maps these two command types to device functions by their type. Any other
            // command type added here makes Write or Execute fail with "Invalid command".
            Commands = new ObservableCollection<AtCommand>()
            {
                new CorrectTimeCommand(),
                new SetTimeCommand()
            };

            Groups = new ObservableCollection<Group>();
            // The five captions label Values indices 0 to 4 of the time parameters: offset text,
            // local time, local weekday, UTC time and UTC weekday, as filled by Exchange and
            // DateTimeCurrentHost. The delta parameter is written only at indices 1 and 3.
            Groups.Add(new Group()
            {
                Caption = Main.GetString("Time"),
                Symbol = "INFORMATION_PAGE_TIME_GROUP",
                Editable = false,
                ParValueCaptions = [
                    Main.GetString("DATE_TIME_TimeZone"),
                    Main.GetString("DATE_TIME_DateTime"),
                    Main.GetString("DATE_TIME_DayOfWeek"),
                    Main.GetString("DATE_TIME_DateTimeUtc"),
                    Main.GetString("DATE_TIME_DayOfWeekUtc")],
                Parameters = new ObservableCollection<Parameter>()
                {
                    DATE_TIME_HOST,
                    DATE_TIME_DEVICE,
                    DATE_TIME_DELTA
                },
                CheckAll = false,
                CheckBoxShow = false
            }
            );
            // Unlike the time group, this group shows check boxes. Its values are filled by the
            // reflective read loop in Exchange from each parameter type's HES_STATE_KEY.
            Groups.Add(new Group()
            {
                Caption = Main.GetString("AT_LIB_NODE_INFORMATION_PAGE"),
                Symbol = "INFORMATION_PAGE_INFORMATION_GROUP",
                Editable = false,
                CheckBoxShow = true,
                CheckAll = false,
                Parameters = new ObservableCollection<Parameter>()
                {
                    TYPE_NAME_PARAMETER,
                    SERIAL_NUMBER_PARAMETER,
                    FIRMWARE_PARAMETER,
                    APPLICATION_ASSEMBLY_PDU_PARAMETER,
                    ASSEMBLY_OF_THE_APPLICATION_PART_OF_THE_SOFTWARE_PARAMETER,
                    LAST_CONFIGURED_METER_PARAMETER
                }
            }
            );
            _DATE_TIME_DELTA = DATE_TIME_DELTA;
            _DATE_TIME_HOST = DATE_TIME_HOST;
            _DATE_TIME_DEVICE = DATE_TIME_DEVICE;
            _AT_TYPE_NAME_PARAMETER = TYPE_NAME_PARAMETER;
            _AT_SERIAL_NUMBER_PARAMETER = SERIAL_NUMBER_PARAMETER;
            _AT_FIRMWARE_PARAMETER = FIRMWARE_PARAMETER;
            _AT_APPLICATION_ASSEMBLY_PDU_PARAMETER = APPLICATION_ASSEMBLY_PDU_PARAMETER;
            _AT_ASSEMBLY_OF_THE_APPLICATION_PART_OF_THE_SOFTWARE_PARAMETER = ASSEMBLY_OF_THE_APPLICATION_PART_OF_THE_SOFTWARE_PARAMETER;
            _AT_LAST_CONFIGURED_METER_PARAMETER = LAST_CONFIGURED_METER_PARAMETER;
            // Gives each parameter a back-reference to its owning group. This must run after both
            // groups are built.
            foreach (var item in Groups)
            {
                foreach (var par in item.Parameters)
                {
                    par.GroupObj = item;
                }
            }
        }

        /// <summary>
        /// For each private Parameter field, the value stored under the AtLibraryKey of the
        /// parameter's type replaces Values[0].Value. A null from the store keeps the current
        /// value, and types without the attribute are skipped.
        /// </summary>
        public override void Load(IKeyValueStore store)
        {
            foreach (var field in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(x => x.FieldType.IsAssignableTo(typeof(Parameter))))
            {
                var para = field.GetValue(this) as Parameter;
                // A null field stops loading with an ArgumentNullException instead of being
                // skipped.
                if (para == null)
                {
                    throw new ArgumentNullException("para");
                }
                var at = para.GetType().GetCustomAttribute<AtLibraryKeyAttribute>();
                if (at != null)
                {
                    var value = store.Load(at.Value);
                    if (value != null)
                    {
                        para.Values[0].Value = value;
                    }
                    // A host-clock parameter is refreshed from the local clock right after
                    // loading, so the value just restored for it is overwritten at once.
                    if (field.GetValue(this) is GroupDateTime.DateTimeParameter tv && tv != null && tv.DateTimeType == "CurrentHost")
                    {
                        DateTimeCurrentHost(tv);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Load. It writes Values[0].Value as text under the same key, or an empty string
        /// when there is no value.
        /// </summary>
        public override void Save(IKeyValueStore store)
        {
            foreach (var field in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(x => x.FieldType.IsAssignableTo(typeof(Parameter))))
            {
                var para = field.GetValue(this) as Parameter;
                ArgumentNullException.ThrowIfNull(para, "para");
                var at = para.GetType().GetCustomAttribute<AtLibraryKeyAttribute>();
                if (at != null)
                {
                    store.Save(at.Value, para?.Values?[0]?.Value?.ToString() ?? "");
                }
            }
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {

            var session = context.Session;
            // None is the read path. The device clock is read first, then every enabled parameter
            // that has a state key.
            if (context.DeviceActionType == DeviceActionType.None)
            {
                var timeValue = _DATE_TIME_HOST;
                var dateTimeFull = _DATE_TIME_DEVICE;
                var dateTimeDelta = _DATE_TIME_DELTA;
                try
                {
                    // The device clock is read only when the host-time parameter is enabled. The
                    // device and delta parameters follow its state rather than their own.
                    if (timeValue.State == ParameterState.Enabled)
                    {
                        var cmdRes = await session.ReadState("ST_DEVICE_TIME_LOCAL", cancellationToken);

                        if (cmdRes == null)
                        {
                            throw new Exception("Fail to read device time");
                        }

                        // Keeps the text before the first double space, removes the GMT marker and
                        // parses the rest with the current culture. An empty reply makes [0]
                        // throw, which the general handler turns into Error states.
                        var str = cmdRes.Split(["  "], StringSplitOptions.RemoveEmptyEntries)[0].Replace(" GMT", "").Replace("GMT", "");
                        var dt = DateTimeOffset.Parse(str);
                        dateTimeFull.Values[0].Value = GetOffsetFormat(dt.Offset);
                        // The hint is the comma-joined names of system zones whose base offset
                        // equals the parsed offset. It is empty when none match.
                        dateTimeFull.Values[0].Hint = GetTimeZoneNamesByOffset(GetTimeZoneNamesByOffset(dt.Offset));
                        dateTimeFull.Values[1].Value = dt.DateTime;
                        dateTimeFull.Values[2].Value = DateTimeFormatInfo.CurrentInfo.GetDayName(dt.DayOfWeek);
                        dateTimeFull.Values[3].Value = dt.ToUniversalTime();
                        dateTimeFull.Values[4].Value = DateTimeFormatInfo.CurrentInfo.GetDayName(dt.ToUniversalTime().DayOfWeek);
                        // The host time is sampled after the reply has been parsed, so the delay
                        // between the device's answer and this call is part of both deltas.
                        var hostTime = DateTimeCurrentHost(timeValue, cancellationToken);
                        var localDelta = TimeSpan.FromSeconds((dt.DateTime - hostTime.DateTime).TotalSeconds);
                        // Custom TimeSpan formats never print a sign, so the sign is added by
                        // hand. For example, a device 90 seconds behind the host gives
                        // "-0.00:01:30", and one 5 seconds ahead gives "0.00:00:05".
                        dateTimeDelta.Values[1].Value = (localDelta < TimeSpan.Zero ? "-" : "") + localDelta.ToString(@"d\.hh\:mm\:ss");
                        // The UTC difference removes any offset difference between the two sides.
                        // For example, the same instant shown at +03:00 on the device and +00:00
                        // on the host gives a local delta of "0.03:00:00" and a UTC delta of
                        // "0.00:00:00".
                        var utcDelta = TimeSpan.FromSeconds((dt.ToUniversalTime() - hostTime.ToUniversalTime()).TotalSeconds);
                        dateTimeDelta.Values[3].Value = (utcDelta < TimeSpan.Zero ? "-" : "") + utcDelta.ToString(@"d\.hh\:mm\:ss");

                        dateTimeFull.ExecState = ParameterExecutionState.Succeeded;
                        timeValue.ExecState = ParameterExecutionState.Succeeded;
                        dateTimeDelta.ExecState = ParameterExecutionState.Succeeded;
                    }
                }
                catch (TimeoutException)
                {
                    // A timeout is rethrown with a localized message chosen by whether the channel
                    // is open. The execution states of the parameters are left unchanged in that
                    // case.
                    throw new TimeoutException(session?.Channel?.ConnectionState == ConnectionStates.Opened ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    // Any other failure except cancellation marks all three time parameters Error
                    // before rethrowing, so the reflective loop below does not run.
                    dateTimeFull.ExecState = ParameterExecutionState.Error;
                    timeValue.ExecState = ParameterExecutionState.Error;
                    dateTimeDelta.ExecState = ParameterExecutionState.Error;
                    throw;
                }
                // properties without locally specified variables
                foreach (var field in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(x => x.FieldType.IsAssignableTo(typeof(Parameter))))
                {
                    // Cancellation ends the loop quietly, leaving the remaining parameters with
                    // their old values and states.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }
                    var para = field.GetValue(this) as Parameter;
                    ArgumentNullException.ThrowIfNull(para, "para");

                    if (para.State != ParameterState.Enabled)
                    {
                        continue;
                    }

                    // Only the parameter's type is searched for the state key. The time parameters
                    // are visited here too and are read again only if their types carry one.
                    var meta = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY");

                    if (meta is null || meta.Value is null)
                    {
                        continue;
                    }

                    try
                    {
                        // The reply is stored as text in Values[0]. A null reply stores null and
                        // still counts as Succeeded.
                        var cmdRes = await context.Session.ReadState(meta.Value, cancellationToken);
                        if (para.Values != null)
                        {
                            para.Values[0].Value = cmdRes?.ToString();
                            para.ExecState = ParameterExecutionState.Succeeded;
                        }
                        else
                        {
                            para.ExecState = ParameterExecutionState.Error;
                            continue;
                        }
                    }
                    catch (TimeoutException)
                    {
                        // Uses the same timeout mapping as the clock read, so the first timeout
                        // stops the loop.
                        throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Opened ? $"{Main.GetString("Error_DeviceNotResponding")}" : $"{Main.GetString("Error_ConnectionNotEstablished")}");
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        // A non-timeout failure marks only this parameter Error and rethrows, so
                        // later parameters are not read.
                        para.ExecState = ParameterExecutionState.Error;
                        throw;
                    }
                }
            }
            else if (context.DeviceActionType is DeviceActionType.Write or DeviceActionType.Execute)
            {
                // Enabled commands run in collection order, so correction comes before setting
                // when both are enabled. The window runs a page's command button with Execute.
                var commands = Commands.Where(x => x.State == AtCommandState.Enabled);
                foreach (var cmd in commands)
                {
                    // SetTimeCommand sends the host UTC time taken just before its own call, while
                    // CorrectTimeCommand sends only the token. The "Invalid command" exception is
                    // thrown outside the try, so it is not logged.
                    var (name, parameters) = cmd switch
                    {
                        SetTimeCommand => ("FUNC_SET_TIME", new object[] { DateTime.UtcNow, cancellationToken }),
                        CorrectTimeCommand => ("FUNC_CORRECT_TIME", new object[] { cancellationToken }),
                        _ => throw new Exception("Invalid command")
                    };
                    try
                    {
                        await session.Invoke(name, parameters);
                    }
                    catch (TimeoutException)
                    {
                        throw new TimeoutException(session.Channel?.ConnectionState == ConnectionStates.Opened ? $"{Main.GetString("Error_DeviceNotResponding")}" : $"{Main.GetString("Error_ConnectionNotEstablished")}");
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        // This exact device message selects a more specific log entry. Either way
                        // the exception is rethrown unchanged, and the remaining enabled commands
                        // do not run.
                        if (ex.Message == "USPD error code 31 ER_VAL")
                        {

                            _runtime.LogError(Main.GetString("Errors_ErrorCorrectionTimePermissibleValue"));
                            throw;
                        }
                        _runtime.LogError(Main.GetString("Errors_ErrorCorrectionTime"));
                        throw;
                    }
                }
            }else
            {
                // Only None (read), Write and Execute are handled here; any other action type fails.
                throw new Exception("Unsupported");
            }
        }

        /// <summary>
        /// Fills a time parameter's five values from the host clock and returns the sampled moment.
        /// The offset text and zone hint use the local zone's base offset, which excludes daylight
        /// saving, while values 1 to 4 come from the actual current time.
        /// </summary>
        private DateTimeOffset DateTimeCurrentHost(Parameter para, CancellationToken cancellationToken = default)
        {
            var result = DateTimeOffset.Now;
            para.Values[0].Value = GetOffsetFormat(TimeZoneInfo.Local.BaseUtcOffset);
            para.Values[0].Hint = GetTimeZoneNamesByOffset(GetTimeZoneNamesByOffset(TimeZoneInfo.Local.BaseUtcOffset));
            para.Values[1].Value = result.DateTime;
            para.Values[2].Value = DateTimeFormatInfo.CurrentInfo.GetDayName(result.DateTime.DayOfWeek);
            para.Values[3].Value = result.ToUniversalTime();
            para.Values[4].Value = DateTimeFormatInfo.CurrentInfo.GetDayName(result.ToUniversalTime().DayOfWeek);
            return result;
        }

        /// <summary>
        /// Joins zone names with commas. An empty array gives an empty string.
        /// </summary>
        string GetTimeZoneNamesByOffset(string[] tz) => string.Join(", ", tz);

        /// <summary>
        /// Matches on base offset only, so zones currently on daylight saving time are listed under
        /// their standard offset.
        /// </summary>
        string[] GetTimeZoneNamesByOffset(TimeSpan offsetMin) => TimeZoneInfo.GetSystemTimeZones()
            .Where(w => w.BaseUtcOffset == offsetMin)
            .Select(s => new { TzName = GetTimeZoneName(s.DisplayName) })
            .Select(s => s.TzName).ToArray();

        /// <summary>
        /// Hours and minutes each carry their own sign, or "00" when zero. For example, +3 hours
        /// gives "UTC +03.00", -5 hours gives "UTC -05.00" and a zero offset gives "UTC 00.00".
        /// </summary>
        string GetOffsetFormat(TimeSpan offset) => $"UTC {offset.Hours:+0#;-0#;00}.{offset.Minutes:+0#;-0#;00}";

        /// <summary>
        /// Strips the parenthesised prefix from a display name, so "(UTC) Coordinated Universal
        /// Time" gives "Coordinated Universal Time". A name without ")" is returned unchanged, and
        /// one ending in ")" gives an empty string.
        /// </summary>
        string GetTimeZoneName(string timeZoneDisplayName)
        {
            var i = timeZoneDisplayName.IndexOf(")");
            if (i == -1 || timeZoneDisplayName.Length < i + 1)
            {
                return timeZoneDisplayName;
            }
            return timeZoneDisplayName.Substring(i + 1).TrimStart();
        }


    }
}
