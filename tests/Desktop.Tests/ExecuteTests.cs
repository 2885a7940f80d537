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
        var form = new DeviceFormViewModel(host.Vm.Net, (await host.Vm.Net.AddObject("Substation"))!, null) { Caption = "CE307" };
        form.SelectedLibrary = form.Libraries.Single(x => x.Symbol == "DL_UI_CE307");
        form.SelectedVersion = form.Versions.Single(x => x.Symbol == "CE307 (SPODES v4)");
        form.SelectedChannelLibrary = form.ChannelLibraries.Single(x => x.Symbol == "CHAN_TYPE_TCP");
        Assert.True(await DesktopHost.Until(() => form.ChannelPages.Count > 0));
        form.SelectedProtocolLibrary = form.ProtocolLibraries.Single(x => x.Symbol == "PROTO_DLMS");
        var channel = form.ChannelPages.SelectMany(x => x.Parameters).ToList();
        channel.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_ADDRESS").Values[0].Value = "127.0.0.1";
        channel.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_PORT").Values[0].Value = (long)stand.Meter.Port;
        Assert.True(await form.Save());

        var device = host.Vm.Device!;
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == "AT_LIB_NODE_COMMANDS");
        var load = device.SelectedNode.AllParameters.Single(x => x.Symbol == "AT_COMMAND_DIRECT_LOAD_RELAY");
        load.Values[0].Value = 1; // turn off
        load.State = ParameterState.Checked;
        await device.ExecuteCommand.ExecuteAsync(null);

        Assert.True(await DesktopHost.Until(() => Equals(false, stand.Meter.Objects.Find("0.0.96.3.10.255").Get(2))));
    }
}
