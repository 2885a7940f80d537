namespace Oblatia.AdminTools.Libs.CE805M.Helpers.Parsers;

using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.AdminTools.Libs.CE805M.Common.Mappers;
using Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.CommChannelsExchangePage;
using Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.AccountingGroupsPage;
using Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.CollectedEventsPage;
using Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.NetworkParametersPage;
using Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.TaskParametersPage;
using Oblatia.AdminTools.Libs.CE805M.Pages.Meters.AccessPasswordsPage;
using Oblatia.AdminTools.Libs.CE805M.Pages.Meters.MetersListPage;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.AdminToolsHelpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Passwords;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_COLLECTED_LOGS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47;

/// <summary>
/// Turns the concentrator's group answers into the table rows of the pages (and back where a page
/// writes). A meter, task, group or channel row is named by its 1-based number, which the pages
/// read back with Extractors.ExtractIndex / ExtractNumber; the combo-box cells hold the positions
/// the pages map back on writing.
/// </summary>
public static class Parsers
{
    /// <summary>Start and end of the date selectors before the user picks them.</summary>
    public static DateTime DefaultDateTime => DateTime.Today;

    /// <summary>The event kinds of CollectedEventsListEnum, in its order.</summary>
    private static readonly CollectedLogsFlags[] CollectedEventFlags =
    [
        CollectedLogsFlags.ParametersChanged, CollectedLogsFlags.PowerSupply, CollectedLogsFlags.CurrentWithoutVoltage,
        CollectedLogsFlags.ElectronicSealTriggered, CollectedLogsFlags.TimeChanged, CollectedLogsFlags.TimeSynchronized,
        CollectedLogsFlags.VoltageEventsJournal, CollectedLogsFlags.RelayTriggered, CollectedLogsFlags.MagneticFieldDetected,
        CollectedLogsFlags.PowerQualityParametersChanged, CollectedLogsFlags.CommunicationModuleStateChanged,
        CollectedLogsFlags.SelfDiagnosisPerformed, CollectedLogsFlags.CommunicationEvents, CollectedLogsFlags.AccessControl,
        CollectedLogsFlags.TangensOverhead, CollectedLogsFlags.DiscreteIOPorts, CollectedLogsFlags.TangentExceededIntegrationInterval2,
        CollectedLogsFlags.PowerControl, CollectedLogsFlags.PowerBatteryCHRVControl, CollectedLogsFlags.SupplyRelayBlockeratorControl,
        CollectedLogsFlags.TemperatureControl, CollectedLogsFlags.OtherEvent,
    ];

    /// <summary>
    /// Builds a caption from a 0-based index. Index 0 gives the localized MDI text followed by 1.
    /// </summary>
    private static string MdiName(long index) => $"{Main.GetString("MDI")} {index + 1}";

    /// <summary>The answer for each requested index (null where the unit gave none), in request order.</summary>
    private static IEnumerable<(ushort Index, T? Answer)> ByIndex<T>(GroupAnswer<T>?[] answers, ushort[] indexes) where T : class
        => indexes.Select(i => (i, answers.FirstOrDefault(a => a?.IndexDevice == i)?.Answer));

    /// <summary>
    /// Returns the 0-based positions of the set bits among the low 32. For example, 0b1010 gives
    /// [1, 3].
    /// </summary>
    private static int[] SetBits(long flags) => Enumerable.Range(0, 32).Where(bit => (flags & (1L << bit)) != 0).ToArray();

