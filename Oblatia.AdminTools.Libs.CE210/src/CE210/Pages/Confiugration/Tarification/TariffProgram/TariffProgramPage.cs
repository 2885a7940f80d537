/*
 * Builds an editable configuration page of tariff-program parameters and moves their values to and
 * from the device session. The constructor arranges the parameters into three display groups and
 * chooses one of two billing-day parameters from the device version symbol. Exchange visits each
 * selected parameter in a fixed order and handles it by context.Action. On read it turns ReadState
 * strings into parameter values, and on write it turns parameter values into WriteState strings,
 * using JSON DTOs for the billing day and hour periods and plain text for the schedule flag and
 * emergency tariff. Each block sets ExecState on the parameters it handles; on an exception it
 * marks them unsuccessful and rethrows, so blocks after it in the same call do not run.
 */
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Cloud.Primitives.Exchange.MaximumHours;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System.Collections.ObjectModel;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CE210.Pages.Confiugration.Tarification.TariffProgram
{
    [AtLibraryKeyAttribute("AT_TARIFF_PROGRAMM")]
    [AtNodeAttribute("AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_TARIFICATION/AT_LIB_NODE_TARIFF_PROGRAMM", NodesTypes.Items)]
    public class TariffProgramPage : Page
    {
        /// <summary>
        /// The fields are the same Parameter instances placed in Groups, so values written by
        /// Exchange show up in the page's groups.
        /// </summary>
        private readonly Parameter _AT_BILLING_PERIOD_DAY;
        private readonly Parameter _AT_BILLING_PERIOD_DAY_V4;
        private readonly Parameter _AT_BIG_LOADS_HOURS;
        private readonly Parameter _AT_MORNING_MAX_HOURS;
        private readonly Parameter _AT_EVENING_MAX_HOURS;
        private readonly Parameter _AT_TARIFFING_ACCORDING_SCHEDULE;
        private readonly Parameter _AT_EMERGENCY_TARIFF_NUMBER;
        /// <summary>
        /// Both the constructor and Exchange test this symbol. The billing-day parameter that is
        /// displayed is therefore always the one that is exchanged.
        /// </summary>
        private readonly DeviceVersion _version;
        /// <summary>
        /// The match is an exact, case-sensitive string comparison. Any other symbol selects the V4
        /// billing-day parameter.
        /// </summary>
        private const string Version2 = "CE210 (SPODES v2)";

        public TariffProgramPage(
            DeviceVersion version,
            [AtLibraryKeyAttribute("AT_BILLING_PERIOD_DAY")] Parameter AT_BILLING_PERIOD_DAY,
            [AtLibraryKeyAttribute("AT_BILLING_PERIOD_DAY_V4")] Parameter AT_BILLING_PERIOD_DAY_V4,
            [AtLibraryKeyAttribute("AT_BIG_LOADS_HOURS")] Parameter AT_BIG_LOADS_HOURS,
            [AtLibraryKeyAttribute("AT_MORNING_MAX_HOURS")] Parameter AT_MORNING_MAX_HOURS,
            [AtLibraryKeyAttribute("AT_EVENING_MAX_HOURS")] Parameter AT_EVENING_MAX_HOURS,
            [AtLibraryKeyAttribute("AT_TARIFFING_ACCORDING_SCHEDULE")] Parameter AT_TARIFFING_ACCORDING_SCHEDULE,
            [AtLibraryKeyAttribute("AT_EMERGENCY_TARIFF_NUMBER")] Parameter AT_EMERGENCY_TARIFF_NUMBER
            )
        {
            Editable = true;

            // The second group is displayed as a table with four column captions. The hour helpers
            // below read and write value indexes 1 to 3 of its parameters and leave index 0 alone.
            Groups = new ObservableCollection<Group>
            {
                new Group
                {
                    // Only one of the two billing-day parameters goes into this group. The version
                    // test must stay identical to the one in Exchange, or the page would show one
                    // parameter while exchanging the other.
                    Caption = Main.GetString("AT_BILLING_PERIOD_BEGINNING_DAY"),
                    Editable = true,
                    Visible = true,
                    Parameters = version.Symbol == Version2 ? new ObservableCollection<Parameter>
                    {
                        AT_BILLING_PERIOD_DAY
                    }
                    :
                    new ObservableCollection<Parameter>
                    {
                        AT_BILLING_PERIOD_DAY_V4
                    }
                },
                new  Group
                {
                    Caption = Main.GetString("AT_TARIFFING_HOURS"),
                    ParValueCaptions = new List<string>(4)
                    {
                        Main.GetString("HOURS_MAX_Type"),
                        Main.GetString("HOURS_MAX_Calculation"),
                        Main.GetString("HOURS_MAX_From"),
                        Main.GetString("HOURS_MAX_Until"),
                    },
                    Visible = true,
                    ShowTable = true,
                    Editable = true,
                    Parameters = new ObservableCollection<Parameter>
                    {
                        AT_BIG_LOADS_HOURS,
                        AT_MORNING_MAX_HOURS,
                        AT_EVENING_MAX_HOURS
                    }
                },
                new Group
                {
                    Caption = Main.GetString("AT_TARIFF_GENERAL"),
                    Editable = true,
                    Visible = true,
                    Parameters = new ObservableCollection<Parameter>
                    {
                        AT_TARIFFING_ACCORDING_SCHEDULE,
                        AT_EMERGENCY_TARIFF_NUMBER
                    }
                },
            };

            // The fields are assigned after Groups is built. The constructor reads only its
            // arguments, so this order has no effect.
            _AT_BILLING_PERIOD_DAY = AT_BILLING_PERIOD_DAY;
            _AT_BILLING_PERIOD_DAY_V4 = AT_BILLING_PERIOD_DAY_V4;
            _AT_BIG_LOADS_HOURS = AT_BIG_LOADS_HOURS;
            _AT_EVENING_MAX_HOURS = AT_EVENING_MAX_HOURS;
            _AT_MORNING_MAX_HOURS = AT_MORNING_MAX_HOURS;
            _AT_TARIFFING_ACCORDING_SCHEDULE = AT_TARIFFING_ACCORDING_SCHEDULE;
            _AT_EMERGENCY_TARIFF_NUMBER = AT_EMERGENCY_TARIFF_NUMBER;
            _version = version;
        }

        /// <summary>
        /// The members take implicit values from 0 to 28, so Day1 is 0, Day28 is 27 and DayLastDay
        /// is 28. The parameter stores this zero-based number, and conversion to BillingDayOfMonth
        /// goes by member name, not by number.
        /// </summary>
        internal enum Days
        {
            Day1,
            Day2,
            Day3,
            Day4,
            Day5,
            Day6,
            Day7,
            Day8,
            Day9,
            Day10,
            Day11,
            Day12,
            Day13,
            Day14,
            Day15,
            Day16,
            Day17,
            Day18,
            Day19,
            Day20,
            Day21,
            Day22,
            Day23,
            Day24,
            Day25,
            Day26,
            Day27,
            Day28,
            DayLastDay
        }

        /// <summary>
        /// Each parameter is processed only when its State is Selected, in this order: billing day,
        /// tariffing by schedule, emergency tariff, big-load hours, then morning and evening hours.
        /// Any action other than Read or Write does nothing.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // This repeats the constructor's version test, so the exchanged parameter is the one
            // that was displayed.
            var parameter = _version.Symbol == Version2 ? _AT_BILLING_PERIOD_DAY : _AT_BILLING_PERIOD_DAY_V4;

            if (parameter.State == ParStates.Selected)
            {
                // Cancellation is checked before each block, so a cancel between blocks stops
                // before the next device call.
                cancellationToken.ThrowIfCancellationRequested();

                switch (context.Action)
                {
                    case Actions.Read:
                        try
                        {
                            // When the state is null, or when it deserializes to null, no branch
                            // below runs and ExecState keeps its previous value.
                            var value = await context.Session.ReadState("ST_BILLING_PERIOD_END_TIME", cancellationToken);
                            var timePeriodDTO = value == null ? null : JsonSerializer.Deserialize<BillingPeriodEndTimeDTO>(value);

                            if (timePeriodDTO != null)
                            {
                                // The day is passed through its name. For example, if DayOfMonth
                                // is a member named Day5, both checks succeed and Days.Day5 is
                                // stored as 4. A name that Days lacks, or a numeric ToString from
                                // an undefined value, fails the checks and marks the parameter
                                // unsuccessful.
                                if (Enum.IsDefined(typeof(BillingDayOfMonth), timePeriodDTO.Date.DayOfMonth.ToString()) && Enum.TryParse(timePeriodDTO.Date.DayOfMonth.ToString(), out Days result))
                                {
                                    parameter.Values[0].Value = (int)result;
                                    parameter.ExecState = ParExecStates.OperationFinishSuccessfull;
                                }
                                else
                                    parameter.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                            }
                        }
                        catch
                        {
                            // The failure state is set before rethrowing, so the caller receives
                            // the exception and the parameter still shows the failure.
                            parameter.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                            throw;
                        }
                        break;
                    case Actions.Write:
                        try
                        {
                            // The value must be a boxed int from 0 to 28, or a Days value.
                            // Enum.IsDefined only accepts the enum's underlying type, the enum
                            // itself or a string, and the unboxing cast below needs an int or a
                            // Days.
                            var dayOfMonth = parameter.Values[0].Value;

                            if (dayOfMonth != null && Enum.IsDefined(typeof(Days), dayOfMonth))
                            {
                                // Trace: a value of 4 becomes Days.Day5, whose name "Day5" is then
                                // looked up in BillingDayOfMonth.
                                var day = (Days)dayOfMonth;

                                // When BillingDayOfMonth has no member of the same name, nothing
                                // is written and ExecState is left unchanged.
                                if (Enum.IsDefined(typeof(BillingDayOfMonth), day.ToString()) && Enum.TryParse(day.ToString(), out BillingDayOfMonth result))
                                {
                                    // The end-time date carries the chosen day with month set to
                                    // BillingMonthOfYear.All and weekday set to
                                    // BillingDayOfWeek.All. The remaining two arguments are passed
                                    // as null.
                                    var dto = new BillingPeriodEndTimeDTO(
                                        new BillingPeriodEndTimeDateDTO(
                                            null,
                                            BillingMonthOfYear.All,
                                            result,
                                            BillingDayOfWeek.All),
                                        null);

                                    var json = JsonSerializer.Serialize(dto);

                                    var writeResult = await context.Session.WriteState("ST_BILLING_PERIOD_END_TIME", json, cancellationToken);
                                    // WriteState returns a bool, and that bool alone decides
                                    // success or failure.
                                    parameter.ExecState = writeResult ? ParExecStates.OperationFinishSuccessfull : ParExecStates.OperatoinFinishUnsuccessfull;
                                }
                            }
                        }
                        catch
                        {
                            parameter.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                            throw;
                        }
                        break;
                }
            }

            if (_AT_TARIFFING_ACCORDING_SCHEDULE.State == ParStates.Selected)
            {
                cancellationToken.ThrowIfCancellationRequested();

                switch (context.Action)
                {
                    case Actions.Read:
                        try
                        {
                            // The state is expected as a decimal integer string.
                            var stateValue = await context.Session.ReadState("ST_TARIFFING_ACCORDING_SCHEDULE", cancellationToken);

                            if (int.TryParse(stateValue, out int decodedValue))
                            {
                                // Only 0 and 1 are accepted. For example, "1" is stored as 1,
                                // while "2" or non-numeric text marks the parameter unsuccessful
                                // without changing its value.
                                if (decodedValue == 0 || decodedValue == 1)
                                {
                                    _AT_TARIFFING_ACCORDING_SCHEDULE.Values[0].Value = decodedValue;
                                    _AT_TARIFFING_ACCORDING_SCHEDULE.ExecState = ParExecStates.OperationFinishSuccessfull;
                                }
                                else
                                    _AT_TARIFFING_ACCORDING_SCHEDULE.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                            }
                            else
                                _AT_TARIFFING_ACCORDING_SCHEDULE.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                        }
                        catch
                        {
                            _AT_TARIFFING_ACCORDING_SCHEDULE.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                            throw;
                        }
                        break;
                    case Actions.Write:
                        try
                        {
                            var value = _AT_TARIFFING_ACCORDING_SCHEDULE.Values[0].Value;

                            // The value goes through ToString, so a boxed int or a numeric string
                            // both work, and it is written as "0" or "1". Any other value skips
                            // the write and leaves ExecState unchanged.
                            if (value != null && int.TryParse(value.ToString(), out int valueInt) && (valueInt == 0 || valueInt == 1))
                            {
                                var writeResult = await context.Session.WriteState(
                                    "ST_TARIFFING_ACCORDING_SCHEDULE",
                                    valueInt.ToString(),
                                    cancellationToken);

                                _AT_TARIFFING_ACCORDING_SCHEDULE.ExecState = writeResult ? ParExecStates.OperationFinishSuccessfull : ParExecStates.OperatoinFinishUnsuccessfull;
                            }
                        }
                        catch
                        {
                            _AT_TARIFFING_ACCORDING_SCHEDULE.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                            throw;
                        }
                        break;
                }
            }

            if (_AT_EMERGENCY_TARIFF_NUMBER.State == ParStates.Selected)
            {
                cancellationToken.ThrowIfCancellationRequested();

                switch (context.Action)
                {
                    case Actions.Read:
                        try
                        {
                            // The state is expected to be the name of a Tariff member.
                            var stateValue = await context.Session.ReadState("ST_EMERGENCY_TARIFF_NUMBER", cancellationToken);

                            // Enum.IsDefined with a string checks member names only. A numeric
                            // string is rejected here even though Enum.TryParse alone would accept
                            // it.
                            if (stateValue != null
                                && Enum.IsDefined(typeof(Tariff), stateValue)
                                && Enum.TryParse(stateValue, out Tariff tariff))
                            {
                                // The stored value is one less than the Tariff member's number.
                                // For example, the member with value 1 is stored as 0.
                                _AT_EMERGENCY_TARIFF_NUMBER.Values[0].Value = (int)tariff - 1;
                                _AT_EMERGENCY_TARIFF_NUMBER.ExecState = ParExecStates.OperationFinishSuccessfull;
                            }
                            else
                                _AT_EMERGENCY_TARIFF_NUMBER.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                        }
                        catch
                        {
                            _AT_EMERGENCY_TARIFF_NUMBER.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                            throw;
                        }
                        break;
                    case Actions.Write:
                        try
                        {
                            var value = _AT_EMERGENCY_TARIFF_NUMBER.Values[0].Value;

                            // This reverses the read mapping. A parameter value of 0 becomes 1,
                            // which must be a defined Tariff value. TryParse of the text "1" then
                            // yields that member, and its name, not the number, is written.
                            // Undefined values skip the write and leave ExecState unchanged.
                            if (value != null && int.TryParse(value.ToString(), out int valueInt) && (Enum.IsDefined(typeof(Tariff), valueInt + 1) && Enum.TryParse((valueInt + 1).ToString(), out Tariff result)))
                            {
                                // Despite its name, count holds the boolean result of WriteState.
                                var count = await context.Session.WriteState("ST_EMERGENCY_TARIFF_NUMBER", result.ToString(), cancellationToken);
                                _AT_EMERGENCY_TARIFF_NUMBER.ExecState = count ? ParExecStates.OperationFinishSuccessfull : ParExecStates.OperatoinFinishUnsuccessfull;
                            }
                        }
                        catch
                        {
                            _AT_EMERGENCY_TARIFF_NUMBER.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                            throw;
                        }
                        break;
                }
            }

            if (_AT_BIG_LOADS_HOURS.State == ParStates.Selected)
            {
                cancellationToken.ThrowIfCancellationRequested();
                await ReadWriteMaximumHours(_AT_BIG_LOADS_HOURS, context, cancellationToken);
            }

            // Morning and evening hours share one device state. Selecting either one therefore
            // reads or writes both, and on write both parameters' current values are sent
            // together.
            if (_AT_EVENING_MAX_HOURS.State == ParStates.Selected || _AT_MORNING_MAX_HOURS.State == ParStates.Selected)
            {
                cancellationToken.ThrowIfCancellationRequested();
                await ReadWriteMorningEveningMaximumHours(context, cancellationToken);
            }
        }

        /// <summary>
        /// The parameter argument selects where values go, but the state key is always
        /// ST_BIG_LOADS_HOURS, so this helper only fits the big-load parameter.
        /// </summary>
        private async Task ReadWriteMaximumHours(Parameter parameter, PageExchangeContext context, CancellationToken ct = default)
        {
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        BigLoadHoursDTO? result = null;
                        var value = await context.Session.ReadState(key: "ST_BIG_LOADS_HOURS", ct);
                        if (value is not null)
                        {
                            result = JsonSerializer.Deserialize<BigLoadHoursDTO>(value);
                        }

                        // When the state is null, or when it deserializes to null, the parameter
                        // is marked unsuccessful and its values stay unchanged.
                        if (result is not null)
                        {
                            // Only the BigLoads period of the DTO is copied into value indexes 1
                            // to 3.
                            SetTimePeriod(parameter, result.BigLoads);
                            parameter.ExecState = ParExecStates.OperationFinishSuccessfull;
                        }
                        else
                            parameter.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                    }
                    catch
                    {
                        parameter.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                        throw;
                    }
                    break;
                case Actions.Write:
                    try
                    {
                        // GetTimePeriod throws for an undefined calculation type or missing hours.
                        // The catch below then marks the parameter unsuccessful and rethrows, so
                        // nothing is written.
                        var timePeriod = GetTimePeriod(parameter);

                        BigLoadHoursDTO bigLoads = new(timePeriod);

                        var json = JsonSerializer.Serialize(bigLoads);

                        var res = await context.Session.WriteState("ST_BIG_LOADS_HOURS", json, ct);

                        parameter.ExecState = res ? ParExecStates.OperationFinishSuccessfull : ParExecStates.OperatoinFinishUnsuccessfull;
                    }
                    catch
                    {
                        parameter.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                        throw;
                    }
                    break;
            }
        }

        private async Task ReadWriteMorningEveningMaximumHours(PageExchangeContext context, CancellationToken ct = default)
        {
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        var value = await context.Session.ReadState(key: "ST_MORNING_EVENING_MAX_HOURS", ct);
                        MorningEveningMaxHoursDTO? result = null;
                        if (value is not null)
                        {
                            result = JsonSerializer.Deserialize<MorningEveningMaxHoursDTO>(value);
                        }

                        if (result is not null)
                        {
                            // Each half of the DTO goes to its own parameter. Both share one
                            // success or failure state because they come from one read.
                            SetTimePeriod(_AT_MORNING_MAX_HOURS, result.Morning);
                            SetTimePeriod(_AT_EVENING_MAX_HOURS, result.Evening);

                            _AT_MORNING_MAX_HOURS.ExecState = ParExecStates.OperationFinishSuccessfull;
                            _AT_EVENING_MAX_HOURS.ExecState = ParExecStates.OperationFinishSuccessfull;
                        }
                        else
                        {
                            _AT_MORNING_MAX_HOURS.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                            _AT_EVENING_MAX_HOURS.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                        }
                    }
                    catch
                    {
                        _AT_MORNING_MAX_HOURS.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                        _AT_EVENING_MAX_HOURS.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                        throw;
                    }
                    break;
                case Actions.Write:
                    try
                    {
                        // Both periods are built before any write. If either is invalid,
                        // GetTimePeriod throws and neither half is sent.
                        var timePeriodEvening = GetTimePeriod(_AT_EVENING_MAX_HOURS);
                        var timePeriodMorning = GetTimePeriod(_AT_MORNING_MAX_HOURS);

                        // The DTO constructor takes the morning period first and the evening
                        // period second.
                        MorningEveningMaxHoursDTO morningEveningMaxHours = new(timePeriodMorning, timePeriodEvening);

                        var json = JsonSerializer.Serialize(morningEveningMaxHours);
                        var res = await context.Session.WriteState("ST_MORNING_EVENING_MAX_HOURS", json, ct);
                        // A single WriteState result sets both parameters' ExecState, since both
                        // travel in one state.
                        _AT_MORNING_MAX_HOURS.ExecState = res ? ParExecStates.OperationFinishSuccessfull : ParExecStates.OperatoinFinishUnsuccessfull;
                        _AT_EVENING_MAX_HOURS.ExecState = res ? ParExecStates.OperationFinishSuccessfull : ParExecStates.OperatoinFinishUnsuccessfull;
                    }
                    catch
                    {
                        _AT_MORNING_MAX_HOURS.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                        _AT_EVENING_MAX_HOURS.ExecState = ParExecStates.OperatoinFinishUnsuccessfull;
                        throw;
                    }
                    break;
            }
        }


        /// <summary>
        /// Value index 1 gets the numeric CalculationMax, and indexes 2 and 3 get only the Hour
        /// component of the start and end times. The parameter must have at least four values, and
        /// index 0 is not written.
        /// </summary>
        private void SetTimePeriod(Parameter parameter, TimePeriod timePeriod)
        {
            parameter.Values[1].Value = (int)timePeriod.CalculationMax;
            parameter.Values[2].Value = timePeriod.StartTime.Hour;
            parameter.Values[3].Value = timePeriod.EndTime.Hour;
        }

        /// <summary>
        /// This is the reverse of SetTimePeriod. Index 1 must be a defined CalculationMaximums
        /// value; otherwise it throws, and the callers turn that into a failure state.
        /// </summary>
        private TimePeriod GetTimePeriod(Parameter parameter)
        {
            var calculationMaxValue = parameter.Values[1].Value;

            if (calculationMaxValue != null
                && Enum.IsDefined(typeof(CalculationMaximums), calculationMaxValue)
                && Enum.TryParse(calculationMaxValue.ToString(), out CalculationMaximums calculationMax))
            {
                // For OneHour and HalfHour the from and until columns are ignored, and both times
                // become new(0, 0).
                if (calculationMax == CalculationMaximums.OneHour || calculationMax == CalculationMaximums.HalfHour)
                {
                    return new TimePeriod(calculationMax, new(0, 0), new(0, 0));
                }
                else
                {
                    // For other calculation types, both hours are required and become new(hour, 0)
                    // through Convert.ToInt32. For example, from 7 and until 10 give new(7, 0) and
                    // new(10, 0). A null hour throws.
                    TimePeriod result;
                    if (parameter.Values[2].Value != null && parameter.Values[3].Value != null)
                        result = new TimePeriod(calculationMax, new(Convert.ToInt32(parameter.Values[2].Value), 0), new(Convert.ToInt32(parameter.Values[3].Value), 0));
                    else
                        throw new Exception("Некоректное значение периода");

                    return result;
                }
            }
            else
                throw new Exception("Некоректное значение типа интервала");
        }
    }
}
