using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace DeviceUi.Tests;

/// <summary>
/// The CE100 jobs through its device UI library (Oblatia.AdminTools.Libs.CE100) over IEC 62056-21, against the meter stand-in
/// in mode iec62056 (address and password 1231231).
/// </summary>
public class Ce100Tests
{
    private static Host Ce100() => new("Oblatia.AdminTools.Libs.CE100", "DL_UI_CE100", IecResponder.Ce100(),
        "Oblatia.Hes.Exchanger.Drivers.CE100", "DL_CE_100", "Oblatia.Hes.Exchanger.Drivers.Iec62056_21", "PROTO_IEC_62056_21");

    [Fact]
    public async Task The_information_and_current_pages_show_the_meters_values()
    {
        await using var host = Ce100();
        var meter = host.CreateDevice("1231231", "1231231");
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);

        var information = meter.Node("CE100_LIB_NODE_INFORMATION");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(information, DeviceActionType.Read)).ResultCode);
        Assert.Equal(["010012345", "1.03", "3200"], information.AllParameters.Select(x => x.Values[0].Value));

        var current = meter.Node("AT_LIB_NODE_CURRENT_CE100");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(current, DeviceActionType.Read)).ResultCode);
        var read = Assert.Single(((MeasurementPageData)current.PageObj!.Data!).Store);
        // The current page reads exactly one measurement, its physical type and value.
        Assert.Equal(("PHT_WAI", 12345678d), (read.PhysType!.Symbol, read.Value));
    }

    [Fact]
    public async Task The_iec_address_written_on_the_configuration_page_is_read_back()
    {
        await using var host = Ce100();
        var meter = host.CreateDevice("1231231", "1231231");
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
        var configuration = meter.Node("CE100_LIB_NODE_CONFIGURATION");
        var address = Assert.Single(configuration.AllParameters);

        address.Values[0].Value = "7654321";
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(configuration, DeviceActionType.Write)).ResultCode);
        // Cleared so that only the read can put the address back.
        address.Values[0].Value = null;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(configuration, DeviceActionType.Read)).ResultCode);

        Assert.Equal("7654321", address.Values[0].Value);
        Assert.Equal(ParameterExecutionState.Executed, address.ExecState);
    }

    [Fact]
    public async Task A_wrong_password_refuses_the_session()
    {
        await using var host = Ce100();
        var meter = host.CreateDevice("1231231", "1231232");

        Assert.NotEqual(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
        Assert.Equal(DeviceSessionStatus.Offline, host.Session.Status);
        // The refusal is logged as well as reported in the result.
        Assert.Contains(host.Runtime.Log, x => x.Message.Contains("refused the password"));
    }
}
