using Gurux.DLMS;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// Configuration, state and command rows of the shared DLMS pages that name their telemetry types, port pairs,
/// display frames, state keys and commands as the meter reports them, each device in its SPODES v4 version
/// against the stand-in of its type.
/// </summary>
public class RowsAndCommandsTests
{
    /// <summary>
    /// A choice shows its display Value, any other value its ToString, and null shows as "".
    /// </summary>
    private static string Shown(Parameter p) => p.Values[0].Value is ParameterItem item ? item.Value : p.Values[0].Value?.ToString() ?? "";

    /// <summary>Signal relay 3 is in telemetry of the clock quartz frequency (1); relay 1 is set to active consumption (2).</summary>
    [Fact]
    public async Task A_telemetry_type_written_to_a_signal_relay_reads_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var _h = host;
        var relay1 = meter.Node("AT_LIB_NODE_RELAY_SIGNAL_1");
        var mode = meter.Parameter(relay1, "AT_RELAY_SIGNAL_1_OPERATION_MODE");
        var relay3 = meter.Node("AT_LIB_NODE_RELAY_SIGNAL_3");
        // Found by its key suffix, not by a full key like relay 1's.
        var mode3 = relay3.AllParameters.Single(x => x.Symbol.EndsWith("_OPERATION_MODE"));

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(relay3, DeviceActionType.Read, mode3)).ResultCode);
        Assert.Equal([1, 1], mode3.Values.Select(x => x.Value));

        mode.Values[0].Value = 1;
        mode.Values[1].Value = 2;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(relay1, DeviceActionType.Write, mode)).ResultCode);
        Assert.Equal((byte)2, stand.Meter.Objects.Find("0.0.96.4.2.255").Get(2));
        mode.Values[0].Value = mode.Values[1].Value = null;
        await meter.Exchange(relay1, DeviceActionType.Read, mode);

        Assert.Equal([1, 2], mode.Values.Select(x => x.Value));
    }

    /// <summary>RS-485 1 reports protocol Auto on the TCP/UDP profile; the optical port takes the same pair and reads it back.</summary>
    [Fact]
    public async Task The_protocol_and_profile_pair_of_a_port_is_written_and_reads_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE208");
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_INTERFACES");
        Parameter[] Pair(string port) => [meter.Parameter(page, $"AT_INTERFACES_{port}_PROTOCOL"), meter.Parameter(page, $"AT_INTERFACES_{port}_ACTIVE_COM_PORT")];
        var (opto, com1) = (Pair("OPTO"), Pair("COM1"));

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, [.. opto, .. com1])).ResultCode);
        Assert.Equal(new object[] { 0, 0, 1, 1 }, opto.Concat(com1).Select(x => x.Values[0].Value));

        // Copies RS-485 1's protocol and profile onto the optical port.
        opto[0].Values[0].Value = com1[0].Values[0].Value;
        opto[1].Values[0].Value = com1[1].Values[0].Value;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, opto)).ResultCode);
        Assert.Equal("2", stand.Meter.Objects.Find("0.0.20.0.0.255").Get(2).ToString());
        Assert.Equal((byte)0b0011, stand.Meter.Objects.Find("0.0.135.210.0.255").Get(2));
        opto[0].Values[0].Value = opto[1].Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, opto);

        Assert.Equal(new object[] { 1, 1 }, opto.Select(x => x.Values[0].Value));
    }

    /// <summary>The A+ energy of tariff 0 put on button group 1 reaches the meter as the register's capture and reads back.</summary>
    [Fact]
    public async Task An_energy_frame_of_the_frames_page_is_written_and_reads_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE208");
        await using var _h = host;
        var node = meter.Node("AT_LIB_NODE_DISPLAY_BY_FRAMES");
        // The page is read first, so the frame rows and their choice lists are filled before one
        // is changed.
        await meter.Exchange(node, DeviceActionType.Read);
        var group = node.PageObj!.Groups[0];
        var row = group.Parameters[1].Values[0];

        row.Value = row.Editor!.ValidValues!.OfType<ParameterItem>().Single(x => x.Symbol == "PHT_WAI_T0");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Write)).ResultCode);
        await meter.Exchange(node, DeviceActionType.Read);

        Assert.Equal("PHT_WAI_T0", (group.Parameters[1].Values[0].Value as ParameterItem)?.Symbol);
        var captures = ((GXArray)stand.Meter.Objects.Find("0.0.21.0.2.255").Get(3)).Cast<GXStructure>().ToArray();
        // The second capture entry holds class 3 and the register's six-byte logical name.
        Assert.Equal(3, Convert.ToInt32(captures[1][0]));
        Assert.Equal(new byte[] { 1, 0, 1, 8, 0, 255 }, captures[1][1]);
    }

    [Fact]
    public async Task The_state_rows_show_the_meters_values()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE208");
        await using var _h = host;
        async Task<string[]> Read(string node, params string[] keys)
        {
            var page = meter.Node(node);
            var rows = keys.Select(x => meter.Parameter(page, x)).ToArray();
            Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, rows)).ResultCode);
            return rows.Select(Shown).ToArray();
        }
        // Formatted with the current culture, as the rows show dates.
        string Time(int y, int mo, int d, int h, int mi = 0) => new DateTime(y, mo, d, h, mi, 0).ToString();

        var current = await Read("AT_LIB_NODE_STATE_CURRENT", "AT_CURRENT_EXCHANGE_PORT", "AT_STATE_CURRENT_TARIFF_T1", "AT_STATE_CURRENT_TARIFF_T2", "AT_STATE_CURRENT_TARIFF_T3",
            "AT_LAST_INTERRUPT_VOLTAGE_START_DATE", "AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_START_DATE", "AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_END_DATE", "AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_DURATION");
        Assert.Equal("COM1", current[0]);
        Assert.Contains("07:00", current[1]);
        Assert.Contains("07:00", current[2]);
        // "-" is shown for tariff 3.
        Assert.Equal("-", current[3]);
        Assert.Equal([Time(2026, 1, 9, 20), Time(2025, 11, 3, 6), Time(2025, 11, 3, 18, 30), "45000"], current[4..]);

        Assert.Equal(["7", Time(2026, 1, 2, 9), Time(2025, 6, 1, 12), Time(2026, 1, 1, 0), Time(2026, 1, 3, 10, 30), Time(2025, 7, 1, 8)],
            await Read("AT_LIB_NODE_STATE_GENERAL", "AT_CORRECTION_COUNTER", "AT_LAST_CONFIG_DATE_TIME", "AT_LAST_CALIBRATION_DATE_TIME",
                "AT_LAST_TARIFF_SCHEDULE_ACTIVATION_DATE_TIME", "AT_LAST_TIME_SET_DATE_TIME", "AT_LAST_SOFTWARE_CHANGE_DATE_TIME"));
        // The output status text holds two lines.
        Assert.Equal(2, (await Read("AT_LIB_NODE_STATE_OTHER", "AT_STATE_OUPUT_CURRENT_STATUS"))[0].Split('\n').Length);
        Assert.Equal(["12", "1"], await Read("AT_LIB_NODE_LOAD_MANAGEMENT", "AT_DIO_LOADRELAY1_OPEN_COUNTER_PARAMETER", "AT_DIO_LOADRELAY1_ARBITRATOR_LAST_RESULT_PARAMETER"));
    }

    /// <summary>The CE401's page offers the delayed crimping, the savings block reset and the register monitor's reset as the other types' does.</summary>
    [Fact]
    public async Task The_CE401_service_commands_all_run()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE401");
        await using var _h = host;
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var arbitrator = stand.Meter.Objects.Find("0.0.96.3.20.255");
        var requests = (GXArray)arbitrator.Get(5);
        // Puts a request in place at index 7, so the monitor reset has something to withdraw. It
        // reads "00" afterwards.
        requests[7] = new GXBitString("10");
        arbitrator.Set(5, requests);
        var run = new[] { "AT_COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS", "AT_COMMAND_RESET_SAVINGS_BLOCK", "AT_COMMAND_REGISTER_MONITOR_EVENTS_RESET" }
            .Select(x => meter.Parameter(commands, x)).ToArray();

        // All three commands run in one exchange. Each must still reach Success on its own.
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, run)).ResultCode);

        Assert.All(run, x => Assert.Equal(ParameterExecutionState.Success, x.ExecState));
        Assert.Equal((byte)2, stand.Meter.Objects.Find("0.0.96.51.6.255").Get(2));
        Assert.Equal((byte)1, stand.Meter.Objects.Find("0.0.164.10.7.255").Get(2));
        Assert.Equal("00", ((GXArray)arbitrator.Get(5))[7]!.ToString());
    }

    /// <summary>
    /// Both measuring modules on: the registration writes 13 to the phases linking, reads the phase sequence (2) and
    /// confirms it with 7, and the state page shows both modules on; with module 2 off it stops before writing.
    /// </summary>
    [Fact]
    public async Task The_CE401_measuring_modules_registration_follows_the_block_status()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE401");
        await using var _h = host;
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var registration = meter.Parameter(commands, "AT_COMMAND_MEASURING_MODULES_REGISTRATION");
        var general = meter.Node("AT_LIB_NODE_STATE_GENERAL");
        var modules = new[] { "AT_HIGH_VOLTAGE_DEVICE_MM1_STATE", "AT_HIGH_VOLTAGE_DEVICE_MM2_STATE" }.Select(x => meter.Parameter(general, x)).ToArray();
        var linking = stand.Meter.Objects.Find("0.0.164.180.5.255");

        await meter.Exchange(general, DeviceActionType.Read, modules);
        Assert.All(modules, x => Assert.StartsWith("MM_On_Ok", Shown(x)));
        // The registration runs as a Write, not an Execute. The linking ends at 7, the confirming
        // value.
        await meter.Exchange(commands, DeviceActionType.Write, registration);
        Assert.Equal(ParameterExecutionState.Success, registration.ExecState);
        Assert.Equal((byte)7, linking.Get(2));

        // Linking is cleared, so a write from a registration that stops early would show.
        linking.Set(2, (byte)0, Gurux.DLMS.Enums.DataType.UInt8);
        // Changes the block status so that module 2 reads as on but not OK.
        stand.Meter.Objects.Find("0.0.164.190.0.255").Set(2, (ushort)0x101, Gurux.DLMS.Enums.DataType.UInt16);
        await meter.Exchange(general, DeviceActionType.Read, modules);
        Assert.StartsWith("MM_On_No", Shown(modules[1]));
        await meter.Exchange(commands, DeviceActionType.Write, registration);
        // Expects Failed here, not the FAIL used by the parameter writes.
        Assert.Equal(ParameterExecutionState.Failed, registration.ExecState);
        Assert.Contains(host.Runtime.Log, x => x.Message.Contains("MesMeasuringModulesMissing"));
        Assert.Equal((byte)0, linking.Get(2));
    }
}
