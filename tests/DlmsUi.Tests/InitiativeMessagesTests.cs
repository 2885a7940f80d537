using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;

namespace DlmsUi.Tests;

/// <summary>
/// The initiative messages pages 1-3 (push setups 0.b.25.9.0.255 and their output causes), each device in its SPODES v4
/// version on a TCP channel to the meter stand-in of its type (a CE210 also shows the delivery method).
/// </summary>
public class InitiativeMessagesTests
{
    /// <summary>
    /// A parameter can hold several values. The window parameters keep the month in [2], the
    /// every-month flag in [3] and the time in [6].
    /// </summary>
    private static object? Value(UiDevice meter, TreeNode page, string key, int index = 0) => meter.Parameter(page, key).Values[index].Value;

    /// <summary>
    /// The object flags of one push share a RelationKey, one parameter per flag.
    /// </summary>
    private static Parameter[] Objects(TreeNode page, int push) => page.AllParameters.Where(x => x.RelationKey == $"AT_PUSH_{push}_OBJECTS").ToArray();

    /// <summary>
    /// One flag, found by the symbol AT_PUSH_{push}_{flag}.
    /// </summary>
    private static Parameter Object(TreeNode page, int push, InitiativeMessageObjects flag) => page.AllParameters.Single(x => x.Symbol == $"AT_PUSH_{push}_{flag}");

    [Theory, InlineData("CE208"), InlineData("CE210")]
    public async Task A_push_page_reads_the_meters_settings_objects_repetitions_and_window(string device)
    {
        // The third value is the responder, whose objects the tests read and change directly.
        var (host, meter, _) = await VersionHost.OpenDlms(device);
        await using var __ = host;
        var page = meter.Node("AT_LIB_NODE_INITIATIVE_MESSAGES_1");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);

