using Gurux.DLMS;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace DlmsUi.Tests;

/// <summary>
/// The LCD indication order "Other" page (display conditions, backlight mode, display times, button inactivity
/// time), each device in its SPODES v4 version on a TCP channel to the meter stand-in of its type.
/// </summary>
public class LcdOtherTests
{
    /// <summary>
    /// Every row of the page reads the stand-in's values (display conditions decoded by the type's own bit list;
    /// CE210 has no scroll conditions, CE307 the phase sequence sign) and changed rows reach the meter and read back.
    /// </summary>
    [Theory, InlineData("CE210", (ushort)0x20), InlineData("CE307", (ushort)0x140), InlineData("CE308", (ushort)0x40)]
    public async Task The_rows_of_the_other_page_are_read_and_changed_rows_read_back(string device, ushort conditions)
    {
        await using var host = VersionHost.Dlms(device, out var stand);
        var meter = await host.Open();
        var node = meter.Node("AT_LIB_NODE_INDICATION_OTHER");
        var rows = node.AllParameters.Where(x => !x.Symbol.StartsWith("AT_INDICATION_IN_BATTERY_MODE_")).ToArray();
        object? Shown(Parameter row) => row.Values[0].Value is ParameterItem item ? item.Value : row.Values[0].Value?.ToString();
        var expected = new Dictionary<string, string>
        {
            ["AT_INDICATION_OPERATION_MODE_WHEN_BUTTON_INACTIVITY_PARAMETER"] = "1",
            ["AT_INDICATION_TIME_IN_AUTOSCROLL_MODE_PARAMETER"] = "10",
            ["AT_INDICATION_SPODES_AUTOSCROLL_ENABLE_PARAMETER"] = "1",
            ["AT_INDICATION_SPODES_BUTTON_SCROLL_ENABLE_PARAMETER"] = "0",
            ["AT_INDICATION_INDICATOR_BACKLIGHT_PARAMETER"] = "1",
            ["AT_INDICATION_POWER_QUALITY_INDICATOR_PARAMETER"] = "1",
            ["AT_INDICATION_PHASE_SEQUENCE_ERROR_INDICATOR_PARAMETER"] = "0",
            ["AT_INDICATION_BUTTON_INACTIVITY_TIME_PARAMETER"] = "60",
            ["AT_INDICATION_TIME_WITHOUT_POWER_MODE_PARAMETER"] = "15",
        };

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read, rows)).ResultCode);
        Assert.All(rows, x => Assert.Equal(expected[x.Symbol], Shown(x)));

        foreach (var row in rows)
        {
            var value = row.Values[0];
            value.Value = value.Editor?.ValidValues?.OfType<ParameterItem>().Last(x => x.Value != expected[row.Symbol])
                ?? (object)(byte)(byte.Parse(expected[row.Symbol]) + 5);
        }
        var written = rows.ToDictionary(x => x.Symbol, Shown);
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Write, rows)).ResultCode);
        foreach (var row in rows) row.Values[0].Value = null;
        await meter.Exchange(node, DeviceActionType.Read, rows);

        Assert.All(rows, x => Assert.Equal(written[x.Symbol], Shown(x)));
        Assert.Equal(conditions, stand.Meter.Objects.Find("0.0.164.10.6.255").Get(2));
        Assert.Equal((byte)0x02, stand.Meter.Objects.Find("0.0.96.4.1.255").Get(2));
        Assert.Equal([(byte)15, (byte)20], ((GXStructure)stand.Meter.Objects.Find("0.0.164.10.4.255").Get(2)).Cast<byte>());
        Assert.Equal((byte)65, stand.Meter.Objects.Find("0.0.96.5.133.255").Get(2));
    }
}
