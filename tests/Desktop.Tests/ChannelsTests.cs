using System.Net;
using System.Net.Sockets;
using AdminTools.Common.Shell;
using Avalonia.Headless.XUnit;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.PluginShell;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Desktop.Tests;

public class ChannelsTests
{
    [AvaloniaFact]
    public async Task TheStatusBarTellsAClosedChannelIsDisconnected()
    {
        // A live listener lets the TCP connect succeed. The system completes the handshake even
        // though nothing calls Accept.
        using var meter = new TcpListener(IPAddress.Loopback, 0);
        meter.Start();
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var channels = host.Vm.Channels;
        channels.NewLibrary = channels.Libraries.Single(x => x.Symbol == "CHAN_TYPE_TCP");
        await channels.Add();
        var parameters = channels.Pages.SelectMany(x => x.Parameters).ToList();
        parameters.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_ADDRESS").Values[0].Value = "127.0.0.1";
        // The port is set as a long, like the other number values in these tests.
        parameters.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_PORT").Values[0].Value = (long)((IPEndPoint)meter.LocalEndpoint).Port;
        await channels.Open();
        var status = (StatusBarAccessor)host.Services.GetRequiredService<IStatusBarAccessor>();

        await channels.Close();

        // The message is the channel caption, a colon, then the disconnected text.
        Assert.Equal($"{channels.Selected!.Caption}: {AdminTools.Common.Strings.Disconnected}", status.Message);
    }

    [AvaloniaFact]
    public async Task AChannelThatDoesNotOpenShowsItsErrorInTheStatusBar()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var channels = host.Vm.Channels;
        channels.NewLibrary = channels.Libraries.Single(x => x.Symbol == "CHAN_TYPE_RS232");
        await channels.Add();
        // A serial port path that does not exist makes Open fail, and the error names the path.
        channels.Pages.SelectMany(x => x.Parameters).Single(x => x.Symbol == "PortName").Values[0].Value = "/dev/no-such-port";
        var status = (StatusBarAccessor)host.Services.GetRequiredService<IStatusBarAccessor>();

        await channels.Open();

        Assert.Equal(Oblatia.AdminTools.DataModel.MessageType.Error, status.MessageType);
        Assert.Contains("/dev/no-such-port", status.Message);
    }

    /// <summary>
    /// Information and warnings a library logs through the program's runtime (a CE841 node's
    /// answer, a CE805M page that failed) show in the status bar, as its errors do.
    /// </summary>
    [AvaloniaFact]
    public async Task InformationAndWarningsALibraryLogsShowInTheStatusBar()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var status = (StatusBarAccessor)host.Services.GetRequiredService<IStatusBarAccessor>();

        host.Services.GetRequiredService<Runtime>().LogInfo("Node 000000000001: 0102");

        // Polled, because the status bar takes the logged message later, not during LogInfo.
        Assert.True(await DesktopHost.Until(() => status.Message == "Node 000000000001: 0102", 5));

        host.Services.GetRequiredService<Runtime>().LogWarning("ErrorReadingPage Meters: Errors_IncorrectNumbersSci");

        Assert.True(await DesktopHost.Until(() => status.Message == "ErrorReadingPage Meters: Errors_IncorrectNumbersSci"
            && status.MessageType == Oblatia.AdminTools.DataModel.MessageType.Warning, 5));
    }

    /// <summary>
    /// An error a library logs stays readable after it: the information it logs in the same moment
    /// (a CE805M whose login failed closes its channel) does not replace it; a later job's does.
    /// </summary>
    [AvaloniaFact]
    public async Task AnErrorALibraryLogsStaysInPlaceOfItsLaterInformationUntilAnotherJob()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var status = (StatusBarAccessor)host.Services.GetRequiredService<IStatusBarAccessor>();

        host.Services.GetRequiredService<Runtime>().LogError("StartSession: ER_SESS_LOGIN");
        host.Services.GetRequiredService<Runtime>().LogInfo("LogMessage_ChannelIsCloseNow");
        // A Background-priority no-op runs after the UI work queued ahead of it, so the status
        // updates are done before the asserts.
        await Avalonia.Threading.Dispatcher.UIThread.InvokeAsync(() => { }, Avalonia.Threading.DispatcherPriority.Background);

        // The information logged right after the error did not replace it.
        Assert.Equal("StartSession: ER_SESS_LOGIN", status.Message);
        Assert.Equal(Oblatia.AdminTools.DataModel.MessageType.Error, status.MessageType);

        // A later job's own information replaces it.
        await host.Vm.Core.ScheduleJob(new Oblatia.AdminTools.DataModel.AtJob(() => "Open session", (_, _) =>
        {
            host.Services.GetRequiredService<Runtime>().LogInfo("LogMessage_ChannelIsOpenNow");
            return Task.CompletedTask;
        }));
        await Avalonia.Threading.Dispatcher.UIThread.InvokeAsync(() => { }, Avalonia.Threading.DispatcherPriority.Background);
        Assert.Equal("LogMessage_ChannelIsOpenNow", status.Message);
    }

    [AvaloniaFact]
    public async Task SaveRefusesASettingThatFailsItsCheckAndStoresNothing()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var channels = host.Vm.Channels;
        channels.NewLibrary = channels.Libraries.Single(x => x.Symbol == "CHAN_TYPE_TCP");
        await channels.Add();
        // Three parts, one above 255: this fails the IP address check.
        channels.Pages.SelectMany(x => x.Parameters).Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_ADDRESS").Values[0].Value = "300.1.1";
        var status = (StatusBarAccessor)host.Services.GetRequiredService<IStatusBarAccessor>();

        await channels.Save();

        Assert.Equal("Parameters with errors: SettingIPAddress", status.Message);
        using var storage = host.Services.GetRequiredService<IAdminToolsStorageFactory>().CreateAdminToolsStorage();
        // The single stored channel still holds its earlier address, so Save wrote nothing.
        Assert.Contains("192.168.2.1", storage.Settings.Values.Single().Settings);
    }
}
