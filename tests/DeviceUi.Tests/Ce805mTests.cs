using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using MeterStandIn;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;
using Oblatia.Hes.Exchanger.Core.Model;

namespace DeviceUi.Tests;

/// <summary>
/// The CE805M jobs through its device UI library (Oblatia.AdminTools.Libs.CE805M) over BiSync (Oblatia.Hes.Exchanger.Drivers.BiSync) on a TCP channel, with the
/// device driver (Oblatia.Hes.Exchanger.Driver.CE805M), against the concentrator stand-in (mode bisync: admin/12345678, three meters).
/// The session is the test's Session as the window holds it: its channel reports the link.
/// </summary>
public sealed partial class Ce805mTests : IAsyncLifetime
{
    private readonly CancellationTokenSource _stop = new();
    private readonly TestRuntime _runtime = new();
    private readonly AtLibraryUI _library;
    private readonly Session _session;
    private readonly IDeviceSession _window;

    public Ce805mTests()
    {
        int port;
        using (var probe = new TcpListener(IPAddress.Loopback, 0))
        {
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
        }
        // Not awaited: the host keeps serving in the background until _stop is cancelled.
        _ = new TcpHost(new IPEndPoint(IPAddress.Loopback, port), new BiSyncResponder()).RunAsync(_stop.Token);

        var services = new ServiceCollection().AddSingleton<ICoreClient, CoreClient>().BuildServiceProvider();
        // The library folder can hold several UI libraries; this one is picked by its symbol.
        _library = Load<AtLibraryUI>("Oblatia.AdminTools.Libs.CE805M", services)["DL_UI_CE805M"];
        var channels = Load<IChannelLibrary>("Oblatia.Hes.Exchanger.Drivers.TCP");
        var protocols = new LibraryStore<IProtocolLibrary>(Load<IProtocolLibrary>("Oblatia.Hes.Exchanger.Drivers.BiSync"));
        var devices = new LibraryStore<IDeviceLibrary>(Load<IDeviceLibrary>("Oblatia.Hes.Exchanger.Driver.CE805M"));
        // The out value gives both the protocol symbol and the protocol settings that override its
        // library defaults below.
        _library.GetDefaultProtocolSettings(null!, out var protocol);
        var config = new DeviceConfiguration
        {
            DeviceLibrary = _library.HesDeviceLibSymbol,
            ProtocolMapSymbol = _library.GetProtocolMap(null!),
            ChannelSymbol = "CHAN_TYPE_TCP",
            ChannelConfig = Defaults(channels["CHAN_TYPE_TCP"], new Dictionary<string, string>()),
            ProtocolSymbol = protocol!.LibrarySymbol,
            ProtocolConfig = Defaults(protocols[protocol.LibrarySymbol], protocol.Settings),
        };
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1";
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_PORT"] = port.ToString();
        // The version is detected with the stored protocol settings (the user and password the user
        // entered), as the program does.
        config.ProtocolConfig["BISYNC_USER_NAME"] = "admin";
        config.ProtocolConfig["BISYNC_PASSWORD"] = "12345678";
        _session = new Session(_runtime, config, devices, protocols, channels[config.ChannelSymbol]);
        // The window gets the proxy, so the device UI sees a channel whose state follows the
        // session's status.
        _window = OnlineSession.Wrap(_session);
    }

    [Fact]
    public async Task The_version_is_detected_and_the_information_page_is_read()
    {
        // Detection runs on a device made from the first version. The rest of the test uses the
        // version it returns.
        var version = await _library.CreateDevice(_library.DeviceLibraryFs.DevVersions[0], _runtime).TryGetDeviceVersion(_window);
        Assert.Equal("CE805M v4.17", version.Symbol);
        var device = await LoggedIn(version);

        var page = await Exchange(device, "AT_LIB_NODE_INFORMATION", DeviceActionType.Read);

        Assert.Equal(["CE805M", "805000123", "4.17.2", "2024-03-15", "2024-04-02", "3"], page.Groups[1].Parameters.Select(x => x.Values[0].Value));
        Assert.IsType<DateTime>(page.Groups[0].Parameters[1].Values[1].Value);
    }

