using MeterStandIn;
using Oblatia.AdminTools.DataModel;

namespace DeviceUi.Tests;

/// <summary>
/// The CE901 job through its device UI library (Oblatia.AdminTools.Libs.CE901) over the IEC 61107 text protocol, against the
/// meter stand-in in mode ce901 (password 123456).
/// </summary>
public class Ce901Tests
{
    [Fact]
    public async Task The_general_page_is_read_written_and_read_back()
    {
        // Disposed at the end of the test. The arguments come in pairs of folder and symbol: UI
        // library, device driver, protocol.
        await using var host = new Host("Oblatia.AdminTools.Libs.CE901", "DL_UI_CE901", IecResponder.Ce901(),
            "Oblatia.Hes.Exchanger.Drivers.CE901", "DL_CE_901", "Oblatia.Hes.Exchanger.Drivers.Iec", "PROTO_IEC");
        var meter = host.CreateDevice(null, "123456");
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
        var general = meter.Node("AT_LIB_NODE_CONFIGURATION");
        var parameters = general.AllParameters.ToArray();

        await meter.Exchange(general, DeviceActionType.Read);
        Assert.Equal(["000012345", "111111", "300", "30"], parameters.Select(x => x.Values[0].Value));

        parameters[0].Values[0].Value = "000054321";
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(general, DeviceActionType.Write)).ResultCode);
        // Cleared so the read-back proves the write reached the meter.
        parameters[0].Values[0].Value = null;
        await meter.Exchange(general, DeviceActionType.Read);

        Assert.Equal("000054321", parameters[0].Values[0].Value);
    }

    [Fact]
    public async Task An_address_from_the_number_editor_is_written_with_its_leading_zeros()
    {
        await using var host = new Host("Oblatia.AdminTools.Libs.CE901", "DL_UI_CE901", IecResponder.Ce901(),
            "Oblatia.Hes.Exchanger.Drivers.CE901", "DL_CE_901", "Oblatia.Hes.Exchanger.Drivers.Iec", "PROTO_IEC");
        var meter = host.CreateDevice(null, "123456");
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
        var general = meter.Node("AT_LIB_NODE_CONFIGURATION");
        var address = general.AllParameters.First();

        // A long, as the number editor gives it. It is written and read back as nine digits with
        // its leading zeros kept.
        address.Values[0].Value = 54321L;
        await meter.Exchange(general, DeviceActionType.Write);
        address.Values[0].Value = null;
        await meter.Exchange(general, DeviceActionType.Read);

        Assert.Equal("000054321", address.Values[0].Value);
    }
}