    /// <summary>
    /// Meter numbers typed as "1-3, 7" (1 to 4000) as 0-based indexes, sorted; empty when the text
    /// holds anything else.
    /// </summary>
    public static ushort[] ParseTextFieldToSelectedDevice(string? text)
    {
        // A sorted set drops duplicates and overlaps, so "3-1, 2" gives [0, 1, 2].
        var result = new SortedSet<ushort>();
        // Null text counts as empty and yields an empty array. Empty items such as "1,,2" are
        // skipped.
        foreach (var item in (text ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var bounds = item.Split('-', StringSplitOptions.TrimEntries);
            // One bad part rejects the whole text, not just that part. A bad part has more than
            // one dash, a number outside 1 to 4000, or a blank bound such as "5-".
            if (bounds.Length > 2 || !bounds.All(b => int.TryParse(b, out var n) && n is >= 1 and <= 4000))
                return [];
            // A single number serves as both bounds.
            var (first, last) = (int.Parse(bounds[0]), int.Parse(bounds[^1]));
            // Reversed ranges are accepted: "7-3" means 3 to 7.
            if (first > last) (first, last) = (last, first);
            for (var n = first; n <= last; n++)
                result.Add((ushort)(n - 1));
        }
        // Meter numbers become 0-based indexes, so "1-3" gives [0, 1, 2].
        return [.. result];
    }

    /// <summary>The meters' settings as rows of the meters list.</summary>
    public static List<MetersListParameter> CreateJsonFromArraysMetersList(GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>[] answers, ushort[] indexDevice, DeviceVersion version)
        => ByIndex(answers, indexDevice).Where(x => x.Answer != null).Select(x =>
        {
            // Only meters that answered get a row. Status is stored as its position among the
            // MeterStatus values, and type as its position by name. IndexOf gives -1 for an
            // unlisted value. Abonent, accounting and tariff groups arrive 1-based and become
            // 0-based positions. The threshold group uses only the high half of its byte, and its
            // position is shifted down by one, so the first ThresholdGroup member maps to -1.
            var a = x.Answer!;
            return new MetersListParameter(version)
            {
                Name = MdiName(x.Index),
                CurrentStatus = Array.IndexOf(Enum.GetValues<MeterStatus>(), a.State),
                SerialNumber = a.Serial,
                MeterTypes = Array.IndexOf(Enum.GetNames<MeterType>(), a.Type.ToString()),
                Version = a.VersionMjMn,
                Address = a.Address,
                TcpPort = a.PortTCP,
                ChannelNumber = a.ChannelNumber,
                AbonentNumber = a.AbonentNumber - 1,
                SendingEvents = a.EventBottomInit.HasFlag(EventInitiativeBottomFlags.BottomInitiatedEvents),
                AccountingGroup = a.AccountingGroup - 1,
                TariffGroup = a.TariffGroup - 1,
                Export = a.EventBottomInit.HasFlag(EventInitiativeBottomFlags.EnergyExport),
                RequestEvents = a.EventBottomInit.HasFlag(EventInitiativeBottomFlags.ReadEvents),
                ReadStatement = a.EventBottomInit.HasFlag(EventInitiativeBottomFlags.ReadStates),
                // The threshold group shares its byte with the event flags (high half).
                GroupOfMeasurementPointThreshold = Array.IndexOf(Enum.GetValues<ThresholdGroup>(), (ThresholdGroup)((byte)a.ThresholdGroup & 0xF0)) - 1,
            };
        }).ToList();

    /// <summary>The exchange results of the meters, as JSON of ResultsExchangeSciParameter rows.</summary>
    public static string CreateJsonFromArraysResultsExchangeMdi(GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>?[] answers, ushort[] indexDevice)
        => JsonSerializer.Serialize(ByIndex(answers, indexDevice).Select(x => x.Answer is not { } a
            ? new Dictionary<string, string> { ["Name"] = MdiName(x.Index) }
            : new Dictionary<string, string>
            {
                ["Name"] = MdiName(x.Index),
                ["SerialNumber"] = a.ManufactoryNumber,
                ["Address"] = a.Address,
                ["State"] = a.ExchangeState.ToString(),
                ["DateTime"] = a.ChangeTime.ToString(),
                ["TimeDivergence"] = a.MeterDeviationSeconds.ToString(),
                ["InModem"] = a.StatusInRouter.ToString(),
                ["LastAnswer"] = a.MeterLastAnswer.ToString(),
                ["IncorrectAnswer"] = a.DtFixLastCrashSeconds.ToString(),
                ["Operation"] = Main.GetString($"OperationCode_{a.OperationCode}"),
                ["Failure"] = a.CrashCode.ToString(),
                ["ExchangeEfficiency"] = a.ConnectionQualityPercent.ToString(),
                ["SpeedEfficiency"] = a.ExchangeSpeed.ToString(),
                ["CurrentStatus"] = Main.GetString($"CurrentStatus_{a.MeterStatus}"),
                ["CommunicationQuality"] = a.ConnectionQuality.ToString(),
                ["Retranslators"] = a.Repeaters.ToString(),
                ["Stability"] = a.Stability.ToString(),
            }));

    /// <summary>The relay states of the meters, as JSON of ReadRelayStateParameter rows.</summary>
    public static string CreateJsonFromArraysReadRelayState(GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>[] answers, ushort[] indexDevice)
        => JsonSerializer.Serialize(ByIndex(answers, indexDevice).Select(x => new Dictionary<string, string?>
        {
            ["Name"] = MdiName(x.Index),
            ["State"] = x.Answer is { } a ? Main.GetString($"RelayState_{a.RelayState}") : null,
            ["DateTime"] = x.Answer?.StateReadTimeStamp.ToString(),
        }));

    /// <summary>The results of the last relay command, as JSON of ReadResCommandsExecuteParameter rows.</summary>
    public static string CreateJsonFromArraysReadResultsCommandExecute(GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>[] answers, ushort[] indexDevice)
        => JsonSerializer.Serialize(ByIndex(answers, indexDevice).Select(x => new Dictionary<string, string?>
        {
            ["Name"] = MdiName(x.Index),
            ["ResultOfTheCommand"] = x.Answer is { } a ? Main.GetString($"CommandExecutionResult_{a.CommandExecutionResult}") : null,
            ["CommandExecutionTime"] = x.Answer?.CommandExecutionTimestamp.ToString(),
            ["ActiveEnergyDirectDirection"] = x.Answer?.TotalActiveConsumedEnergyAfterCommandExecution.ToString(),
            ["ActivePower"] = x.Answer?.ActiveConsumedPowerAfterCommandExecution.ToString(),
        }));

    /// <summary>Whether each meter's password is for reading or for reading and writing; the passwords stay empty.</summary>
    public static List<AccessPasswordsParameter> CreateJsonFromArrayAccessPasswordsList(GroupAnswer<CEAR_MWDI_PASS_GR_ANSWER>[] answers, ushort[] indexDevice)
        => ByIndex(answers, indexDevice).Select(x => new AccessPasswordsParameter
        {
            Name = MdiName(x.Index),
            PasswordType = x.Answer?.IsReadWrite == true ? 1 : 0,
        }).ToList();

    /// <summary>The channels' settings as rows; a channel whose values the lists lack is logged and left out.</summary>
    public static List<ChannelsWithSciParameter> CreateJsonFromArraysChannelsWithSci(GroupAnswer<CEAR_COMM_CHANNELS_GR_ANSWER>[] answers, ushort[] indexChannels, Runtime runtime)
    {
        var rows = new List<ChannelsWithSciParameter>();
        foreach (var (index, a) in ByIndex(answers, indexChannels))
        {
            // A channel with no answer gets no row.
            if (a == null) continue;
            try
            {
                // Name is the channel's 1-based number. Interface, modem type and speed become
                // positions in their lists.
                rows.Add(new ChannelsWithSciParameter
                {
                    Name = (ushort)(index + 1),
                    Interface = (int)a.Interface.ToInterfaceList(),
                    ModemType = (int)a.ModemType.ToModemTypeList(),
                    Speed = (int)a.ExchangeSpeed.ToExchangeSpeedList(),
                    AddressingDevicesMethod = (int)a.AddressingMethod,
                    NumberAttemptsPerRequestToSci = a.TryCount,
                });
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // A channel whose values fail to map is logged with its 1-based number and left
                // out. The other rows are still returned.
                runtime.LogWarning($"{index + 1}: {ex.Message}");
            }
        }
        return rows;
    }

    /// <summary>
    /// Groups that did not answer get no row. Name is the group's 1-based number.
    /// </summary>
    public static List<AccountingGroupsParameters> ParseAccountingGroupObject(GroupAnswer<CEAR_ACC_GRPS_PARAMETERS_ANSWER>[] answers, ushort[] indexGroups, Runtime runtime)
        => ByIndex(answers, indexGroups).Where(x => x.Answer != null).Select(x => new AccountingGroupsParameters
        {
            Name = (ushort)(x.Index + 1),
            NumberOfTariffs = x.Answer!.TariffsCount,
            RecordingDateTime = x.Answer.WriteDateTime,
            UsingSessionMode = x.Answer.SessionMode,
        }).ToList();

    /// <summary>One row per kind of collected event, ticked when the unit collects it.</summary>
    public static List<CollectedEventsParameters> ParseCollectedLogsFromObject(CEAR_COLLECTED_LOGS_ANSWER answer, Runtime runtime)
        => Enum.GetValues<CollectedEventsListEnum>().Select((kind, i) => new CollectedEventsParameters
        {
            Name = Main.GetString(kind.ToString()),
            Value = answer.Flags.HasFlag(CollectedEventFlags[i]),
        }).ToList();

    /// <summary>The ticked rows (in the order of ParseCollectedLogsFromObject) as the register to write.</summary>
    public static CEAR_COLLECTED_LOGS_WRITE ParseCollectedLogsToObject(List<CollectedEventsParameters> rows)
        => new(rows.Take(CollectedEventFlags.Length).Select((row, i) => row.Value ? CollectedEventFlags[i] : CollectedLogsFlags.None)
            .Aggregate(CollectedLogsFlags.None, (all, flag) => all | flag));

    /// <summary>One row per measurement, with a box per accounting group that collects it.</summary>
    public static List<NetworkParameters> ParseNetworkParameterFromObject(AccountingGroupsMeasurementFlags flags, Runtime runtime)
        => typeof(AccountingGroupsMeasurementFlags).GetProperties().Where(p => p.PropertyType == typeof(AccountingGroupFlags)).Select(p =>
        {
            // One row per AccountingGroupFlags property, in the order reflection returns them.
            // ParseNetworkParameterToObject pairs rows with properties in that same order.
            var groups = (AccountingGroupFlags)p.GetValue(flags)!;
            return new NetworkParameters
            {
                Name = Main.GetString(p.Name),
                AccGroup1 = groups.HasFlag(AccountingGroupFlags.AG1), AccGroup2 = groups.HasFlag(AccountingGroupFlags.AG2),
                AccGroup3 = groups.HasFlag(AccountingGroupFlags.AG3), AccGroup4 = groups.HasFlag(AccountingGroupFlags.AG4),
                AccGroup5 = groups.HasFlag(AccountingGroupFlags.AG5), AccGroup6 = groups.HasFlag(AccountingGroupFlags.AG6),
                AccGroup7 = groups.HasFlag(AccountingGroupFlags.AG7), AccGroup8 = groups.HasFlag(AccountingGroupFlags.AG8),
            };
        }).ToList();

    /// <summary>The rows (in the order of ParseNetworkParameterFromObject) back as the measurements' group flags.</summary>
    public static AccountingGroupsMeasurementFlags ParseNetworkParameterToObject(List<NetworkParameters> rows)
    {
        var result = new AccountingGroupsMeasurementFlags();
        // Uses the same filter as the reading side, so row n maps back to property n.
        var properties = typeof(AccountingGroupsMeasurementFlags).GetProperties().Where(p => p.PropertyType == typeof(AccountingGroupFlags)).ToArray();
        // Zip stops at the shorter side. Extra rows are ignored, and properties with no row keep
        // their default.
        foreach (var (row, property) in rows.Zip(properties))
        {
            bool[] boxes = [row.AccGroup1, row.AccGroup2, row.AccGroup3, row.AccGroup4, row.AccGroup5, row.AccGroup6, row.AccGroup7, row.AccGroup8];
            // Box k sets bit k-1. Ticking groups 1 and 3 gives 1 + 4 = 5.
            property.SetValue(result, (AccountingGroupFlags)boxes.Select((on, bit) => on ? 1 << bit : 0).Sum());
        }
        return result;
    }

    /// <summary>The tasks' settings as rows; a task whose kinds the lists lack is logged and left out.</summary>
    public static List<TaskParameters> ParseTaskParameterFromObject(GroupAnswer<CEAR_TASKS_GR_ANSWER>[] answers, ushort[] indexTasks, Runtime runtime)
    {
        var rows = new List<TaskParameters>();
        foreach (var (index, a) in ByIndex(answers, indexTasks))
        {
            // A task with no answer gets no row.
            if (a == null) continue;
            try
            {
                // Quantities are the set bits among the low five of Units. For example, low bits
                // 0b10011 give [0, 1, 4]. The relay flag is read on its own, and accounting groups
                // become bit positions in the same way.
                rows.Add(new TaskParameters
                {
                    Name = (ushort)(index + 1),
                    TaskType = (int)TaskTypeMapper.ToTaskTypeList(a),
                    Priority = a.TaskPriority,
                    Quantities = SetBits((long)a.Units & 0x1F).Cast<object>().ToArray(),
                    CollectionDepth = a.ProfileCollectionDepth,
                    ReadingTheRelayStatuse = a.Units.HasFlag(TaskValueCollectionFlags.Relay),
                    TimeUnits = (int)a.PeriodUnit.ToTimeUnitsList(),
                    NumberOfUnits = a.Period,
                    StartDelay = a.StartPause,
                    ExecutionLimit = a.ExecutionLimit,
                    AccountingGroups = SetBits((long)a.AccountingGroups).Cast<object>().ToArray(),
                });
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // A task whose kinds fail to map is logged with its 1-based number and left out.
                // The other rows are still returned.
                runtime.LogWarning($"{index + 1}: {ex.Message}");
            }
        }
        return rows;
    }
}
