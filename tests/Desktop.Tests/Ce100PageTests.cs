using System.Net;
using System.Net.Sockets;
using AdminTools.ViewModels;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;

namespace Desktop.Tests;

/// <summary>
/// A CE100 added in the window on TCP to the meter stand-in (IEC 62056-21, address and password 1231231),
/// its pages chosen in the device's tree and read or written with the device's buttons.
/// </summary>
public class Ce100PageTests
{
    /// <summary>
    /// The Main information rows (read-only, in a group that asks for checks) are ticked one by one, and
    /// Read reads the row ticked.
    /// </summary>
    [AvaloniaFact]
    public async Task AMainInformationRowTickedAloneIsRead()
    {
        await using var meter = await Ce100.Start();
        meter.Device.SelectedNode = meter.Node("CE100_LIB_NODE_INFORMATION");
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        meter.Host.Window.UpdateLayout();
        var rows = meter.Host.Window.GetVisualDescendants().OfType<CheckBox>().Where(x => x.DataContext is Parameter).ToList();
        Assert.Equal(3, rows.Count);

        rows[1].IsChecked = true;
        await meter.Done(DeviceActionType.Read);

        var parameters = meter.Device.SelectedPage!.Groups.Single().Parameters;
        Assert.Equal("1.03", parameters[1].Values[0].Value);
        Assert.Equal([ParameterExecutionState.Empty, ParameterExecutionState.Executed, ParameterExecutionState.Empty], parameters.Select(x => x.ExecState));
    }

    /// <summary>
    /// A Write the Main information page refuses leaves the session open: the address written next on the
    /// Configuration page goes in the session, and a Read brings it back.
    /// </summary>
    [AvaloniaFact]
    public async Task AfterARefusedWriteTheAddressIsWrittenInTheSessionAndReadBack()
    {
        await using var meter = await Ce100.Start();
        meter.Device.SelectedNode = meter.Node("CE100_LIB_NODE_INFORMATION");
        await meter.Done(DeviceActionType.Write);

        meter.Device.SelectedNode = meter.Node("CE100_LIB_NODE_CONFIGURATION");
        var address = meter.Device.SelectedPage!.Groups.Single().Parameters.Single();
        (address.Values[0].Value, address.State) = ("1231277", ParameterState.Checked);
        await meter.Done(DeviceActionType.Write);
        address.Values[0].Value = null;
        await meter.Done(DeviceActionType.Read);

        Assert.Equal("1231277", address.Values[0].Value);
    }

    private sealed class Ce100(CancellationTokenSource stop, DesktopHost.DataDir data, DesktopHost host, DeviceViewModel device) : IAsyncDisposable
    {
        public DesktopHost Host => host;
        public DeviceViewModel Device => device;

        public static async Task<Ce100> Start()
        {
            var stop = new CancellationTokenSource();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _ = new TcpHost(new IPEndPoint(IPAddress.Loopback, port), IecResponder.Ce100()).RunAsync(stop.Token);
            var data = new DesktopHost.DataDir();
            var host = await DesktopHost.Start(data.Path);
            return new Ce100(stop, data, host, await host.AddMeterOnTcp("DL_UI_CE100", null, "PROTO_IEC_62056_21", port, "1231231"));
        }

        public TreeNode Node(string symbol) => device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == symbol);

        /// <summary>The chosen node's exchange as a job, until the job is done.</summary>
        public async Task Done(DeviceActionType action)
        {
            var jobs = host.Vm.Jobs.Jobs.Count;
            await device.Exchange(action);
            Assert.True(await DesktopHost.Until(() => host.Vm.Jobs.Jobs.Count > jobs && host.Vm.Jobs.Jobs.All(x => x.Complete.HasValue)));
        }

        public async ValueTask DisposeAsync()
        {
            await host.DisposeAsync();
            data.Dispose();
            stop.Cancel();
            stop.Dispose();
        }
    }
}