    [Fact]
    public async Task The_meters_list_shows_the_configured_meters()
    {
        var device = await LoggedIn();

        var page = await Exchange(device, "AT_LIB_NODE_METERS_LIST_PAGE", DeviceActionType.Read);

        var rows = ((CommonPageData)page.Data!).DataSource.Cast<dynamic>().ToArray();
        Assert.Equal(["011234567", "011234568", "011234569"], rows.Select(x => (string)x.SerialNumber));
        Assert.Equal("4.1", (string)rows[0].Version);
    }

    [Fact]
    public async Task A_data_type_period_is_written_and_read_back()
    {
        var device = await LoggedIn();
        var page = await Exchange(device, "5AT_LIB_NODE_DATA_TYPES_PAGE", DeviceActionType.Read);
        var commercial = page.Groups[0].Parameters[1];
        Assert.Equal([0, 10], commercial.Values.Select(x => x.Value)); // 30 minutes

        commercial.Values[1].Value = 8; // 15 minutes
        await Exchange(device, "5AT_LIB_NODE_DATA_TYPES_PAGE", DeviceActionType.Write);
        // Cleared so the assertion proves the read set the value, not the write leaving it in
        // place.
        commercial.Values[1].Value = null;
        await Exchange(device, "5AT_LIB_NODE_DATA_TYPES_PAGE", DeviceActionType.Read);

        Assert.Equal(8, commercial.Values[1].Value);
    }

    [Fact]
    public async Task The_access_journal_holds_the_login()
    {
        var device = await LoggedIn();

        var page = await Exchange(device, "AT_LIB_JOURNALS", DeviceActionType.Read);

        var access = ((JournalPageData)page.Data!).Journals.Single(x => x.Symbol == "OLP_ACCESS");
        // Journal records arrive after Exchange returns. This waits up to 100 × 50 ms = 5 s for
        // the first one.
        for (var i = 0; i < 100 && access.Data.Count == 0; i++)
            await Task.Delay(50);
        Assert.Equal(ParameterExecutionState.Success, access.ExecState);
        Assert.Equal("1", Assert.Single(access.Data).Parameters["UserNumber"].Value);
    }

    [Fact]
    public async Task The_time_commands_run_from_their_buttons_and_the_time_reads_back()
    {
        var device = await LoggedIn();
        var commands = Node(device, "AT_LIB_NODE_INFORMATION").PageObj!.Commands;

        foreach (var (command, behind) in new[] { ("SetTimeCommand", 3600), ("CorrectTimeCommand", 10) })
        {
            await _window.Invoke("FUNC_SET_TIME", DateTime.UtcNow.AddSeconds(-behind), CancellationToken.None);
            commands.Single(x => x.Symbol == command).State = AtCommandState.SelectedExecution; // as the button sets it
            await Exchange(device, "AT_LIB_NODE_INFORMATION", DeviceActionType.Execute);
            // Set back so the following Read, and the next pass, do not run the command again.
            commands.Single(x => x.Symbol == command).State = AtCommandState.Init;
            var page = await Exchange(device, "AT_LIB_NODE_INFORMATION", DeviceActionType.Read);

            // Matches "0.00:00:0x" or "-0.00:00:0x", so the clocks must agree to within 10 s after
            // the command.
            Assert.Matches(@"^-?0\.00:00:0", (string)page.Groups[0].Parameters[2].Values[3].Value!); // device minus computer, UTC
        }
    }

    [Fact]
    public async Task A_clock_behind_the_computers_shows_a_negative_difference()
    {
        var device = await LoggedIn();
        await _window.Invoke("FUNC_SET_TIME", DateTime.UtcNow.AddSeconds(-3600), CancellationToken.None);

        var page = await Exchange(device, "AT_LIB_NODE_INFORMATION", DeviceActionType.Read);

        // 3600 s behind shows as 0 days, 1 hour: "-0.01:00:0x".
        Assert.StartsWith("-0.01:00:0", (string)page.Groups[0].Parameters[2].Values[3].Value!);
    }

