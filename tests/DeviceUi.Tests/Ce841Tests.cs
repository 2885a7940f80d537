using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MeterStandIn;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;
using Oblatia.Hes.Exchanger.Core.Model;

namespace DeviceUi.Tests;

/// <summary>
/// The CE841 jobs through its device UI library (Oblatia.AdminTools.Libs.CE841) over CCO 376.2 (Oblatia.Hes.Exchanger.Drivers.CCO_376._2) on a TCP channel, with
/// the device driver (Oblatia.Hes.Exchanger.Drivers.CE841), against the coordinator stand-in (mode cco). Read-only pages are read
/// as the window reads them, without ticking; a command runs as the window runs it: selected, then
/// the page is exchanged with Execute.
/// </summary>
public sealed class Ce841Tests : IAsyncLifetime
{
    private readonly CancellationTokenSource _stop = new();
    private readonly TestRuntime _runtime = new();
    private readonly AtUILibraryDevice _device;
    private readonly Session _session;

    public Ce841Tests()
    {
        int port;
        using (var probe = new TcpListener(IPAddress.Loopback, 0))
        {
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
        }
        // Not awaited: the host serves until _stop is cancelled in DisposeAsync.
        _ = new TcpHost(new IPEndPoint(IPAddress.Loopback, port), new CcoResponder()).RunAsync(_stop.Token);

        var services = new ServiceCollection().AddSingleton<ICoreClient, CoreClient>().BuildServiceProvider();
        var library = Load<AtLibraryUI>("Oblatia.AdminTools.Libs.CE841", services)["DL_UI_CE841"];
        var channels = Load<IChannelLibrary>("Oblatia.Hes.Exchanger.Drivers.TCP");
        var protocols = new LibraryStore<IProtocolLibrary>(Load<IProtocolLibrary>("Oblatia.Hes.Exchanger.Drivers.CCO_376._2"));
        var devices = new LibraryStore<IDeviceLibrary>(Load<IDeviceLibrary>("Oblatia.Hes.Exchanger.Drivers.CE841"));
        library.GetDefaultProtocolSettings(null!, out var protocol);
        var config = new DeviceConfiguration
        {
            DeviceLibrary = library.HesDeviceLibSymbol,
            ProtocolMapSymbol = library.GetProtocolMap(null!),
            ChannelSymbol = "CHAN_TYPE_TCP",
            ChannelConfig = Defaults(channels["CHAN_TYPE_TCP"], new Dictionary<string, string>()),
            ProtocolSymbol = protocol!.LibrarySymbol,
            ProtocolConfig = Defaults(protocols[protocol.LibrarySymbol], protocol.Settings),
        };
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1";
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_PORT"] = port.ToString();
        _session = new Session(_runtime, config, devices, protocols, channels[config.ChannelSymbol]);
        _device = library.CreateDevice(library.DeviceLibraryFs.DevVersions[0], _runtime);
        // The library's default session data for that version. No user or password is set here.
        _device.DeviceData.Session = library.GetDefaultSessionData(library.DeviceLibraryFs.DevVersions[0]);
    }

    [Fact]
    public async Task The_information_page_is_read()
    {
        var page = await Read("AT_LIB_NODE_INFORMATION");

        var values = Values(page);
        // Values at positions 0, 2 and 9 of the flattened parameters.
        Assert.Equal(["ES-CE 15.03.24 01.02", "4", "202400000001"], [values[0], values[2], values[9]]);
        Assert.All(page.Groups.SelectMany(x => x.Parameters), x => Assert.Equal(ParameterExecutionState.Success, x.ExecState));
    }

    [Fact]
    public async Task A_configuration_value_is_read_written_and_read_back()
    {
        var page = await Read("CE841_LIB_NODE_CONFIGURATION", tick: true);
        // Found by its read value rather than by position.
        var panId = page.Groups.SelectMany(x => x.Parameters).Single(x => x.Values[0].Value as string == "4660");

        panId.Values[0].Value = "1100";
        Assert.Equal(ResultCode.Ok, (await Exchange(page, DeviceActionType.Write)).ResultCode);
        Assert.Equal(ParameterExecutionState.Success, panId.ExecState);
        // Cleared so the assertion proves the read set the value again.
        panId.Values[0].Value = null;
        await Exchange(page, DeviceActionType.Read);

        Assert.Equal("1100", panId.Values[0].Value);
    }

