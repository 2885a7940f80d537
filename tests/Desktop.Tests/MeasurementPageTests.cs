using System.Collections.ObjectModel;
using System.Net;
using System.Net.Sockets;
using AdminTools.Panels.DevicePages;
using AdminTools.ViewModels;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Avalonia.VisualTree;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;

namespace Desktop.Tests;

/// <summary>
/// The data pages of a meter in the window: their choices and period, what a read brings and how the
/// table shows it.
/// </summary>
public class MeasurementPageTests
{
    /// <summary>
    /// A CE307 over SMP-M: the months and the tariff chosen in its End of month page are what its read
    /// asks the meter for; that page and a static one (Current) keep their choices after a restart.
    /// </summary>
    [AvaloniaFact]
    public async Task TheRangeAndTariffChosenInAPageAreReadAndKeptAfterARestart()
    {
        using var stop = new CancellationTokenSource();
        var port = Meter(new SmpmResponder(), stop.Token);
        using var data = new DesktopHost.DataDir();
        var month = DateTime.Today.AddDays(1 - DateTime.Today.Day);
        var (from, to) = (month.AddMonths(-3), month.AddMonths(-2));
        await using (var host = await DesktopHost.Start(data.Path))
        {
            var page = await Open(host, "DL_UI_CE307", "CE307 (SMPM v1)", "PROTO_SMP_M", port, "AT_LIB_NODE_END_OF_MONTH");
            var view = View(host);
            var boxes = view.GetVisualDescendants().OfType<TextBox>().ToList();
            Type(boxes[0], from.ToString(), boxes[1]);
            Type(boxes[1], to.ToString(), boxes[0]);
            Tariffs(view).SelectedItems!.Clear();
            Tariffs(view).SelectedItems!.Add(Tariffs(view).Items.Cast<MeasurementDataTag>().Single(x => x.Symbol == "T1"));

            await Read(host);
            Assert.Contains(page.Store, x => x.FixDt!.Value.Date == from);
            Assert.All(page.Store, x => Assert.Equal("T1", x.Tags.Single().Value.Symbol));
            Assert.Equal([from.ToString("MM.yyyy"), to.ToString("MM.yyyy")], view.GetVisualDescendants().OfType<TreeDataGrid>().Single().Columns.Skip(1).Select(x => x.Header));

            view = View(host, "AT_LIB_NODE_CURRENT");
            Tariffs(view).SelectedItems!.Add(Tariffs(view).Items.Cast<MeasurementDataTag>().Single(x => x.Symbol == "T2"));
            await Read(host);
        }
        await using (var host = await DesktopHost.Start(data.Path))
        {
            host.Vm.Net.SelectedItem = host.Vm.Net.Items.Single().Children.Single();
            var view = View(host, "AT_LIB_NODE_END_OF_MONTH");
            Assert.Equal([from.ToString(), to.ToString()], view.GetVisualDescendants().OfType<TextBox>().Select(x => x.Text));
            Assert.Equal(["T1"], Tariffs(view).SelectedItems!.Cast<MeasurementDataTag>().Select(x => x.Symbol));
            Assert.Equal(["T0", "T2"], Tariffs(View(host, "AT_LIB_NODE_CURRENT")).SelectedItems!.Cast<MeasurementDataTag>().Select(x => x.Symbol));
        }
    }

    /// <summary>
    /// A CE100's current energy (A+, the import) is shown under the import's caption.
    /// </summary>
    [AvaloniaFact]
    public async Task ACE100sActiveImportEnergyIsShownAsTheImport()
    {
        using var stop = new CancellationTokenSource();
        var port = Meter(IecResponder.Ce100(), stop.Token);
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        await Open(host, "DL_UI_CE100", null, "PROTO_IEC_62056_21", port, "AT_LIB_NODE_CURRENT_CE100", "1231231");

        await Read(host);
        Assert.Contains("Импортированная активная электрическая энергия, Wh", host.Texts());
    }

    /// <summary>
    /// The values of a static page, read together at slightly different times, stand in one column;
    /// energy read in Wh on a page of kWh is shown in kWh.
    /// </summary>
    [AvaloniaFact]
    public void AStaticPagesValuesStandInOneColumnInThePagesUnits()
    {
        var energy = new MeasurementPhysType("PHT_WAI") { Caption = "A+", Unit = "Вт·ч", AllowMetricPriffixUsage = true };
        var cos = new MeasurementPhysType("PHT_cos") { Caption = "cos", Unit = "", AllowMetricPriffixUsage = false };
        var data = new MeasurementPageData("DT_CURRENT", MeasurementDateTimePeriodKind.Static, null, 2, MeasurementChartType.Table, [energy, cos]) { MetricPrefix = MetricPrefix.Kilo };
        var read = DateTimeOffset.Now;
        data.Store = [new MeasurementData { FixDt = read, Value = 12345670, PhysType = energy }, new MeasurementData { FixDt = read.AddSeconds(2), Value = 0.98, PhysType = cos }];
        var window = new Window { Content = new PageView(new Page { Caption = "Current", Data = data }) };
        window.Show();
        Dispatcher.UIThread.RunJobs();

        var texts = window.GetVisualDescendants().OfType<TextBlock>().Select(x => x.Text).ToList();
        Assert.Contains("A+, кВт·ч", texts);
        Assert.Contains(12345.67.ToString("F2"), texts);
        Assert.Contains(0.98.ToString("F2"), texts);
        Assert.Single(window.GetVisualDescendants().OfType<TreeDataGrid>().Single().Columns, x => x.Header is string header && header.Contains(read.Year.ToString()));
    }