    [Fact]
    public async Task A_page_error_keeps_the_session_and_gives_its_message()
    {
        var device = await LoggedIn();

        // No accounting group picked.
        var result = await device.Exchange(_window, DeviceActionType.Read, [Node(device, "2AT_LIB_NODE_ACCOUNTING_GROUPS_PAGE")], _ => { }, null!);

        Assert.Equal((ResultCode.Error, "Errors_IncorrectGroups"), (result.ResultCode, result.ErrorDescription));
        // The error also reaches the runtime log, ending in the same text.
        Assert.Contains(_runtime.Log, x => x.Message.EndsWith(": Errors_IncorrectGroups"));
        // This read succeeding on the same session shows the page error did not close it.
        await Exchange(device, "AT_LIB_NODE_INFORMATION", DeviceActionType.Read);
    }

    [Fact]
    public async Task The_on_off_journal_shows_the_event_type_flags_and_version()
    {
        var device = await LoggedIn();

        var page = await Exchange(device, "AT_LIB_JOURNALS", DeviceActionType.Read);

        var onOff = ((JournalPageData)page.Data!).Journals.Single(x => x.Symbol == "OLP_ON_OFF");
        for (var i = 0; i < 100 && onOff.Data.Count == 0; i++)
            await Task.Delay(50);
        // One caption per journal parameter, in parameter order. An empty caption means the record
        // has no value for that parameter.
        Assert.Equal([["EPV_CEA_OLP_ON_OFF_EVENT_TYPE_On", "FirstStart", ""], ["EPV_CEA_OLP_ON_OFF_EVENT_TYPE_Off", "", "4.17a"]],
            onOff.Data.Select(record => onOff.Parameters.Select(x => record.Parameters[x.Symbol].Caption).ToArray()));
    }

    [Fact]
    public async Task An_accounting_group_is_written_and_read_back()
    {
        var device = await LoggedIn();
        var data = (CommonPageData)Node(device, "2AT_LIB_NODE_ACCOUNTING_GROUPS_PAGE").PageObj!.Data!;
        var groups = data.Toolbar.Values.OfType<ParameterValue>().Single();
        // Without this the page has no groups picked, and the read fails with
        // Errors_IncorrectGroups as in the test above.
        groups.ValueUpdated!(new ParameterValueUpdatedArg(), groups); // groups 1-8 picked, as the list box reports them
        await Exchange(device, "2AT_LIB_NODE_ACCOUNTING_GROUPS_PAGE", DeviceActionType.Read);
        Assert.Equal([4, 2, 0], data.DataSource.Take(3).Select(x => (int)((dynamic)x).NumberOfTariffs));

        ((dynamic)data.DataSource[1]).NumberOfTariffs = (byte)3;
        // Marks the row for the Write, as the user's tick does.
        data.DataSource[1].State = ParameterState.Checked;
        await Exchange(device, "2AT_LIB_NODE_ACCOUNTING_GROUPS_PAGE", DeviceActionType.Write);
        await Exchange(device, "2AT_LIB_NODE_ACCOUNTING_GROUPS_PAGE", DeviceActionType.Read);

        // Only row 1 changes, from 2 to 3 tariffs.
        Assert.Equal([4, 3, 0], data.DataSource.Take(3).Select(x => (int)((dynamic)x).NumberOfTariffs));
    }

    [Fact]
    public async Task A_measurement_kind_of_an_accounting_group_is_written_and_read_back()
    {
        var device = await LoggedIn();
        var data = (CommonPageData)(await Exchange(device, "3AT_LIB_NODE_NETWORK_PARAMETERS_PAGE", DeviceActionType.Read)).Data!;
        // Rows 0 to 2 are set for group 1; row 3 is not.
        Assert.Equal([true, true, true, false], data.DataSource.Take(4).Select(x => (bool)((dynamic)x).AccGroup1)); // phase voltages

        ((dynamic)data.DataSource[3]).AccGroup2 = true;
        await Exchange(device, "3AT_LIB_NODE_NETWORK_PARAMETERS_PAGE", DeviceActionType.Write);
        await Exchange(device, "3AT_LIB_NODE_NETWORK_PARAMETERS_PAGE", DeviceActionType.Read);

        dynamic angle = data.DataSource[3];
        // Row 3 moves from group 1 to group 2: group 1 is cleared by the write.
        Assert.Equal((false, true), ((bool)angle.AccGroup1, (bool)angle.AccGroup2));
    }

