using Gurux.DLMS;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// Commands > other (the shared command page's group of service commands) run against the DLMS stand-in:
/// each command changes the stand-in's object, and a later read shows it.
/// </summary>
public class OtherCommandsTests
{
    /// <summary>
    /// value stays null for commands that take no argument. Both the exchange result and the
    /// command's own ExecState must report success.
    /// </summary>
    private static async Task Run(UiDevice meter, TreeNode commands, string key, object? value = null)
    {
        var command = meter.Parameter(commands, key);
        command.Values[0].Value = value;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, command)).ResultCode);
        Assert.Equal(ParameterExecutionState.Success, command.ExecState);
    }

    [Fact]
    public async Task The_current_capture_the_magnetic_field_clearing_and_the_seals_crimping_of_a_CE401_change_the_stand_in()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE401");
        await using var _h = host;
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var objects = stand.Meter.Objects;

        await Run(meter, commands, "AT_COMMAND_CURRENT_CAPTURE");
        await Run(meter, commands, "AT_COMMAND_CLEARING_MAGNETIC_FIELD");
        await Run(meter, commands, "AT_COMMAND_CRIMP_ELECTRONIC_SEALS");

        Assert.Single((GXArray)objects.Find("1.0.94.7.0.255").Get(2));
        Assert.Equal((byte)0, objects.Find("0.0.96.51.7.255").Get(2));
        Assert.Equal((byte)1, objects.Find("0.0.96.51.6.255").Get(2));
        Assert.DoesNotContain(host.Runtime.Log, x => x.Message.Contains("Log_UnsupportedObject"));
    }

    [Fact]
    public async Task The_delayed_seals_crimping_and_the_savings_block_reset_of_a_CE308_change_the_stand_in()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var _h = host;
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");

        await Run(meter, commands, "AT_COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS");
        await Run(meter, commands, "AT_COMMAND_RESET_SAVINGS_BLOCK");

        Assert.Equal((byte)2, stand.Meter.Objects.Find("0.0.96.51.6.255").Get(2));
        Assert.Equal((byte)1, stand.Meter.Objects.Find("0.0.164.10.7.255").Get(2));
    }

    [Fact]
    public async Task The_initiative_messages_reset_writes_the_flags_chosen()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var _h = host;
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");

        // The two flags go as an array of items. The meter receives their combined bits, 1 | 4 =
        // 5.
        await Run(meter, commands, "AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES",
            new object[] { new ParameterItem("Alarm", "Alarm", "Alarm"), new ParameterItem("Opening", "Opening", "Opening") });

        // Alarm and Opening are flags 0 and 2.
        Assert.Equal(5u, stand.Meter.Objects.Find("0.0.97.98.20.255").Get(2));
    }

    [Fact]
    public async Task The_register_monitor_events_reset_withdraws_the_monitors_request_from_the_load_relays_arbitrator()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE308");
        await using var _h = host;
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var page = meter.Node("AT_LIB_NODE_RELAY_LOAD");
        var monitor = meter.Parameter(page, "AT_RELAY_LOAD_ARBITR_LOCAL_7");
        // Read first, so the later read shows that the reset changed the meter's own state.
        await meter.Exchange(page, DeviceActionType.Read, monitor);
        Assert.Equal(0, monitor.Values[4].Value); // a disconnection requested

        await Run(meter, commands, "AT_COMMAND_REGISTER_MONITOR_EVENTS_RESET");

        await meter.Exchange(page, DeviceActionType.Read, monitor);
        Assert.Equal(2, monitor.Values[4].Value); // no request
    }
}
