using System.Net;
using System.Net.Sockets;
using Avalonia.Headless.XUnit;
using ClosedXML.Excel;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using MeterStandIn;
using MeterStandIn.Dlms;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.Excel;
using Oblatia.AdminTools.Plugins.PushListener.ViewModels;
using Oblatia.AdminTools.Plugins.PushListener.Views;
using AdminTools.ViewModels;

namespace Plugins.Tests;

/// <summary>
/// A test per job of the two plugins, in the program as it starts (plugins from its Plugins folder,
/// enabled as the Plugins menu does), against the DLMS meter stand-in.
/// </summary>
public class PluginJobsTests
{
    private const string Excel = "EXCEL_PLUGIN";
    private const string Push = "PUSH_LISTENER_PLUGIN";
    /// <summary>
    /// The same logical name serves the meter's object and the push request.
    /// </summary>
    private const string PushSetup = "0.0.25.9.0.255";

    [AvaloniaFact]
    public async Task A_read_page_saved_to_xlsx_holds_the_meters_values()
    {
        using var meter = Ce208Meter();
        await using var host = await PluginsHost.Start(Excel);
        var device = await host.AddCe208(meter.Port);
        await ReadCurrent(device);
        // A unique temp name, deleted in finally whether or not the test passes.
        host.SaveAs = Path.Combine(Path.GetTempPath(), $"page-{Guid.NewGuid():N}.xlsx");
        try
        {
            var saveAll = host.Vm.Ports.TreeNodeTopLevelCommands.RegisteredCommands.OfType<CommandPageSaveToExcel>().First();
            await host.Vm.RunPluginCommand(saveAll, device.SelectedNode);

            // The command does not wait for the file, so the test polls for it.
            Assert.True(await PluginsHost.Until(() => File.Exists(host.SaveAs)));
            using var book = new XLWorkbook(host.SaveAs);
            var texts = Texts(book);
            Assert.Contains("208000001", texts);
            // The number is formatted in the current culture, so its decimal separator matches the
            // text in the cells.
            Assert.Contains(texts, x => x.StartsWith(112.345.ToString()));
            Assert.Contains(texts, x => x.StartsWith(212.345.ToString()));
        }
        finally { File.Delete(host.SaveAs); }
    }

    [AvaloniaFact]
    public async Task A_devices_tabs_saved_to_xlsx_have_a_sheet_per_tab_with_the_read_values()
    {
        using var meter = Ce208Meter();
        await using var host = await PluginsHost.Start(Excel);
        var device = await host.AddCe208(meter.Port);
        await ReadCurrent(device);
        host.SaveAs = Path.Combine(Path.GetTempPath(), $"tabs-{Guid.NewGuid():N}.xlsx");
        try
        {
            var saveTabs = Assert.Single(host.Vm.Ports.NetDeviceCommands.RegisteredCommands.OfType<CommandDeviceTabsSaveToExcel>());
            await host.Vm.RunPluginCommand(saveTabs, host.Vm.Net.SelectedDevice);

            Assert.True(await PluginsHost.Until(() => File.Exists(host.SaveAs)));
            using var book = new XLWorkbook(host.SaveAs);
            // One sheet per visible node, with the same names in the same order.
            Assert.Equal(device.Nodes.Where(x => x.Visible).Select(x => x.Caption), book.Worksheets.Select(x => x.Name));
            Assert.Contains(Texts(book), x => x.StartsWith(112.345.ToString()));
        }
        finally { File.Delete(host.SaveAs); }
    }

    [AvaloniaFact]
    public async Task A_push_by_wrapper_and_by_hdlc_is_confirmed_and_updates_the_device_with_a_notification()
    {
        await using var host = await PluginsHost.Start(Push);
        // No meter listens on this port, so the device gets values only from pushes.
        var device = await host.AddCe208(PluginsHost.FreePort());
        var server = ServerControl(host);
        var port = PluginsHost.FreePort();
        Settings(host, server, port.ToString());
        await server.ToggleServerCommand.ExecuteAsync(null);
        Assert.True(server.IsServerRunning);
        var pushing = PushingMeter();
        // The page data is taken before the pushes so each update can be seen in it.
        var current = (MeasurementPageData)device.Nodes.SelectMany(x => x.Flatten).First(x => x.Symbol == "AT_LIB_NODE_CURRENT").PageObj!.Data!;

        foreach (var (type, energy) in new[] { (InterfaceType.WRAPPER, 123456u), (InterfaceType.HDLC, 124000u) })
        {
            // A different energy for each push shows which push updated the device.
            pushing.Objects.Find("1.0.1.8.0.255")!.Set(2, energy, DataType.UInt32);
            // SendPush blocks, so it runs off the UI thread.
            var confirmation = await Task.Run(() => pushing.SendPush("127.0.0.1", port, PushSetup, type, 16));

            Assert.NotNull(confirmation);
            Assert.Equal(0x10, confirmation[0]);
            Assert.True(await PluginsHost.Until(() => current.Store.Any(x => x.PhysType?.Symbol == "PHT_WAI" && x.Value == energy)), type.ToString());
        }
        // One notification per push, each carrying the serial number.
        Assert.True(await PluginsHost.Until(() => host.Vm.Notifications.Items.Count(x => x.Text.Contains("208000001")) == 2));

        await server.ToggleServerCommand.ExecuteAsync(null);
        Assert.False(server.IsServerRunning);
        // Once stopped, the port refuses connections.
        Assert.Throws<SocketException>(() => new TcpClient().Connect(IPAddress.Loopback, port));
    }