    [Fact]
    public async Task A_channel_exchange_setting_is_written_and_read_back()
    {
        var device = await LoggedIn();
        var data = (CommonPageData)Node(device, "AT_LIB_NODE_COMMUNICATION_CHANNELS_EXCHANGE_WITH_SCI_PAGE").PageObj!.Data!;
        var channels = data.Toolbar.Values.OfType<ParameterValue>().Single();
        channels.ValueUpdated!(new ParameterValueUpdatedArg(), channels); // channels 1-5 picked
        await Exchange(device, "AT_LIB_NODE_COMMUNICATION_CHANNELS_EXCHANGE_WITH_SCI_PAGE", DeviceActionType.Read);
        Assert.Equal([3, 3, 2, 1, 5], data.DataSource.Select(x => (int)((dynamic)x).NumberAttemptsPerRequestToSci));

        // Values[5] is the field read back as NumberAttemptsPerRequestToSci, so row 2 goes from 2
        // to 7.
        data.DataSource[2].Values[5].Value = 7;
        data.DataSource[2].State = ParameterState.Checked;
        await Exchange(device, "AT_LIB_NODE_COMMUNICATION_CHANNELS_EXCHANGE_WITH_SCI_PAGE", DeviceActionType.Write);
        await Exchange(device, "AT_LIB_NODE_COMMUNICATION_CHANNELS_EXCHANGE_WITH_SCI_PAGE", DeviceActionType.Read);

        Assert.Equal([3, 3, 7, 1, 5], data.DataSource.Select(x => (int)((dynamic)x).NumberAttemptsPerRequestToSci));
    }

