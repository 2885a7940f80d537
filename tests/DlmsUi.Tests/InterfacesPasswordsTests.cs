using MeterStandIn;
using Oblatia.AdminTools.DataModel;

namespace DlmsUi.Tests;

/// <summary>
/// The Interfaces page (active communication profile, write without the button, master meter) and the
/// Passwords page (security level and policy, display password, reader and configurator passwords) of the
/// shared DLMS pages, SPODES v4, through the device's driver to the meter stand-in.
/// </summary>
public class InterfacesPasswordsTests
{
    /// <summary>The drivers of CE208 (CE307's device), CE308 and CE401 each list the meter's ports.</summary>
    [Theory, InlineData("CE208"), InlineData("CE308"), InlineData("CE401")]
    public async Task The_interfaces_page_shows_the_active_profile_of_each_port_of_the_meter(string device)
    {
        await using var host = VersionHost.Dlms(device, out _);
        var meter = await host.Open();
        var page = meter.Node("AT_LIB_NODE_INTERFACES");
        var opto = meter.Parameter(page, "AT_INTERFACES_OPTO_ACTIVE_COM_PORT");
        var com1 = meter.Parameter(page, "AT_INTERFACES_COM1_ACTIVE_COM_PORT");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, opto, com1)).ResultCode);

        Assert.Equal(0, opto.Values[0].Value);
        Assert.Equal(1, com1.Values[0].Value);
        Assert.DoesNotContain(host.Runtime.Log, x => x.Message.Contains("Log_UnsupportedObject"));
    }

    [Fact]
    public async Task The_master_meter_mode_and_the_write_without_button_permission_are_read_written_and_read_back()
    {
        await using var host = VersionHost.Dlms("CE308", out var stand);
        var meter = await host.Open();
        var page = meter.Node("AT_LIB_NODE_INTERFACES");
        var master = meter.Parameter(page, "AT_MASTER_METER");
        var button = meter.Parameter(page, "AT_INTERFACES_COM1_WRITE_WITHOUT_BUTTON_LOCK");

        await meter.Exchange(page, DeviceActionType.Read, master, button);
        Assert.Equal([1, 1, 2], master.Values.Select(x => x.Value));
        Assert.Equal(false, button.Values[0].Value);

        master.Values[0].Value = 0;
        master.Values[1].Value = 2;
        master.Values[2].Value = 1;
        button.Values[0].Value = true;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, master, button)).ResultCode);
        master.Values[0].Value = master.Values[1].Value = master.Values[2].Value = button.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, master, button);

        Assert.Equal([0, 2, 1], master.Values.Select(x => x.Value));
        Assert.Equal(true, button.Values[0].Value);
        Assert.Equal((byte)0x14, stand.Meter.Objects.Find("0.0.164.4.1.255").Get(2));
        Assert.Equal((byte)0b0011, stand.Meter.Objects.Find("0.0.164.1.0.255").Get(2));
    }

    [Theory, InlineData("CE208"), InlineData("CE308")]
    public async Task The_passwords_page_reads_the_security_level_policy_and_display_password_and_writes_them_back(string device)
    {
        await using var host = VersionHost.Dlms(device, out var stand);
        var meter = await host.Open();
        var page = meter.Node("AT_LIB_NODE_SECURITY_SETTINGS");
        var level = meter.Parameter(page, "AT_DEVICE_CONFIGURATOR_SECURITY_LEVEL");
        var policy = meter.Parameter(page, "AT_DEVICE_CONFIGURATOR_HIGH_LEVEL_GMAC_SECURITY_POLICY");
        var display = meter.Parameter(page, "AT_INDICATOR_DEVICE_PASSWORD");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, level, policy, display)).ResultCode);
        Assert.Equal(1, level.Values[0].Value);
        Assert.Equal(1, policy.Values[0].Value);
        Assert.Equal("004321", display.Values[0].Value);

        level.Values[0].Value = 0;
        display.Values[0].Value = "654321";
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, level, display)).ResultCode);
        level.Values[0].Value = display.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, level, display);

        Assert.Equal(0, level.Values[0].Value);
        Assert.Equal("654321", display.Values[0].Value);
        Assert.Equal(654321u, stand.Meter.Objects.Find("0.0.164.11.0.255").Get(2));
    }

    /// <summary>
    /// The reader's password is the secret of the Low association (client 32), the configurator's that of the
    /// High one (client 48, the library's default): each written from the page, a new session opens with the
    /// new one and the old one is refused.
    /// </summary>
    [Theory]
    [InlineData("AT_DEVICE_READER_PASSWORD", "87654321", "Low", "32", "12345678")]
    [InlineData("AT_DEVICE_CONFIGURATOR_PASSWORD", "8765432187654321", "High", "48", "1234567812345678")]
    public async Task A_password_written_from_the_passwords_page_opens_the_next_session(string symbol, string password, string authentication, string client, string old)
    {
        await using var host = VersionHost.Dlms("CE308", out _);
        var meter = await host.Open();
        var page = meter.Node("AT_LIB_NODE_SECURITY_SETTINGS");
        var parameter = meter.Parameter(page, symbol);

        parameter.Values[0].Value = password;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, parameter)).ResultCode);
        Assert.Equal(ParameterExecutionState.Success, parameter.ExecState);

        await host.Session.Close();
        host.Session.Stored.ProtocolConfig["DLMS_AUTHENTICATION"] = authentication;
        host.Session.Stored.ProtocolConfig["DLMS_CLIENT_ADDRESS"] = client;
        meter.Device.DeviceData.Session.Password = old;
        Assert.NotEqual(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
        meter.Device.DeviceData.Session.Password = password;
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
    }

    /// <summary>A session password left empty (as the device form stores it) opens the session with the protocol's password.</summary>
    [Fact]
    public async Task An_empty_session_password_opens_the_session_with_the_protocols_password()
    {
        await using var host = VersionHost.Dlms("CE308", out _);
        var meter = host.CreateDevice();
        host.Session.Stored.ProtocolConfig["DLMS_PASSWORD"] = "1234567812345678";
        meter.Device.DeviceData.Session.Password = "";
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
    }
}
