using System.Net;
using System.Net.Sockets;
using AdminTools.Common.Shell;
using AdminTools.Panels.NetTree;
using AdminTools.ViewModels;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.Application.Features.Protocols;
using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.PluginShell;

namespace Desktop.Tests;

public class DeviceFormTests
{
    [AvaloniaFact]
    public async Task TheDeviceLibraryChoiceShowsTheLibrarysNameAndSymbol()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var netObject = await host.Vm.Net.AddObject("Substation");
        var form = new DeviceFormViewModel(host.Vm.Net, netObject!, null);
        form.SelectedLibrary = form.Libraries.Single(x => x.Symbol == "DL_UI_CE100");
        var window = new Window { Content = NetForms.DeviceForm(form) };
        window.Show();
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();

        // The library combo is found by its selected item, not by name.
        var combo = window.GetVisualDescendants().OfType<ComboBox>().First(x => x.SelectedItem == form.SelectedLibrary);
        var shown = combo.GetVisualDescendants().OfType<TextBlock>().Select(x => x.Text).ToList();
        // The library is shown as "Name (SYMBOL)".
        Assert.Contains($"{form.SelectedLibrary.Name} (DL_UI_CE100)", shown);
    }

    [AvaloniaFact]
    public async Task SaveRefusesChannelSettingsThatFailTheirChecksAndNamesThem()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var (netObject, form) = await NewCe100OnTcp(host);
        var settings = form.ChannelPages.SelectMany(x => x.Parameters).ToList();
        // 256 is out of range for an IPv4 octet, and 99999 is above the largest TCP port, 65535.
        // Both checks must fail.
        settings.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_ADDRESS").Values[0].Value = "127.0.0.256";
        settings.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_PORT").Values[0].Value = 99999L;

        Assert.False(await form.Save());

        // A refused save adds no device to the object.
        Assert.Empty(netObject.NetDevices);
        // The status bar names both failing settings in one message, address first.
        Assert.Equal("Parameters with errors: SettingIPAddress, SettingPort", ((StatusBarAccessor)host.Services.GetRequiredService<IStatusBarAccessor>()).Message);
    }

    /// <summary>
    /// The channels and protocols the form makes for a new device are kept only with it: another choice
    /// deletes the one made before, Cancel the rest; the Channels tab lists none, also after a restart.
    /// </summary>
    [AvaloniaFact]
    public async Task AChangedChoiceOrCancelInTheFormLeavesNoChannelOrProtocolStored()
    {
        using var data = new DesktopHost.DataDir();
        await using (var host = await DesktopHost.Start(data.Path))
        {
            var form = new DeviceFormViewModel(host.Vm.Net, (await host.Vm.Net.AddObject("Substation"))!, null);
            form.SelectedLibrary = form.Libraries.Single(x => x.Symbol == "DL_UI_CE308");
            form.SelectedChannelLibrary = form.ChannelLibraries.Single(x => x.Symbol == "CHAN_TYPE_TCP");
            form.SelectedProtocolLibrary = form.ProtocolLibraries.First();
            // Waits for the TCP channel to exist before switching. Otherwise the switch would have
            // nothing made earlier to delete.
            Assert.True(await DesktopHost.Until(() => form.Channel is not null));
            form.SelectedChannelLibrary = form.ChannelLibraries.Single(x => x.Symbol == "CHAN_TYPE_RS232");
            Assert.True(await DesktopHost.Until(() => form.Protocol is not null && form.Channel?.Data?.DirectoryLibFs.Symbol == "CHAN_TYPE_RS232"));
            // Only the RS232 channel is listed, so the TCP one was deleted by the switch.
            Assert.True(await DesktopHost.Until(() => host.Vm.Channels.Channels.SequenceEqual([form.Channel!])));

            await form.Cancel();

            Assert.True(await DesktopHost.Until(() => host.Vm.Channels.Channels.Count == 0));
            // Cancel also removes the protocol the form made.
            Assert.Empty(host.Services.GetRequiredService<AtNetExchangeProtocolLibraryStore>().Values);
        }
        // A second start on the same folder checks what was actually stored, not only what is in
        // memory.
        await using (var host = await DesktopHost.Start(data.Path))
            Assert.Empty(host.Vm.Channels.Channels);
    }

    [AvaloniaFact]
    public async Task CancelAfterARefusedSaveLeavesTheDeviceAndItsChannelAsStored()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var (netObject, add) = await NewCe100OnTcp(host);
        add.Caption = "Meter";
        Assert.True(await add.Save());
        var device = netObject.NetDevices.Single();
        // The new caption and password are only in the form. After the refused save and Cancel
        // they must not reach the device.
        var form = new DeviceFormViewModel(host.Vm.Net, netObject, device) { Caption = "Renamed", SessionPassword = "0" };
        var address = form.ChannelPages.SelectMany(x => x.Parameters).Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_ADDRESS").Values[0];
        // Snapshot of the stored address and password, taken before anything is edited.
        var stored = (address.Value, device.Data.Session!.Password);
        // An address with three parts is refused. The update is flagged as a user's edit, as the
        // editor reports one.
        address.Value = "300.1.1";
        address.TriggerValueUpdated(new() { IsUserValueUpdate = true });

        Assert.False(await form.Save());
        await form.Cancel();

        Assert.Equal("Meter", device.Caption);
        Assert.Equal(stored, (address.Value, device.Data.Session!.Password));
    }

    [AvaloniaFact]
    public async Task CancelWithNothingChangedKeepsTheOpenChannelOpen()
    {
        // Port 0 lets the OS choose a free port. The listener never accepts, but the OS completes
        // the connection on a listening socket, so the channel counts as connected.
        using var meter = new TcpListener(IPAddress.Loopback, 0);
        meter.Start();
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var (netObject, add) = await NewCe100OnTcp(host);
        var settings = add.ChannelPages.SelectMany(x => x.Parameters).ToList();
        settings.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_ADDRESS").Values[0].Value = "127.0.0.1";
        settings.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_PORT").Values[0].Value = (long)((IPEndPoint)meter.LocalEndpoint).Port;
        Assert.True(await add.Save());
        var channel = ((AtNetDeviceImpl)netObject.NetDevices.Single()).Channel!;
        await host.Vm.Core.OpenChannel(channel);
        Assert.Equal(ConnectionStates.Connected, channel.ConnectionState);

        // A form opened and cancelled with nothing changed must not rebuild and reopen the
        // channel.
        await new DeviceFormViewModel(host.Vm.Net, netObject, netObject.NetDevices.Single()).Cancel();

        Assert.Equal(ConnectionStates.Connected, channel.ConnectionState);
    }

    [AvaloniaFact]
    public async Task ASaveOrCancelThatRebuildsTheChannelOfADeviceInSessionClosesTheSession()
    {
        using var stop = new CancellationTokenSource();
        var port = FreePort();
        _ = new MeterStandIn.TcpHost(new IPEndPoint(IPAddress.Loopback, port), MeterStandIn.IecResponder.Ce100()).RunAsync(stop.Token);
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var (netObject, add) = await NewCe100OnTcp(host);
        Tcp(add, "127.0.0.1", port);
        add.SessionPassword = "1231231";
        Assert.True(await add.Save());
        var device = (AtNetDeviceImpl)netObject.NetDevices.Single();

        await host.Vm.Core.OpenSession(device);
        Assert.True(await DesktopHost.Until(() => device.Session?.Status == DeviceSessionStatus.Online));
        var form = new DeviceFormViewModel(host.Vm.Net, netObject, device);
        // The refused save and the Cancel that restores the stored channel rebuild it, and that
        // must end the open session.
        Tcp(form, "300.1.1", port);
        Assert.False(await form.Save());
        await form.Cancel();
        Assert.Equal(DeviceSessionStatus.Offline, device.Session!.Status);

        await host.Vm.Core.OpenSession(device);
        Assert.True(await DesktopHost.Until(() => device.Session?.Status == DeviceSessionStatus.Online));
        form = new DeviceFormViewModel(host.Vm.Net, netObject, device);
        // A valid save to another port rebuilds the channel too. Nothing needs to listen there.
        Tcp(form, "127.0.0.1", FreePort());
        Assert.True(await form.Save());
        Assert.Equal(DeviceSessionStatus.Offline, device.Session!.Status);
    }

    private static void Tcp(DeviceFormViewModel form, string address, int port)
    {
        var settings = form.ChannelPages.SelectMany(x => x.Parameters).ToList();
        // The port is boxed as a long, the type the port setting takes.
        foreach (var (symbol, value) in new (string, object)[] { ("CHAN_TYPE_TCP_OP_IP_ADDRESS", address), ("CHAN_TYPE_TCP_OP_IP_PORT", (long)port) })
        {
            var setting = settings.Single(x => x.Symbol == symbol).Values[0];
            setting.Value = value;
            // Flagged as a user's edit, as the editor reports one.
            setting.TriggerValueUpdated(new() { IsUserValueUpdate = true });
        }
    }

    private static int FreePort()
    {
        using var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    /// <summary>The form of a new CE100 on a TCP channel, in a new object.</summary>
    private static async Task<(AtNetObject, DeviceFormViewModel)> NewCe100OnTcp(DesktopHost host)
    {
        var netObject = (await host.Vm.Net.AddObject("Substation"))!;
        var form = new DeviceFormViewModel(host.Vm.Net, netObject, null);
        form.SelectedLibrary = form.Libraries.Single(x => x.Symbol == "DL_UI_CE100");
        form.SelectedChannelLibrary = form.ChannelLibraries.Single(x => x.Symbol == "CHAN_TYPE_TCP");
        // The channel is made after the library is chosen, not at once.
        Assert.True(await DesktopHost.Until(() => form.Channel != null));
        return (netObject, form);
    }
}