    [Fact]
    public async Task The_end_of_day_page_shows_the_chosen_meters_tariffs_and_days()
    {
        var device = await LoggedIn();
        var data = (MeasurementPageData)Node(device, "AT_LIB_NODE_END_OF_DAY").PageObj!.Data!;
        var input = data.PrimaryLayout.Children.OfType<ParameterValue>().Single(x => x.Symbol == "mdiType");
        input.Value = 1; // meters picked from the full list
        // Raised by hand, as the editor raises it after a change.
        input.TriggerValueUpdated();
        // Meters "0" and "2" with tariffs "T0" and "T1": four series per day.
        foreach (var tag in data.TagCategories.SelectMany(x => x.Tags).Where(x => x.Symbol is "0" or "2" or "T0" or "T1"))
            tag.Selected = true;
        (data.From, data.To) = (DateTime.Today.AddDays(-3), DateTime.Today);

        await Exchange(device, "AT_LIB_NODE_END_OF_DAY", DeviceActionType.Read);

        // Each day's record at the day's start in the unit's zone (the host's), up to yesterday's.
        var days = data.Store.GroupBy(x => x.FixDt!.Value.ToOffset(TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow)).DateTime).OrderBy(x => x.Key).ToArray();
        Assert.Equal([DateTime.Today.AddDays(-3), DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-1)], days.Select(x => x.Key));
        // Keyed by meter tag plus tariff tag, for example "0T1".
        var day = days[0].ToDictionary(x => x.Tags["TAG_CAT_MDI"].Symbol + x.Tags["TAG_CAT_TARIFF"].Symbol, x => x.Value);
        Assert.Equal(["0T0", "0T1", "2T0", "2T1"], day.Keys.Order());
        // T1 a quarter of the sum (T0); meter 2 (the third) counts three times as fast as meter 0.
        Assert.Equal((0.25, 3.0), (Math.Round(day["0T1"] / day["0T0"], 3), Math.Round(day["2T0"] / day["0T0"], 3)));
    }

    [Fact]
    public async Task A_wrong_password_is_refused()
    {
        var device = _library.CreateDevice(_library.DeviceLibraryFs.DevVersions[1], _runtime);
        device.DeviceData.Session = new DeviceSessionData { UserName = "admin", Password = "87654321", Timeout = 120 };

        // A refused login leaves the session offline and logs ER_SESS_LOGIN.
        Assert.NotEqual(ResultCode.Ok, (await device.OpenSession(_window)).ResultCode);
        Assert.Equal(DeviceSessionStatus.Offline, _session.Status);
        Assert.Contains(_runtime.Log, x => x.Message.Contains("ER_SESS_LOGIN"));
    }

    private async Task<AtUILibraryDevice> LoggedIn(DeviceVersion? version = null)
    {
        var device = _library.CreateDevice(version ?? _library.DeviceLibraryFs.DevVersions[1], _runtime);
        device.DeviceData.Session = new DeviceSessionData { UserName = "admin", Password = "12345678", Timeout = 120 };
        Assert.Equal(ResultCode.Ok, (await device.OpenSession(_window)).ResultCode);
        return device;
    }

    /// <summary>
    /// First node with the symbol across all trees. Throws if there is none.
    /// </summary>
    private static TreeNode Node(AtUILibraryDevice device, string symbol) => device.DeviceData.TreeNodes.SelectMany(x => x.Flatten).First(x => x.Symbol == symbol);

    /// <summary>Ticks the node's parameters, as the user does, and runs the action on it.</summary>
    private async Task<Page> Exchange(AtUILibraryDevice device, string symbol, DeviceActionType action)
    {
        var node = Node(device, symbol);
        foreach (var parameter in node.AllParameters)
            parameter.State = ParameterState.Checked;
        var result = await device.Exchange(_window, action, [node], _ => { }, null!);
        // The failure message carries the runtime's state as well as the error text.
        Assert.True(result.ResultCode == ResultCode.Ok, result.ErrorDescription + "\n" + _runtime);
        return node.PageObj!;
    }

    private Dictionary<string, T> Load<T>(string folder, IServiceProvider? services = null) where T : class
        => Host.LoadFrom<T>(folder, _runtime, services);

    private static Dictionary<string, string> Defaults(IHasSettings library, IReadOnlyDictionary<string, string> values)
    {
        // Defaults are turned into text with the invariant culture, so numbers do not follow the
        // host's culture. A null default becomes "".
        var settings = library.Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");
        // Given values override the defaults, and may add keys the library does not list.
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


    /// <summary>The session with the channel the window's session has: connected while the session is online.</summary>
    public class OnlineSession : DispatchProxy
    {
        private Session _inner = null!;

        internal static IDeviceSession Wrap(Session inner)
        {
            var proxy = Create<IDeviceSession, OnlineSession>();
            ((OnlineSession)(object)proxy)._inner = inner;
            return proxy;
        }

        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            // A fresh Link each time; its state is read live from the session.
            if (method!.Name == "get_Channel")
                return new Link(_inner);
            try
            {
                return method.Invoke(_inner, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the session's own exception with its stack instead of the reflection
                // wrapper. The throw after it is never reached, but every path must end in a
                // return or throw.
                ExceptionDispatchInfo.Throw(ex.InnerException!);
                throw;
            }
        }

        /// <summary>
        /// Only ConnectionState answers. Connecting, disconnecting, reading and writing through it
        /// throw.
        /// </summary>
        private sealed class Link(Session session) : IAtNetCommChannel
        {
            public ConnectionStates ConnectionState => session.Status == DeviceSessionStatus.Online ? ConnectionStates.Connected : ConnectionStates.Disconnected;
            public ActionResult Connect(CancellationToken cancellation = default) => throw new NotSupportedException();
            public ActionResult Disconnect() => throw new NotSupportedException();
            public ValueTask<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default) => throw new NotSupportedException();
            public ValueTask<int> WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default) => throw new NotSupportedException();
        }
    }
}
