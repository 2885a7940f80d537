using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Exchange;

namespace DlmsUi.Tests;

/// <summary>
/// The LCD indication order pages (display by frames, the battery-mode display set) and the initiative
/// messages' current status filter, each device in its SPODES v4 version on a TCP channel to the meter
/// stand-in of its type (a CE310's is a CE308).
/// </summary>
public class IndicationInitiativeTests
{
    [Fact]
    public async Task The_battery_mode_display_set_of_a_CEx07_meter_is_read_and_a_changed_set_reads_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE207");
        // Tuple deconstruction cannot take await using, so the host is disposed through a separate
        // discard variable.
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_INDICATION_OTHER");
        // The rows are picked by their x07 symbol prefix, and Shown finds a single row by its
        // suffix.
        var set = page.AllParameters.Where(x => x.Symbol.StartsWith("AT_INDICATION_IN_BATTERY_MODE_x07_")).ToArray();
        bool? Shown(string item) => (bool?)set.Single(x => x.Symbol.EndsWith("_" + item)).Values[0].Value;

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, set)).ResultCode);
        Assert.Equal([true, true, false], [Shown("Wai"), Shown("ClockDateTime"), Shown("MeterSerialNumber")]);

        set.Single(x => x.Symbol.EndsWith("_Wai")).Values[0].Value = false;
        set.Single(x => x.Symbol.EndsWith("_MeterSerialNumber")).Values[0].Value = true;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, set)).ResultCode);
        // Every row is cleared, so each value checked below comes from the read.
        foreach (var p in set) p.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, set);

        Assert.Equal([false, true, true], [Shown("Wai"), Shown("ClockDateTime"), Shown("MeterSerialNumber")]);
        Assert.Equal((ushort)0x50, stand.Meter.Objects.Find("0.0.164.10.3.255").Get(2));
    }

    [Fact]
    public async Task The_current_status_filter_of_initiative_messages_is_read_and_a_changed_filter_reads_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_INITIATIVE_OUTPUT_FILTER");
        // The rows' symbols carry the event's name as the page spells it.
        Parameter Message(string name) => meter.Parameter(page, $"AT_PUSH_MESS_{Enum.Parse<InitiativeOutputCurrentState>(name)}");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);
        Assert.Equal([true, true, true, false], new[] { "SELF_DIAGNOSTIC_LOG_EVENT", "TERMINAL_COVER_OPEN", "CASE_OPEN", "VOLTAGE_INTERRUPTION" }.Select(x => Message(x).Values[0].Value));

        Message("CASE_OPEN").Values[0].Value = false;
        Message("VOLTAGE_INTERRUPTION").Values[0].Value = true;
        // No parameter list is given, so every row of the page is written, including the unchanged
        // ones.
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write)).ResultCode);
        Message("VOLTAGE_INTERRUPTION").Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read);

        Assert.Equal([false, true], new[] { "CASE_OPEN", "VOLTAGE_INTERRUPTION" }.Select(x => Message(x).Values[0].Value));
        Assert.Equal(0x13u, stand.Meter.Objects.Find("0.0.97.98.10.255").Get(2));
    }
}
