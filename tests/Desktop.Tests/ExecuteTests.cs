using AdminTools.ViewModels;
using Avalonia.Headless.XUnit;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;

namespace Desktop.Tests;

public class ExecuteTests
{
    /// <summary>The toolbar's Execute runs the checked commands of the chosen page: a CE307's load relay off from its commands page.</summary>
    [AvaloniaFact]
    public async Task ExecuteRunsTheCheckedRelayCommandOfTheCommandsPage()
    {
        var stand = new DlmsResponder("CE307");
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var device = await host.AddMeterOnTcp("DL_UI_CE307", "CE307 (SPODES v4)", "PROTO_DLMS", stand.Meter.Port);
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == "AT_LIB_NODE_COMMANDS");
        var load = device.SelectedNode.AllParameters.Single(x => x.Symbol == "AT_COMMAND_DIRECT_LOAD_RELAY");
        load.Values[0].Value = 1; // turn off
        load.State = ParameterState.Checked;
        await device.ExecuteCommand.ExecuteAsync(null);

        Assert.True(await DesktopHost.Until(() => Equals(false, stand.Meter.Objects.Find("0.0.96.3.10.255").Get(2))));
    }
}