    [Fact]
    public async Task The_network_pages_are_read()
    {
        Assert.Equal(["4", "64"], Values(await Read("CE841_COUNT")));
        // First four columns of the first row only.
        Assert.Equal(["1", "202400000001", "1", "0"], Rows(await Read("CE841_TOPOLOGY_TABLE"))[0][..4]);
        Assert.Equal(["5", "14", "01.05"], Rows(await Read("CE841_VERSIONS_DEVICE"))[4][..3]);
        Assert.Equal(["11", "12", "13", "14"], Rows(await Read("CE841_WHITELIST")).Select(x => x[1]));
    }

    [Fact]
    public async Task The_echo_test_runs_on_the_selected_node()
    {
        var page = await Read("CE841_TOPOLOGY_TABLE");
        var row = ((CommonPageData)page.Data).DataSource[2];
        // Only the checked row takes part, so the echo test runs on that node and its result lands
        // in the row's ExecState.
        row.State = ParameterState.Checked;

        await Run(page, page.Commands[0]);

        Assert.Equal(ParameterExecutionState.Success, row.ExecState);
    }

    [Fact]
    public async Task A_network_command_clears_the_node_archive()
    {
        var page = Page("CE841_NETWORK_COMMANDS");

        await Run(page, page.Commands[0]);

        // The clear drops the count from 4 to 0. The second value, 64, is unchanged.
        Assert.Equal(["0", "64"], Values(await Read("CE841_COUNT")));
    }

    [Fact]
    public async Task Data_sent_to_a_node_comes_back()
    {
        var page = Page("CE841_SENDING_COMMANDS");
        var fields = ((AtStackPanel)((CommonPageData)page.Data).Toolbar.Values[0]).Children.OfType<ParameterValueWithCaption>().ToArray();
        // A long, as the number editor gives it. The hex text below makes 3 bytes: Length=3,
        // Payload=0102A0.
        fields[1].Value = 13L;
        fields[3].Value = "01 02 a0";

        await Run(page, page.Commands[0]);

        Assert.Contains(_runtime.Log, x => x.Message == "DataResponse: ProtocolType=0, Length=3, Payload=0102A0");
    }

    private Page Page(string symbol) => _device.DeviceData.TreeNodes.SelectMany(x => x.Flatten).First(x => x.Symbol == symbol).PageObj!;

    private async Task<Page> Read(string symbol, bool tick = false)
    {
        var page = Page(symbol);
        if (tick)
            foreach (var parameter in page.Groups.SelectMany(x => x.Parameters))
                parameter.State = ParameterState.Checked;
        Assert.Equal(ResultCode.Ok, (await Exchange(page, DeviceActionType.Read)).ResultCode);
        return page;
    }

    private async Task Run(Page page, AtCommand command)
    {
        command.State = AtCommandState.SelectedExecution;
        Assert.Equal(ResultCode.Ok, (await Exchange(page, DeviceActionType.Execute)).ResultCode);
    }

    private async Task<ActionResult> Exchange(Page page, DeviceActionType action)
    {
        // Logs in on the first exchange, and again whenever the session has gone offline.
        if (_session.Status == DeviceSessionStatus.Offline)
            Assert.Equal(ResultCode.Ok, (await _device.OpenSession(_session)).ResultCode);
        // The node is found by its page reference.
        var node = _device.DeviceData.TreeNodes.SelectMany(x => x.Flatten).First(x => x.PageObj == page);
        return await _device.Exchange(_session, action, [node], _ => { }, null!);
    }

    /// <summary>
    /// First value of each parameter as text; null stays null.
    /// </summary>
    private static string?[] Values(Page page) => page.Groups.SelectMany(x => x.Parameters).Select(x => x.Values[0].Value?.ToString()).ToArray();

    private static string?[][] Rows(Page page)
        => ((CommonPageData)page.Data).DataSource.Select(x => x.Values.Select(v => v.Value?.ToString()).ToArray()).ToArray();

    private Dictionary<string, T> Load<T>(string folder, IServiceProvider? services = null) where T : class
        => Host.LoadFrom<T>(folder, _runtime, services);

    private static Dictionary<string, string> Defaults(IHasSettings library, IReadOnlyDictionary<string, string> values)
    {
        var settings = library.Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");
        foreach (var (key, value) in values)
            settings[key] = value;
        return settings;
    }


    public Task InitializeAsync() => Task.CompletedTask;

    public async Task DisposeAsync()
    {
        await _session.Close();
        _stop.Cancel();
    }

}
