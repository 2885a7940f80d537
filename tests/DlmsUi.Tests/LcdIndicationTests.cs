using Gurux.DLMS;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Cloud.Primitives.Exchange;

namespace DlmsUi.Tests;

/// <summary>
/// The LCD indication order pages (display by frames, display by groups of the CEx08 types, the CEx08
/// battery-mode set of the "Other" page), each device in its SPODES v4 version on a TCP channel to the
/// meter stand-in of its type.
/// </summary>
public class LcdIndicationTests
{
    /// <summary>
    /// The frames page reads each display list of the type (each driver's object list names them) and a
    /// changed button group 1 reaches the meter as captures and reads back.
    /// </summary>
    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308")]
    public async Task The_display_lists_of_the_frames_page_are_read_and_a_changed_list_reads_back(string device)
    {
        var (host, meter, stand) = await VersionHost.OpenDlms(device);
        await using var _ = host;
        var node = meter.Node("AT_LIB_NODE_DISPLAY_BY_FRAMES");
        string[] Rows(Group group) => group.Parameters.Select(x => (x.Values[0].Value as ParameterItem)?.Symbol).OfType<string>().Where(x => x != "None").ToArray();

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read)).ResultCode);
        var groups = node.PageObj!.Groups;
        Assert.Equal(["ST_SERIAL_NUMBER", "ST_FIRMWARE"], Rows(groups[0]));
        Assert.All(groups.Skip(1), x => Assert.Contains("ST_DEVICE_TIME", Rows(x)));

        var time = groups[0].Parameters[1].Values[0].Editor!.ValidValues!.OfType<ParameterItem>().Single(x => x.Symbol == "ST_DEVICE_TIME");
        groups[0].Parameters[1].Values[0].Value = time;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Write)).ResultCode);
        await meter.Exchange(node, DeviceActionType.Read);

        Assert.Equal(["ST_SERIAL_NUMBER", "ST_DEVICE_TIME"], Rows(groups[0]));
        var captures = (GXArray)stand.Meter.Objects.Find("0.0.21.0.2.255").Get(3);
        Assert.Equal([1, 8], captures.Cast<GXStructure>().Select(x => Convert.ToInt32(x[0])));
    }

    /// <summary>
    /// Display by groups (CEx08): the autoscroll set (bit 6 of each group byte) and the button mode
    /// (Group1 bit 5, GroupN bit 4, group number bits 0-3) are read and changed values read back.
    /// </summary>
    [Fact]
    public async Task The_groups_in_autoscroll_and_button_mode_are_read_and_changed_values_read_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var _ = host;
        var node = meter.Node("AT_LIB_NODE_DISPLAY_BY_GROUPS");
        Parameter Row(string list, string item) => meter.Parameter(node, $"AT_INDICATION_IN_GROUP_{list}_{item}");
        object?[] Button(string item) => [Row("BUTTON", item).Values[0].Value, Row("BUTTON", item).Values[1].Value, (Row("BUTTON", item).Values[2].Value as ParameterItem)?.Value];

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read)).ResultCode);
        Assert.Equal([true, true, false], new[] { "CurrentMeasurings", "RtcMeasurings", "EnergyEndDay" }.Select(x => Row("AUTO", x).Values[0].Value));
        Assert.Equal([true, false, "1"], Button("CurrentMeasurings"));
        Assert.Equal([false, false, "2"], Button("RtcMeasurings"));

        Row("AUTO", "RtcMeasurings").Values[0].Value = false;
        Row("BUTTON", "RtcMeasurings").Values[1].Value = true;
        Row("BUTTON", "RtcMeasurings").Values[2].Value = Row("BUTTON", "RtcMeasurings").Values[2].Editor!.ValidValues!.OfType<ParameterItem>().Single(x => x.Value == "5");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Write)).ResultCode);
        foreach (var p in node.AllParameters) foreach (var v in p.Values) v.Value = null;
        await meter.Exchange(node, DeviceActionType.Read);

        Assert.Equal([true, false], new[] { "CurrentMeasurings", "RtcMeasurings" }.Select(x => Row("AUTO", x).Values[0].Value));
        Assert.Equal([false, true, "5"], Button("RtcMeasurings"));
        Assert.Equal((byte)0x15, ((GXStructure)stand.Meter.Objects.Find("0.0.164.10.1.255").Get(2))[9]);
    }

    /// <summary>The battery-mode set of the CEx08 and CEx10 types (bit 7 of each group byte) on the "Other" page.</summary>
    [Theory, InlineData("CE208"), InlineData("CE210")]
    public async Task The_battery_mode_groups_of_a_CEx08_meter_are_read_and_a_changed_set_reads_back(string device)
    {
        var (host, meter, stand) = await VersionHost.OpenDlms(device);
        await using var _ = host;
        var node = meter.Node("AT_LIB_NODE_INDICATION_OTHER");
        var set = node.AllParameters.Where(x => x.Symbol.StartsWith("AT_INDICATION_IN_BATTERY_MODE_x08_")).ToArray();
        object? Shown(string item) => set.Single(x => x.Symbol.EndsWith("_" + item)).Values[0].Value;

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read, set)).ResultCode);
        Assert.Equal([true, false], new[] { "CurrentMeasurings", "RtcMeasurings" }.Select(Shown));

        set.Single(x => x.Symbol.EndsWith("_RtcMeasurings")).Values[0].Value = true;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Write, set)).ResultCode);
        foreach (var p in set) p.Values[0].Value = null;
        await meter.Exchange(node, DeviceActionType.Read, set);

        Assert.Equal([true, true], new[] { "CurrentMeasurings", "RtcMeasurings" }.Select(Shown));
        Assert.Equal((byte)0xC2, ((GXStructure)stand.Meter.Objects.Find("0.0.164.10.1.255").Get(2))[9]);
    }
}