    /// <summary>
    /// The quantity a CE805M page chose itself (its first), the one its read asks for, shows chosen.
    /// </summary>
    [AvaloniaFact]
    public async Task TheQuantityACE805MPageChoseShowsChosen()
    {
        using var data = new DesktopHost.DataDir();
        await using var host = await DesktopHost.Start(data.Path);
        var page = await Open(host, "DL_UI_CE805M", null, "PROTO_BISYNC", 1, "AT_LIB_NODE_CURRENT");

        var quantities = View(host).GetVisualDescendants().OfType<ListBox>().Single(x => x.Items.FirstOrDefault() is MeasurementPhysType);
        Assert.Equal([page.PhysTypes[0]], page.PhysTypes.Where(x => x.Selected));
        Assert.Equal([page.PhysTypes[0]], quantities.SelectedItems!.Cast<MeasurementPhysType>());
    }

    /// <summary>
    /// A page's read may set its choices on its own thread (CE805M: the meters, when all are read):
    /// the page's list follows them and the read goes on.
    /// </summary>
    [AvaloniaFact]
    public async Task AChoiceThePagesReadSetsOnItsThreadShowsInItsList()
    {
        var meters = new ParameterValue { Editor = Editor.CreateCommonListBoxObjectValue("Meter 1", "Meter 2") };
        var data = new MeasurementPageData("DT_CURRENT", MeasurementDateTimePeriodKind.Static, null, 2, MeasurementChartType.Table, []);
        data.PrimaryLayout.Children.Add(meters);
        var window = new Window { Content = new PageView(new Page { Caption = "Current", Data = data }) };
        window.Show();

        await Task.Run(() => meters.Value = new object[] { "Meter 2" });
        Dispatcher.UIThread.RunJobs();

        Assert.Equal(["Meter 2"], window.GetVisualDescendants().OfType<ListBox>().Single().SelectedItems!.Cast<string>());
    }

    /// <summary>
    /// A table whose rows the page's exchange changes on its own thread while the table copies them
    /// (CE841 whitelist read back) goes on; the program does not end.
    /// </summary>
    [AvaloniaFact]
    public async Task ATableWhoseRowsChangeWhileItCopiesThemGoesOn()
    {
        var rows = new ObservableCollection<Parameter>();
        var page = new Page { Caption = "Whitelist", Data = new CommonPageData(new(), [new AtDataColumn { Caption = "Address", ValueIndex = 0 }], rows) };
        new Window { Content = new PageView(page) }.Show();
        var exchange = Task.Run(() =>
        {
            for (var i = 0; i < 10000; i++)
            {
                rows.Add(new Parameter { Values = [new ParameterValue { Value = "000000000011" }] });
                if (rows.Count > 20)
                    rows.Clear();
                Thread.SpinWait(2000);
            }
        });
        while (!exchange.IsCompleted)
        {
            Dispatcher.UIThread.RunJobs();
            await Task.Delay(1);
        }
    }

    private static int Meter(IResponder responder, CancellationToken stop)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        _ = new TcpHost(new IPEndPoint(IPAddress.Loopback, port), responder).RunAsync(stop);
        return port;
    }

    /// <summary>
    /// Adds the meter on a TCP channel to the stand-in, as the device form does, and opens its page.
    /// </summary>
    private static async Task<MeasurementPageData> Open(DesktopHost host, string library, string? version, string protocol, int port, string node, string? password = null)
    {
        await host.AddMeterOnTcp(library, version, protocol, port, password);
        View(host, node);
        return (MeasurementPageData)host.Vm.Device!.SelectedPage!.Data!;
    }

    /// <summary>The view of the page of the node (chosen in the device's tree), or of the page shown.</summary>
    private static PageView View(DesktopHost host, string? node = null)
    {
        if (node is not null)
            host.Vm.Device!.SelectedNode = host.Vm.Device.Nodes.SelectMany(x => x.Flatten).Single(x => x.Symbol == node);
        Dispatcher.UIThread.RunJobs();
        return host.Window.GetVisualDescendants().OfType<PageView>().Single();
    }

    private static ListBox Tariffs(PageView view) => view.GetVisualDescendants().OfType<ListBox>().Last();

    private static void Type(TextBox box, string text, Control next)
    {
        box.Focus();
        box.Text = text;
        next.Focus();
        Dispatcher.UIThread.RunJobs();
    }

    private static async Task Read(DesktopHost host)
    {
        var jobs = host.Vm.Jobs.Jobs.Count;
        await host.Vm.Device!.ReadCommand.ExecuteAsync(null);
        Assert.True(await DesktopHost.Until(() => host.Vm.Jobs.Jobs.Count > jobs && host.Vm.Jobs.Jobs.All(x => x.Status is not (AtJobStatus.Scheduled or AtJobStatus.Running)), 30));
        Assert.All(host.Vm.Jobs.Jobs, x => Assert.Equal(AtJobStatus.Complete, x.Status));
    }
}