    [AvaloniaFact]
    public async Task A_push_listener_on_a_port_in_use_does_not_start_and_says_so()
    {
        await using var host = await PluginsHost.Start(Push);
        // Holds the port on all addresses, so the listener cannot bind it.
        using var busy = new TcpListener(IPAddress.Any, 0);
        busy.Start();
        var port = ((IPEndPoint)busy.LocalEndpoint).Port;
        var server = ServerControl(host);
        Settings(host, server, port.ToString());

        await server.ToggleServerCommand.ExecuteAsync(null);

        Assert.False(server.IsServerRunning);
        Assert.Contains(host.Logged.Messages, x => x.Contains($"Port {port} is already in use"));
    }

    private static DlmsMeterResponder Ce208Meter()
    {
        var meter = new DlmsMeterResponder();
        DlmsResponder.Fill(meter.Objects, "CE208");
        meter.Start(IPAddress.Loopback, 0);
        return meter;
    }

    /// <summary>A CE208 whose push setup sends its serial number, its active energy (value and scaler) and its alarm register.</summary>
    private static DlmsMeterResponder PushingMeter()
    {
        var meter = new DlmsMeterResponder();
        DlmsResponder.Fill(meter.Objects, "CE208");
        meter.Objects.Add(ObjectType.Data, "0.0.97.98.0.255").Set(2, 0x20u, DataType.UInt32);
        // Captures the push setup itself, the serial number, the energy value and scaler, and the
        // alarm register.
        meter.Objects.Add(ObjectType.PushSetup, PushSetup).Set(2, new GXArray
        {
            Entry(ObjectType.PushSetup, PushSetup, 2),
            Entry(ObjectType.Data, "0.0.96.1.0.255", 2),
            Entry(ObjectType.Register, "1.0.1.8.0.255", 2),
            Entry(ObjectType.Register, "1.0.1.8.0.255", 3),
            Entry(ObjectType.Data, "0.0.97.98.0.255", 2),
        });
        return meter;
    }

    private static GXStructure Entry(ObjectType type, string ln, sbyte attribute) =>
        new() { (ushort)type, ln.Split('.').Select(byte.Parse).ToArray(), attribute, (ushort)0 };

    private static async Task ReadCurrent(DeviceViewModel device)
    {
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).First(x => x.Symbol == "AT_LIB_NODE_CURRENT");
        await device.ReadCommand.ExecuteAsync(null);
        var data = (MeasurementPageData)device.SelectedNode.PageObj!.Data!;
        // The read finishes asynchronously, so the test polls until the energy is stored.
        Assert.True(await PluginsHost.Until(() => data.Store.Any(x => x.PhysType?.Symbol == "PHT_WAI")));
    }

    private static PushListenerServerControlViewModel ServerControl(PluginsHost host) =>
        (PushListenerServerControlViewModel)host.Vm.Ports.StatusBarViews.RegisteredViews.OfType<PushListenerView>().Single().View.DataContext!;

    /// <summary>Enters the port in the server settings and saves them, as the user does.</summary>
    private static void Settings(PluginsHost host, PushListenerServerControlViewModel server, string port)
    {
        var settings = new SettingsViewModel(host.Vm.OverlayManager, server) { PortSettings = port };
        settings.SaveCommand.Execute(null);
    }

    /// <summary>
    /// Trimmed text of every used cell across all sheets.
    /// </summary>
    private static List<string> Texts(XLWorkbook book) => book.Worksheets.SelectMany(x => x.CellsUsed()).Select(x => x.GetString().Trim()).ToList();
}
