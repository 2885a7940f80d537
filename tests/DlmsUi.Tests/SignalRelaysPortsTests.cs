using MeterStandIn;
using Gurux.DLMS;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// The signal relay page's mode, control mode and contact state rows, through
/// the shared DLMS pages of Oblatia.AdminTools.Libs.CEDLMSMeterShared to the meter stand-in (CE308, SPODES v4).
/// </summary>
public class SignalRelaysPortsTests
{
    [Fact]
    public async Task A_signal_relays_mode_and_contact_state_read_and_a_change_written_reads_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_RELAY_SIGNAL_1");
        var mode = meter.Parameter(page, "AT_RELAY_SIGNAL_1_OPERATION_MODE");
        var control = meter.Parameter(page, "AT_RELAY_SIGNAL_1_SPODES_EVENT_CONTROL_MODE");
        var contacts = meter.Parameter(page, "AT_DIO_SIGNALRELAY1_CONTACTSTATE_PARAMETER");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);
        // Mode 9 (constant: contacts closed and opened by command) reads as control (0), no telemetry; control mode 4;
        // contacts of relay 1 (bit 0 of 0b010) open.
        Assert.Equal([0, 0], mode.Values.Select(x => x.Value));
        Assert.Equal(4, control.Values[0].Value);
        Assert.Equal(0, contacts.Values[0].Value);

        mode.Values[0].Value = 2; // by events
        control.Values[0].Value = 2;
        contacts.Values[0].Value = 1;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write)).ResultCode);
        mode.Values[0].Value = control.Values[0].Value = contacts.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read);

        Assert.Equal([2, 0], mode.Values.Select(x => x.Value));
        Assert.Equal(2, control.Values[0].Value);
        Assert.Equal(1, contacts.Values[0].Value);
        Assert.Equal((byte)10, stand.Meter.Objects.Find("0.0.96.4.2.255").Get(2));
        Assert.Equal((byte)0b011, stand.Meter.Objects.Find("0.0.96.4.4.255").Get(2));
        Assert.Equal(new GXEnum(2).Value, ((GXEnum)stand.Meter.Objects.Find("0.1.96.3.10.255").Get(4)).Value);
        Assert.DoesNotContain(host.Runtime.Log, x => x.Message.Contains("Log_UnsupportedObject"));
    }
}