        Assert.Equal((int)InitiativeMessagesOutputCause.EmergencySituation, Value(meter, page, "AT_PUSH_1_OUTPUT_MESSAGE_REASON"));
        Assert.Equal(3, Value(meter, page, "AT_PUSH_1_CLIENT_NAME"));
        // Only CE210 shows the delivery method. It is an item whose Value is the enum number as
        // text.
        if (device == "CE210")
            Assert.Equal(((int)TransportServiceType.Hdlc).ToString(), (Value(meter, page, "AT_PUSH_1_DELIVERY_METHOD") as ParameterItem)?.Value);
        // The repetition settings read as ushort, not int.
        Assert.Equal([(ushort)3, (ushort)30, (ushort)10, (ushort)2, (ushort)600],
            new[] { "TRANSMISSION_REPETITIONS_NUMBER", "PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL", "REPETITION_DELAY_MIN", "REPETITION_DELAY_EXPONENTA", "REPETITION_DELAY_MAX" }
                .Select(x => Value(meter, page, "AT_PUSH_1_" + x)));
        Assert.Equal(new TimeOnly(8, 0), Value(meter, page, "AT_PUSH_1_DELIVERY_MESSAGE_TIME_START", 6));
        Assert.Equal(new TimeOnly(20, 0), Value(meter, page, "AT_PUSH_1_DELIVERY_MESSAGE_TIME_END", 6));
        var ticked = Objects(page, 1).Where(x => x.Values[0].Value is true).Select(x => x.Symbol).Order();
        Assert.Equal(new[] { InitiativeMessageObjects.ObjectList, InitiativeMessageObjects.EventSource, InitiativeMessageObjects.SerialNumber }
            .Select(x => $"AT_PUSH_1_{x}").Order(), ticked);
    }

    [Fact]
    public async Task Changed_objects_list_cause_repetitions_and_delay_of_push_2_read_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE307");
        await using var __ = host;
        var page = meter.Node("AT_LIB_NODE_INITIATIVE_MESSAGES_2");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);

        // EventSource is unticked and DeviceType ticked, so three flags stay on.
        Object(page, 2, InitiativeMessageObjects.EventSource).Values[0].Value = false;
        Object(page, 2, InitiativeMessageObjects.DeviceType).Values[0].Value = true;
        meter.Parameter(page, "AT_PUSH_2_OUTPUT_MESSAGE_REASON").Values[0].Value = (int)InitiativeMessagesOutputCause.PowerInterruption;
        meter.Parameter(page, "AT_PUSH_2_TRANSMISSION_REPETITIONS_NUMBER").Values[0].Value = 7;
        meter.Parameter(page, "AT_PUSH_2_REPETITION_DELAY_MAX").Values[0].Value = 900;
        // Both delays and all object flags are written, including the unchanged ones, so the meter
        // gets the whole set.
        var written = new[] { "AT_PUSH_2_OUTPUT_MESSAGE_REASON", "AT_PUSH_2_TRANSMISSION_REPETITIONS_NUMBER", "AT_PUSH_2_REPETITION_DELAY_MIN",
            "AT_PUSH_2_REPETITION_DELAY_EXPONENTA", "AT_PUSH_2_REPETITION_DELAY_MAX" }.Select(x => meter.Parameter(page, x)).Concat(Objects(page, 2)).ToArray();
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, written)).ResultCode);
        // The values are cleared, so the read-back shows what the meter holds and not values left
        // over from the write.
        foreach (var p in written) p.Values[0].Value = null;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);

        Assert.Equal((int)InitiativeMessagesOutputCause.PowerInterruption, Value(meter, page, "AT_PUSH_2_OUTPUT_MESSAGE_REASON"));
        Assert.Equal([(ushort)7, (ushort)10, (ushort)900], new[] { "TRANSMISSION_REPETITIONS_NUMBER", "REPETITION_DELAY_MIN", "REPETITION_DELAY_MAX" }.Select(x => Value(meter, page, "AT_PUSH_2_" + x)));
        var ticked = Objects(page, 2).Where(x => x.Values[0].Value is true).Select(x => x.Symbol).Order();
        Assert.Equal(new[] { InitiativeMessageObjects.ObjectList, InitiativeMessageObjects.SerialNumber, InitiativeMessageObjects.DeviceType }
            .Select(x => $"AT_PUSH_2_{x}").Order(), ticked);
        // Three ticked flags give three entries in attribute 2 of push 2 on the meter.
        Assert.Equal(3, ((Gurux.DLMS.GXArray)stand.Meter.Objects.Find("0.1.25.9.0.255").Get(2)).Count);
    }

    /// <summary>A window read with a month after an every-month one shows that month and is written with it.</summary>
    [Fact]
    public async Task A_window_with_a_month_read_after_an_every_month_one_is_written_with_its_month()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE208");
        await using var __ = host;
        var page = meter.Node("AT_LIB_NODE_INITIATIVE_MESSAGES_1");
        var window = new[] { "START", "END" }.Select(x => meter.Parameter(page, "AT_PUSH_1_DELIVERY_MESSAGE_TIME_" + x)).ToArray();
        // The first read gives the every-month window ([3] true).
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, window)).ResultCode);
        Assert.Equal(true, window[0].Values[3].Value);

        // March, 8:00-20:00, any year and day.
        Gurux.DLMS.GXDateTime March(int hour) => new(new DateTime(2000, 3, 1, hour, 0, 0)) { Skip = Gurux.DLMS.Enums.DateTimeSkips.Year
            | Gurux.DLMS.Enums.DateTimeSkips.Day | Gurux.DLMS.Enums.DateTimeSkips.DayOfWeek | Gurux.DLMS.Enums.DateTimeSkips.Deviation | Gurux.DLMS.Enums.DateTimeSkips.Status };
        var push = stand.Meter.Objects.Find("0.0.25.9.0.255");
        // A window limited to March is set on the meter directly, without the page.
        push.Set(4, new Gurux.DLMS.GXArray { new Gurux.DLMS.GXStructure { March(8), March(20) } });
        await meter.Exchange(page, DeviceActionType.Read, window);
        var march = window[0].Values[2].Value;
        Assert.Equal(false, window[0].Values[3].Value);
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, window)).ResultCode);
        // Month and flag are cleared, so the read-back proves the write kept March.
        window[0].Values[2].Value = window[0].Values[3].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, window);

        Assert.Equal([march, false], window[0].Values.Skip(2).Take(2).Select(x => x.Value));
    }

    /// <summary>The push's port reference (attribute 8) reads as the port whose HDLC setup it names; a port written sets it.</summary>
    [Fact]
    public async Task The_output_port_reads_the_meters_port_and_a_changed_port_reads_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE307");
        await using var __ = host;
        var page = meter.Node("AT_LIB_NODE_INITIATIVE_MESSAGES_1");
        var port = meter.Parameter(page, "AT_PUSH_1_OUTPUT_MESSAGE_PORT");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, port)).ResultCode);
        // The meter starts with COM1.
        Assert.Equal((int)Port.COM1, port.Values[0].Value);

        port.Values[0].Value = (int)Port.OPTO;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, port)).ResultCode);
        port.Values[0].Value = null;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, port)).ResultCode);

        Assert.Equal((int)Port.OPTO, port.Values[0].Value);
        // The written port reaches the meter as its attribute 8 reference.
        Assert.Equal(new byte[] { 0, 0, 22, 0, 0, 255 }, stand.Meter.Objects.Find("0.0.25.9.0.255").Get(8));
    }
}
