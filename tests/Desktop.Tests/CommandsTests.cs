using System.Net;
using System.Net.Sockets;
using AdminTools.ViewModels;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.VisualTree;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;

namespace Desktop.Tests;

/// <summary>
/// Commands of a CE805M (added in the window on TCP to the bisync stand-in, admin/12345678): a page's
/// own button, a node's command and a page's write, run as jobs.
/// </summary>
public class CommandsTests
{
    private static async Task<DeviceViewModel> AddCe805m(DesktopHost host, CancellationToken stop)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        _ = new TcpHost(new IPEndPoint(IPAddress.Loopback, port), new BiSyncResponder()).RunAsync(stop);
        var device = await host.AddMeterOnTcp("DL_UI_CE805M", null, "PROTO_BISYNC", port);
        (device.Device.Data.Session.UserName, device.Device.Data.Session.Password) = ("admin", "12345678");
        return device;
    }

    private static Task<bool> JobsDone(DesktopHost host, int seconds = 30) => DesktopHost.Until(() =>
        host.Vm.Jobs.Jobs.Count > 0 && host.Vm.Jobs.Jobs.All(x => x.Status is not (AtJobStatus.Scheduled or AtJobStatus.Running)), seconds);

    /// <summary>
    /// A data page's ReadSn button (Current) fills the page's meter list with the serial numbers of
    /// the unit's meters.
    /// </summary>
    [AvaloniaFact]
    public async Task ACE805MDataPagesReadSnFillsItsMeterListWithTheUnitsSerialNumbers()
    {
        using var stop = new CancellationTokenSource();
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var device = await AddCe805m(host, stop.Token);
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == "AT_LIB_NODE_CURRENT");
        var layout = ((MeasurementPageData)device.SelectedPage!.Data!).PrimaryLayout;
        var readSn = layout.Children.OfType<AtPushButton>().First();

        readSn.Clicked!(readSn, EventArgs.Empty);

        Assert.True(await JobsDone(host));
        Assert.All(host.Vm.Jobs.Jobs, x => Assert.Equal(AtJobStatus.Complete, x.Status));
        var meters = layout.Children.OfType<ParameterValue>().Single(x => x.Symbol == "SERIAL_NUMBER_CATEGORY");
        Assert.Equal(["011234567", "011234568", "011234569"], meters.Editor!.ValidValues!.Cast<MeasurementDataTag>().Select(x => x.Caption));
    }

    /// <summary>
    /// A relay page's ReadSn button (relay state, relay control) fills the page's meter list with the
    /// serial numbers of the unit's meters, and the job sends no relay command.
    /// </summary>
    [AvaloniaTheory]
    [InlineData("1AT_LIB_NODE_READ_RELAY_STATE_PAGE")]
    [InlineData("2AT_LIB_NODE_RELAY_CONTROL_PAGE")]
    public async Task ACE805MRelayPagesReadSnFillsItsMeterListWithTheUnitsSerialNumbers(string symbol)
    {
        using var stop = new CancellationTokenSource();
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var device = await AddCe805m(host, stop.Token);
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == symbol);
        static IEnumerable<IDrawableWidget> All(IDrawableWidget widget) => widget is ILayout layout ? [widget, .. layout.Children.SelectMany(All)] : [widget];
        var panel = ((CommonPageData)device.SelectedPage!.Data!).Toolbar.Values.SelectMany(All).OfType<ILayout>().Single(x => (string?)x.Tag == "inputWithButtonStackPanel");
        var readSn = panel.Children.OfType<AtPushButton>().Single();

        readSn.Clicked!(readSn, EventArgs.Empty);

        Assert.True(await JobsDone(host));
        Assert.All(host.Vm.Jobs.Jobs, x => Assert.Equal(AtJobStatus.Complete, x.Status));
        var meters = (ParameterValue)panel.Children[0];
        Assert.Equal(["011234567", "011234568", "011234569"], meters.Editor!.ValidValues!.Cast<string>().Select(x => x.Split("_")[^1]));
    }

    /// <summary>
    /// The configuration node shows its Apply command; it runs after its dialog is confirmed, and the
    /// unit takes it; a cancelled dialog runs nothing.
    /// </summary>
    [AvaloniaFact]
    public async Task ACE805MsApplyConfigurationRunsAfterItsDialog()
    {
        using var stop = new CancellationTokenSource();
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var device = await AddCe805m(host, stop.Token);
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == "AT_LIB_NODE_CONFIGURATION");
        void Click(string text) => host.Window.GetVisualDescendants().OfType<Button>().First(x => x.Content is string s && s == text || x.Content is TextBlock { Text: var t } && t == text)
            .RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        host.Window.UpdateLayout();

        Click(device.SelectedNode.Commands.Single().Caption);
        Assert.True(host.Vm.OverlayManager.IsVisible);
        Click(AdminTools.Common.Strings.Cancel);
        Assert.Empty(host.Vm.Jobs.Jobs);

        Click(device.SelectedNode.Commands.Single().Caption);
        Click(AdminTools.Common.Strings.Ok);
        Assert.True(await JobsDone(host, 40));
        Assert.Equal(AtJobStatus.Complete, Assert.Single(host.Vm.Jobs.Jobs).Status);
    }

    /// <summary>
    /// An empty entry in a number field with limits (the unit's address, 1..254) is refused as a number outside
    /// them is: the address read stays and is written, and after the write or a read the field shows it again;
    /// 12 is written and read back.
    /// </summary>
    [AvaloniaFact]
    public async Task AnEmptyAddressIsRefusedAndAValidOneIsWrittenAndReadBack()
    {
        using var stop = new CancellationTokenSource();
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var device = await AddCe805m(host, stop.Token);
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == "AT_LIB_NODE_GENERAL_PARAMETERS_PAGE");
        var address = device.SelectedNode.AllParameters.Single(x => x.Symbol == "REG_USPD_ADDR");
        address.State = ParameterState.Checked;
        async Task<object?> Exchanged(params DeviceActionType[] actions)
        {
            foreach (var action in actions)
            {
                var jobs = host.Vm.Jobs.Jobs.Count;
                await device.Exchange(action);
                Assert.True(await DesktopHost.Until(() => host.Vm.Jobs.Jobs.Count > jobs) && await JobsDone(host));
            }
            return address.Values[0].Value?.ToString();
        }
        var read = await Exchanged(DeviceActionType.Read);
        host.Window.UpdateLayout();
        var box = host.Window.GetVisualDescendants().OfType<TextBox>().Single(x => x.DataContext == (object)address.Values[0]);
        void Type(string text)
        {
            box.Focus();
            box.Text = text;
            host.Window.GetVisualDescendants().OfType<TextBox>().First(x => x != box && x.IsEffectivelyVisible).Focus();
            Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        }

        foreach (var action in new[] { DeviceActionType.Write, DeviceActionType.Read })
        {
            Type("");
            Assert.NotEmpty(DataValidationErrors.GetErrors(box)!);
            // The write sends the address held and the read gives it again: the field shows it, with no error.
            Assert.Equal(read, await Exchanged(action));
            Avalonia.Threading.Dispatcher.UIThread.RunJobs();
            Assert.Equal((read?.ToString(), false), (box.Text, DataValidationErrors.GetHasErrors(box)));
        }

        Type("12");
        Assert.Equal("12", await Exchanged(DeviceActionType.Write, DeviceActionType.Read));
    }
}
