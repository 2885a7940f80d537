/*
 * Exercises the admin tools core end to end through IAdminToolsCore, the way the program wires it.
 * Each test makes a fresh TestDirs tree, installs the channel, protocol, driver and UI libraries
 * it needs, and starts the core with CoreHost. Meter tests point a TCP channel at a MeterStandIn
 * host on a loopback port. They then start an open, read or write, take the newest entry of
 * core.Jobs as the job they started, and poll CoreHost.Until until its Complete is set.
 * Persistence is checked by disposing one host and starting another on the same TestDirs, which
 * must find the net, backup, notifications or culture left behind.
 */
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.Application.Features.Devices.Net;
using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;
using Oblatia.AdminTools.Application.Features.Notifications;
using Oblatia.AdminTools.Application.Features.Scenarios.Abstraction;
using Oblatia.AdminTools.Application.Features.Scenarios.Commands;
using Oblatia.AdminTools.Application.Features.Scenarios.Queries;
using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Notifications;
using Oblatia.AdminTools.Infrastructure;
using Oblatia.AdminTools.PluginManager;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.Hes.Exchanger.Core;

namespace Application.Tests;

/// <summary>
/// One test per job of the core, through IAdminToolsCore as the program joins it.
/// </summary>
public class CoreJobsTests
{
    /// <summary>
    /// Adds a CE100 meter over TCP, opens a session and reads its information node, then restarts
    /// the core on the same directories and expects the meter, its session password and its tree to
    /// be reloaded.
    /// </summary>
    [Fact]
    public async Task MeterAddedToNetIsReadAndStillThereAfterRestart()
    {
        // The four libraries go into the CHANNELS, PROTO, DEVICES and DEVICESUI folders: TCP
        // channel, IEC 62056-21 protocol, CE100 driver and CE100 UI library. The core needs all
        // four to add and talk to this meter.
        using var dirs = new TestDirs();
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.TCP", "CHANNELS");
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.Iec62056_21", "PROTO");
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.CE100", "DEVICES");
        dirs.InstallLibrary("Oblatia.AdminTools.Libs.CE100", "DEVICESUI");
        using var stop = new CancellationTokenSource();
        var port = FreePort();
        // The MeterStandIn host runs in the background on the chosen port until stop is cancelled
        // at the end of the test; its task is discarded on purpose.
        _ = new MeterStandIn.TcpHost(new IPEndPoint(IPAddress.Loopback, port), MeterStandIn.IecResponder.Ce100()).RunAsync(stop.Token);

        await using (var host = await CoreHost.Start(dirs))
        {
            var core = host.Core;
            // The device is created with the first version listed by the CE100 UI library, looked
            // up by its library symbol.
            var version = host.Services.GetRequiredService<IAdminToolsLibraryStore>().DevicesLibraryUI["DL_UI_CE100"].DeviceLibraryFs.DevVersions[0];
            var netObject = await core.Send<AddNetObjectRequest, AtNetObject>(new AddNetObjectRequest("Substation 7"));
            var channel = await core.Send<AddNetChannelRequest, AtNetCommChannel>(new AddNetChannelRequest("CHAN_TYPE_TCP", JsonSerializer.Serialize(
                new Dictionary<string, string> { ["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1", ["CHAN_TYPE_TCP_OP_IP_PORT"] = port.ToString() })));
            var meter = await core.Send<AddNetDeviceRequest, AtNetDevice>(new AddNetDeviceRequest(netObject, "Meter 1", "DL_UI_CE100", version.Symbol, channel));
            // A freshly added meter already carries session data with a timeout of 15. The next
            // line replaces it with the address and password the MeterStandIn responder expects.
            Assert.Equal(15, meter.Data.Session!.Timeout);
            meter.Data.Session = new DeviceSessionData { DestinationAddr = "1231231", Password = "1231231", Timeout = 15 };
            // Only this update request stores the new session settings; the restarted host later
            // checks that the password came back.
            await core.Send(new UpdateNetDeviceRequest(meter, channel, ((AtNetDeviceImpl)meter).Protocol));

            await core.OpenSession(meter);
            // OpenSession appends its job to core.Jobs, so the last entry is the open just
            // started; its Complete stays null until the job ends.
            var open = core.Jobs.Last();
            await CoreHost.Until(() => open.Complete != null);
            Assert.True(open.Status == AtJobStatus.Complete, open.Exception?.ToString());

            var information = meter.AllNodes.First(x => x.Symbol == "CE100_LIB_NODE_INFORMATION");
            // Every parameter of the information node is marked Checked before the read; the final
            // assertion expects exactly three values, in parameter order.
            foreach (var parameter in information.AllParameters)
                parameter.State = ParameterState.Checked;
            // RunExchangeCommon is given only an action and a node, so the meter it talks to is
            // set as the selected device first.
            core.RootState.SelectedDevice = meter;
            await core.RunExchangeCommon(DeviceActionType.Read, information);
            var read = core.Jobs.Last();
            await CoreHost.Until(() => read.Complete != null);
            Assert.True(read.Status == AtJobStatus.Complete, read.Exception?.ToString());
            // Values[0] of each parameter holds what the read brought back from the MeterStandIn
            // responder.
            Assert.Equal(["010012345", "1.03", "3200"], information.AllParameters.Select(x => x.Values[0].Value));
        }

        // A second host on the same TestDirs reads the stored state, so everything asserted here
        // had to survive the first host's disposal.
        await using (var host = await CoreHost.Start(dirs))
        {
            // Exactly one net object and one device are expected, so nothing was duplicated on
            // reload.
            var netObject = Assert.Single((await host.Core.Get<AtNet>()).Result!.Objects);
            var meter = Assert.Single(netObject.NetDevices);
            Assert.Equal("Meter 1", meter.Caption);
            Assert.Equal("1231231", meter.Data.Session!.Password);
            Assert.Contains(meter.AllNodes, x => x.Symbol == "CE100_LIB_NODE_INFORMATION");
        }
        stop.Cancel();
    }

    /// <summary>
    /// Cancels an open session while the meter has accepted the connection but never answers, and
    /// expects the job to end as Cancelled rather than as an error or completion.
    /// </summary>
    [Fact]
    public async Task OpenSessionCancelledWhileTheMeterIsSilentEndsCancelled()
    {
        using var dirs = new TestDirs();
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.TCP", "CHANNELS");
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.Iec62056_21", "PROTO");
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.CE100", "DEVICES");
        dirs.InstallLibrary("Oblatia.AdminTools.Libs.CE100", "DEVICESUI");
        // Port 0 lets the system pick the port; this listener accepts the connection but never
        // reads or writes, so the open waits for an answer that does not come.
        using var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        await using var host = await CoreHost.Start(dirs);
        var core = host.Core;
        var version = host.Services.GetRequiredService<IAdminToolsLibraryStore>().DevicesLibraryUI["DL_UI_CE100"].DeviceLibraryFs.DevVersions[0];
        var netObject = await core.Send<AddNetObjectRequest, AtNetObject>(new AddNetObjectRequest("Substation 5"));
        var channel = await core.Send<AddNetChannelRequest, AtNetCommChannel>(new AddNetChannelRequest("CHAN_TYPE_TCP", JsonSerializer.Serialize(
            new Dictionary<string, string> { ["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1", ["CHAN_TYPE_TCP_OP_IP_PORT"] = ((IPEndPoint)silent.LocalEndpoint).Port.ToString() })));
        var meter = await core.Send<AddNetDeviceRequest, AtNetDevice>(new AddNetDeviceRequest(netObject, "Meter 1", "DL_UI_CE100", version.Symbol, channel));

        await core.OpenSession(meter);
        var open = core.Jobs.Last();
        // Waiting for the accept (at most ten seconds, otherwise WaitAsync throws) ensures the
        // cancel lands while the core is connected and waiting, not before it has reached the
        // meter.
        using var client = await silent.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(10));
        open.Cancel();

        // A larger limit than the default is passed to CoreHost.Until, since the job first has to
        // notice the cancel while it waits on the silent socket.
        await CoreHost.Until(() => open.Complete != null, 30);
        Assert.True(open.Status == AtJobStatus.Cancelled, $"{open.Status} {open.Exception}");
    }

    /// <summary>
    /// A channel bound while the online session is busy (its close cannot run) leaves the session
    /// on the channel its device still talks over.
    /// </summary>
    [Fact]
    public async Task ChannelBoundToASessionBusyWithTheMeterIsNotSwappedUnderIt()
    {
        using var dirs = new TestDirs();
        using var stop = new CancellationTokenSource();
        var port = FreePort();
        _ = new MeterStandIn.TcpHost(new IPEndPoint(IPAddress.Loopback, port), MeterStandIn.IecResponder.Ce100()).RunAsync(stop.Token);
        // Install with Iec62056_21 and CE100 puts in the same four libraries the first test
        // installs by hand.
        await using var host = await CoreHost.Start(Install(dirs, "Iec62056_21", "CE100"));
        var core = host.Core;
        var (meter, channel) = await AddMeter(host, "CE100", port, new DeviceSessionData { DestinationAddr = "1231231", Password = "1231231", Timeout = 15 });
        await core.OpenSession(meter);
        var open = core.Jobs.Last();
        await CoreHost.Until(() => open.Complete != null);
        // The session object of the opened meter is reached through the AtNetDeviceImpl cast.
        var session = ((AtNetDeviceImpl)meter).Session!;
        var other = await TcpChannel(core, port);

        // The read is started and not awaited, so the channel is bound while the session is still
        // busy with the meter.
        var reading = session.ReadState("ST_SERIAL_NUMBER");
        // Binding another channel during the read must not replace the one in use: the session
        // keeps the original channel, and the pending read still gets its serial number.
        session.BindChannel(other);

        Assert.Same(channel, session.Channel);
        Assert.Equal("010012345", await reading);
        stop.Cancel();
    }

    /// <summary>
    /// A CE901 that refuses the password (NAK) is taken out of its program mode (B0) before the
    /// open fails; the libraries come from the solution's build.
    /// </summary>
    [Fact]
    public async Task OpenSessionRefusedByTheMeterEndsItsProgramMode()
    {
        using var dirs = new TestDirs();
        // The MeterStandIn host writes its traffic to Console.Out, so the console is swapped for a
        // StringWriter whose text the test inspects.
        var standInLog = new StringWriter();
        var console = Console.Out;
        Console.SetOut(standInLog);
        using var stop = new CancellationTokenSource();
        var port = FreePort();
        _ = new MeterStandIn.TcpHost(new IPEndPoint(IPAddress.Loopback, port), MeterStandIn.IecResponder.Ce901()).RunAsync(stop.Token);
        try
        {
            await using var host = await CoreHost.Start(Install(dirs, "Iec", "CE901"));
            var core = host.Core;
            // The password here is one the CE901 responder refuses, so the open has to fail.
            var (meter, _) = await AddMeter(host, "CE901", port, new DeviceSessionData { Password = "654321", Timeout = 15 });

            await core.OpenSession(meter);
            var open = core.Jobs.Last();
            await CoreHost.Until(() => open.Complete != null, 30);

            // Any end other than Complete is accepted, since only the refusal is being tested.
            Assert.NotEqual(AtJobStatus.Complete, open.Status);
            // The log is searched from the end. The condition holds once the last "<< 0142300371"
            // entry sits after the last ">> 15" entry, so the closing frame came after the
            // refusal. With neither present, both indexes are -1 and the wait goes on.
            await CoreHost.Until(() => standInLog.ToString() is var log && log.LastIndexOf("<< 0142300371") > log.LastIndexOf(">> 15"), 10);
        }
        finally
        {
            // Console.Out is restored in finally, so a failed assertion does not leave the writer
            // capturing output of the tests that follow.
            Console.SetOut(console);
            stop.Cancel();
        }
    }

    /// <summary>
    /// Loads the GSM configurator plugin after a CE100 meter exists and checks that its module
    /// pages join that meter's tree, read and write through the meter, and appear in meters added
    /// later.
    /// </summary>
    [Fact]
    public async Task GsmPluginShowsModulePagesInMetersTree()
    {
        using var dirs = new TestDirs();
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.TCP", "CHANNELS");
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.Iec62056_21", "PROTO");
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.CE100", "DEVICES");
        dirs.InstallLibrary("Oblatia.AdminTools.Libs.CE100", "DEVICESUI");
        dirs.InstallLibrary("Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin", "Plugins");
        using var stop = new CancellationTokenSource();
        var port = FreePort();
        // Responders.All maps a responder name to a factory; the "ce100gsm" entry is created and
        // served on the port.
        _ = new MeterStandIn.TcpHost(new IPEndPoint(IPAddress.Loopback, port), MeterStandIn.Responders.All["ce100gsm"]()).RunAsync(stop.Token);
        await using var host = await CoreHost.Start(dirs);
        var core = host.Core;
        var version = host.Services.GetRequiredService<IAdminToolsLibraryStore>().DevicesLibraryUI["DL_UI_CE100"].DeviceLibraryFs.DevVersions[0];
        var netObject = await core.Send<AddNetObjectRequest, AtNetObject>(new AddNetObjectRequest("Substation 9"));
        // Adds a meter with no channel; it is used only at the end, to show that a device created
        // after the plugin is enabled already has the module pages.
        Task<AtNetDevice> AddMeter(string caption) => core.Send<AddNetDeviceRequest, AtNetDevice>(new AddNetDeviceRequest(netObject, caption, "DL_UI_CE100", version.Symbol));
        // The module is looked for one level below the top nodes, among the children of every top
        // node. The result is null until the plugin has added it.
        static TreeNode? Module(AtNetDevice meter) => meter.Data.TreeNodes.ToList().SelectMany(x => x.TreeNodes ?? []).FirstOrDefault(x => x.Symbol == "GsmConfigurator_RootNode");

        // The meter's tree exists before the plugin extends it; the meter is on a TCP channel to the stand-in.
        var channel = await core.Send<AddNetChannelRequest, AtNetCommChannel>(new AddNetChannelRequest("CHAN_TYPE_TCP", JsonSerializer.Serialize(
            new Dictionary<string, string> { ["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1", ["CHAN_TYPE_TCP_OP_IP_PORT"] = port.ToString() })));
        var first = await core.Send<AddNetDeviceRequest, AtNetDevice>(new AddNetDeviceRequest(netObject, "Meter 1", "DL_UI_CE100", version.Symbol, channel));
        first.Data.Session = new DeviceSessionData { DestinationAddr = "1231231", Password = "1231231", Timeout = 15 };
        await core.Send(new UpdateNetDeviceRequest(first, channel, ((AtNetDeviceImpl)first).Protocol));
        var plugins = host.Services.GetRequiredService<IPluginManager>();
        // Plugins are loaded from the Plugins folder the library was installed into, and the
        // single one found is enabled.
        plugins.LoadPlugins(dirs.Plugins);
        plugins.EnablePlugin(Assert.Single(plugins.Plugins));

        // The plugin attaches its pages to the existing meter without a call from the test, so the
        // test polls until the module node shows up.
        await CoreHost.Until(() => Module(first) != null);
        // The node that holds the module must be flagged IsExternal.
        Assert.Contains(first.Data.TreeNodes, x => x.TreeNodes?.Contains(Module(first)!) == true && x.IsExternal);
        var settings = Assert.Single(Module(first)!.TreeNodes!, x => x.Caption == "General settings");
        var apn = settings.PageObj!.Groups.SelectMany(x => x.Parameters).Single(x => x.Caption == "APN");
        // What the user enters: the meter's password for the module port, then a new APN.
        static void Enter(Parameter parameter, object value)
        {
            parameter.Values[0].Value = value;
            parameter.Values[0].TriggerValueUpdated(new ParameterValueUpdatedArg { IsUserValueUpdate = true });
            parameter.State = ParameterState.Checked;
        }
        core.RootState.SelectedDevice = first;
        // Runs one exchange on the settings page for the selected meter, waits up to the given
        // limit for the newest job, and checks the status it should end with.
        async Task Exchange(DeviceActionType action, AtJobStatus status = AtJobStatus.Complete)
        {
            await core.RunExchangeCommon(action, settings);
            var job = core.Jobs.Last();
            await CoreHost.Until(() => job.Complete != null, 60);
            Assert.True(job.Status == status, job.Exception?.ToString());
        }
        // The meter refuses its module port to a wrong password (the default one): the exchange fails, nothing is read.
        await Exchange(DeviceActionType.Read, AtJobStatus.Error);
        Assert.Equal("internet", apn.Values[0].Value);
        // The page reads and writes the module behind the meter's port.
        Enter(Module(first)!.TreeNodes![0].PageObj!.Groups[0].Parameters.Single(x => x.Caption == "PasswordMek"), "1231231");
        await Exchange(DeviceActionType.Read);
        Assert.Equal("iot.meter", apn.Values[0].Value);
        Enter(apn, "m2m.test");
        await Exchange(DeviceActionType.Write);
        // The APN is cleared before reading it back, so the final assertion proves the value came
        // from the meter and not from what was entered.
        apn.Values[0].Value = "";
        await Exchange(DeviceActionType.Read);
        Assert.Equal("m2m.test", apn.Values[0].Value);

        // A meter added afterwards has the pages in its tree from the start.
        Assert.NotNull(Module(await AddMeter("Meter 2")));
        stop.Cancel();
    }

    [Fact]
    public async Task Ce841PageButtonRunsItsCommand()
    {
        using var dirs = new TestDirs();
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.TCP", "CHANNELS");
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.CCO_376._2", "PROTO");
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.CE841", "DEVICES");
        dirs.InstallLibrary("Oblatia.AdminTools.Libs.CE841", "DEVICESUI");
        using var stop = new CancellationTokenSource();
        var port = FreePort();
        _ = new MeterStandIn.TcpHost(new IPEndPoint(IPAddress.Loopback, port), new MeterStandIn.CcoResponder()).RunAsync(stop.Token);

        await using var host = await CoreHost.Start(dirs);
        var core = host.Core;
        var version = host.Services.GetRequiredService<IAdminToolsLibraryStore>().DevicesLibraryUI["DL_UI_CE841"].DeviceLibraryFs.DevVersions[0];
        var netObject = await core.Send<AddNetObjectRequest, AtNetObject>(new AddNetObjectRequest("Substation 3"));
        var channel = await core.Send<AddNetChannelRequest, AtNetCommChannel>(new AddNetChannelRequest("CHAN_TYPE_TCP", JsonSerializer.Serialize(
            new Dictionary<string, string> { ["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1", ["CHAN_TYPE_TCP_OP_IP_PORT"] = port.ToString() })));
        var coordinator = await core.Send<AddNetDeviceRequest, AtNetDevice>(new AddNetDeviceRequest(netObject, "Coordinator", "DL_UI_CE841", version.Symbol, channel));
        core.RootState.SelectedDevice = coordinator;
        async Task Complete(AtJob job)
        {
            await CoreHost.Until(() => job.Complete != null);
            Assert.True(job.Status == AtJobStatus.Complete, job.Exception?.ToString());
        }

        var page = coordinator.AllNodes.First(x => x.Symbol == "CE841_NETWORK_COMMANDS").PageObj!;
        // The first toolbar value is a stack panel whose first push button is the one pressed. Its
        // Clicked handler is called directly, with the button as sender.
        var clear = ((AtStackPanel)((CommonPageData)page.Data!).Toolbar.Values[0]).Children.OfType<AtPushButton>().First();
        clear.Clicked!(clear, EventArgs.Empty);
        // No other job has run on this host, so the click must have produced the only entry in
        // core.Jobs.
        await Complete(Assert.Single(core.Jobs));
        // Once its job completes, the command on the page is back in the Init state.
        Assert.Equal(AtCommandState.Init, page.Commands[0].State);

        var count = coordinator.AllNodes.First(x => x.Symbol == "CE841_COUNT");
        await core.RunExchangeCommon(DeviceActionType.Read, count);
        await Complete(core.Jobs.Last());
        // Values are compared as strings, so any value type the count node's two parameters hold
        // compares by its text.
        Assert.Equal(["0", "64"], count.AllParameters.Select(x => x.Values[0].Value?.ToString()));
        stop.Cancel();
    }

    /// <summary>Puts the TCP channel, the protocol, the driver and the UI library of a meter where the core loads them.</summary>
    private static TestDirs Install(TestDirs dirs, string protocol, string meter)
    {
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.TCP", "CHANNELS");
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers." + protocol, "PROTO");
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers." + meter, "DEVICES");
        dirs.InstallLibrary("Oblatia.AdminTools.Libs." + meter, "DEVICESUI");
        return dirs;
    }

    /// <summary>Adds a meter of the library, on a TCP channel to the port, with its session settings, as the window's Add device does.</summary>
    private static async Task<(AtNetDevice Meter, AtNetCommChannel Channel)> AddMeter(CoreHost host, string meter, int port, DeviceSessionData session)
    {
        // The UI library key is "DL_UI_" plus the meter name, e.g. "DL_UI_CE901", and its first
        // version is used. The net object caption becomes "Substation CE901".
        var version = host.Services.GetRequiredService<IAdminToolsLibraryStore>().DevicesLibraryUI["DL_UI_" + meter].DeviceLibraryFs.DevVersions[0];
        var netObject = await host.Core.Send<AddNetObjectRequest, AtNetObject>(new AddNetObjectRequest("Substation " + meter));
        var channel = await TcpChannel(host.Core, port);
        var device = await host.Core.Send<AddNetDeviceRequest, AtNetDevice>(new AddNetDeviceRequest(netObject, "Meter 1", "DL_UI_" + meter, version.Symbol, channel));
        // The session settings take effect only after the update request that follows stores them
        // with the channel and the device's protocol.
        device.Data.Session = session;
        await host.Core.Send(new UpdateNetDeviceRequest(device, channel, ((AtNetDeviceImpl)device).Protocol));
        return (device, channel);
    }

    /// <summary>
    /// Channel settings are a JSON object keyed by the TCP library's option symbols; the address is
    /// always loopback, and the port is written as decimal text.
    /// </summary>
    private static Task<AtNetCommChannel> TcpChannel(IAdminToolsCore core, int port)
        => core.Send<AddNetChannelRequest, AtNetCommChannel>(new AddNetChannelRequest("CHAN_TYPE_TCP", JsonSerializer.Serialize(
            new Dictionary<string, string> { ["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1", ["CHAN_TYPE_TCP_OP_IP_PORT"] = port.ToString() })));

    /// <summary>
    /// Binding to port 0 makes the system pick a free loopback port. The probe is disposed on
    /// return, so a MeterStandIn host can listen on the returned port.
    /// </summary>
    private static int FreePort()
    {
        using var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        return ((IPEndPoint)probe.LocalEndpoint).Port;
    }

    /// <summary>
    /// Backs up the database between two adds, restores that backup, and expects the next start to
    /// see only the object added before the backup.
    /// </summary>
    [Fact]
    public async Task DatabaseBackupIsRestored()
    {
        using var dirs = new TestDirs();
        await using (var host = await CoreHost.Start(dirs))
        {
            await host.Core.Send<AddNetObjectRequest, AtNetObject>(new AddNetObjectRequest("Before backup"));
            await host.Services.GetRequiredService<SqliteBackuper>().Backup();
            await host.Core.Send<AddNetObjectRequest, AtNetObject>(new AddNetObjectRequest("After backup"));
        }

        await using (var host = await CoreHost.Start(dirs))
        {
            var backuper = host.Services.GetRequiredService<SqliteBackuper>();
            // Exactly one backup file must exist after the single Backup call.
            Assert.Single(backuper.BackupFiles);
            // The host is disposed before restoring, so no core uses the database while its file
            // is replaced; the await using disposes it again when the block ends.
            await host.DisposeAsync();
            backuper.RestoreBackup(backuper.BackupFiles[0].FullName);
        }

        await using (var host = await CoreHost.Start(dirs))
        {
            var net = (await host.Core.Get<AtNet>()).Result!;
            Assert.Equal(["Before backup"], net.Objects.Select(x => x.Caption));
        }
    }

    /// <summary>
    /// C# script text whose last expression, new Doubling(), is the value the script yields. It
    /// reads parameter "x" as an int and stores twice that under host.Id: with x = 21 the result is
    /// 42.
    /// </summary>
    internal const string DoublingScript = """
        public class Doubling : IScript
        {
            public string Name => "Doubling";
            public IReadOnlyDictionary<string, ParameterDefinition> Parameters { get; } = new Dictionary<string, ParameterDefinition> { ["x"] = new("x", "x", typeof(int)) };
            public IReadOnlyDictionary<string, ActionSlot> ActionSlots { get; } = new Dictionary<string, ActionSlot>();
            public Task<ActionResult> ExecuteAsync(ScenarioContext context, IReadOnlyDictionary<string, object> parameters,
                IReadOnlyDictionary<string, ActionBase> actions, ScriptHostInfo host, System.Threading.CancellationToken cancellationToken)
            {
                context.TryAddResult(host.Id, parameters.GetParam<int>("x") * 2);
                return Task.FromResult(ActionResult.None);
            }
        }
        new Doubling()
        """;

    [Fact]
    public async Task ScenarioWithCSharpScriptRunsAndGivesItsResult()
    {
        using var dirs = new TestDirs();
        await using var host = await CoreHost.Start(dirs);
        // The script action carries x = 21; the stored result is looked up by this action's Id.
        var script = new CSharpScriptAction(DoublingScript).AddParameter("x", 21);
        Assert.True((await host.Core.Add<ScenarioResponse, AddScenarioRequest>(new AddScenarioRequest("Double it", script))).Success);

        var scenario = Assert.Single((await host.Core.List<ScenarioResponse>()).Result!);
        // The job is built from the root action of the scenario read back from the list, not from
        // the script object above, so the run also covers storage.
        var job = new ScenarioJob(null!, scenario.RootAction!, () => scenario.Name);
        await host.Core.ScheduleJob(job);

        // The status is checked right after ScheduleJob's await, with no polling, so the job must
        // have finished when that task completed.
        Assert.True(job.Status == AtJobStatus.Complete, job.Exception?.ToString());
        Assert.Contains(job, host.Core.Jobs);
        // Results are keyed by the action's Id, which is the host.Id the script used; 21 doubled
        // gives 42.
        Assert.Equal(42, job.Context!.Results[script.Id]);
    }

    [Fact]
    public async Task ScenarioWithAnEmptyParameterAndOneOfADataModelTypeIsStoredAndListedBack()
    {
        using var dirs = new TestDirs();
        await using var host = await CoreHost.Start(dirs);
        // One parameter is null and one is a DeviceActionType value; both must come back from
        // storage with their value and type.
        var script = new CSharpScriptAction(DoublingScript).AddParameter(("x", 21), ("note", null!), ("action", DeviceActionType.Write));
        Assert.True((await host.Core.Add<ScenarioResponse, AddScenarioRequest>(new AddScenarioRequest("Kept", script))).Success);

        var stored = Assert.IsType<CSharpScriptAction>(Assert.Single((await host.Core.List<ScenarioResponse>()).Result!).RootAction);
        Assert.Null(stored.Parameters["note"]);
        Assert.Equal(DeviceActionType.Write, stored.Parameters["action"]);
    }

    [Fact]
    public async Task ScenarioWhoseNameHasASlashIsExportedIntoTheChosenFolderAndImportedBack()
    {
        using var dirs = new TestDirs();
        await using var host = await CoreHost.Start(dirs);
        await host.Core.Add<ScenarioResponse, AddScenarioRequest>(new AddScenarioRequest("Day 1/2", new CSharpScriptAction(DoublingScript)));
        // The export folder is created inside the test data directory, so it is removed with the
        // rest of TestDirs.
        var folder = Directory.CreateDirectory(Path.Combine(dirs.Data, "export")).FullName;

        var exchange = host.Services.GetRequiredService<IScenarioExchange>();
        // The name "Day 1/2" contains a path separator, yet the export must land inside the chosen
        // folder: exactly one file is expected there.
        await exchange.Export(folder, Assert.Single((await host.Core.List<ScenarioResponse>()).Result!));
        Assert.Equal("Day 1/2", (await exchange.Import(Assert.Single(Directory.GetFiles(folder)))).Name);
    }

    [Fact]
    public async Task LongTermNotificationIsListedUntilRead()
    {
        using var dirs = new TestDirs();
        // Registers a publisher named "Tests" and defines the "Alarm" notification type; each host
        // has to do this again after a restart.
        async Task<NotificationPublisher> Register(IAdminToolsCore core)
        {
            var publisher = (await core.Send<NotificationPublisherRegistrationRequest, NotificationPublisherRegistrationResponse>(
                new("Tests", new StringLocalizer(Oblatia.AdminTools.SharedResources.Properties.Resources.ResourceManager), new NotificationCommandsRegistry()))).Publisher!;
            await publisher.DefineNotificationType("Alarm", MessageType.Warning, "Alarm");
            return publisher;
        }

        await using (var host = await CoreHost.Start(dirs))
        {
            // The handler runs on the event bus, so the test records the event and polls for it
            // instead of asserting at once.
            NewNotificationEventReceived? received = null;
            // Disposing the returned subscription when the block ends stops the handler before the
            // host goes away.
            using var _ = host.Services.GetRequiredService<IAdminToolsEventBus>()
                .Subscribe<Oblatia.AdminTools.Core.Events.NewNotificationEvent>((_, e) => received = new(e.Notification));
            var publisher = await Register(host.Core);
            // PublishImportant makes the notification long term, which is what lets it outlive the
            // restart below.
            await publisher.PublishImportant("Alarm", new NotificationContentBuilder().ConfigureTitle(x => x.Text = "Door open").Build());

            var listed = Assert.Single(await host.Core.Send<GetNotificationsRequest, List<Notification>>(new()));
            Assert.Equal("Door open", listed.Content!.Title!.Text);
            await CoreHost.Until(() => received?.Notification == listed);
        }

        await using (var host = await CoreHost.Start(dirs))
        {
            // Before the publisher registers again, the restarted core lists nothing; the stored
            // notification appears only after registration.
            Assert.Empty(await host.Core.Send<GetNotificationsRequest, List<Notification>>(new()));
            await Register(host.Core);
            var listed = Assert.Single(await host.Core.Send<GetNotificationsRequest, List<Notification>>(new()));
            Assert.Equal("Door open", listed.Content!.Title!.Text);
            // Deleting it marks it read, so the third host lists nothing even after the publisher
            // registers.
            await host.Core.Send(new DeleteNotificationRequest(listed));
        }

        await using (var host = await CoreHost.Start(dirs))
        {
            await Register(host.Core);
            Assert.Empty(await host.Core.Send<GetNotificationsRequest, List<Notification>>(new()));
        }
    }

    [Fact]
    public async Task LongTermNotificationKeepsItsTitleKeyAndBodyAfterRestart()
    {
        using var dirs = new TestDirs();
        async Task<NotificationPublisher> Register(IAdminToolsCore core)
        {
            var publisher = (await core.Send<NotificationPublisherRegistrationRequest, NotificationPublisherRegistrationResponse>(
                new("Tests", new StringLocalizer(Oblatia.AdminTools.SharedResources.Properties.Resources.ResourceManager), new NotificationCommandsRegistry()))).Publisher!;
            await publisher.DefineNotificationType("Push", MessageType.Information, "Push");
            return publisher;
        }

        // The title and body are given as text keys, not text, and the restarted host must return
        // both keys unchanged.
        await using (var host = await CoreHost.Start(dirs))
            await (await Register(host.Core)).PublishImportant("Push", new NotificationContentBuilder().ConfigureTitle(x => x.TextKey = "Push 208000001")
                .ConfigureBody(x => x.Content = new NotificationTextContentElement { TextKey = "Energy 123456" }).Build());

        await using (var host = await CoreHost.Start(dirs))
        {
            await Register(host.Core);
            var listed = Assert.Single(await host.Core.Send<GetNotificationsRequest, List<Notification>>(new()));
            Assert.Equal("Push 208000001", listed.Content!.Title!.TextKey);
            Assert.Equal("Energy 123456", Assert.IsType<NotificationTextContentElement>(listed.Content.Body!.Content).TextKey);
        }
    }

    [Fact]
    public async Task NotificationTypeTheCoreFailsToRegisterIsReportedToItsPublisher()
    {
        using var dirs = new TestDirs();
        await using var host = await CoreHost.Start(dirs);
        var publisher = (await host.Core.Send<NotificationPublisherRegistrationRequest, NotificationPublisherRegistrationResponse>(
            new("Tests", new StringLocalizer(Oblatia.AdminTools.SharedResources.Properties.Resources.ResourceManager), new NotificationCommandsRegistry()))).Publisher!;
        // The database file is removed after registration, so defining a type cannot be stored.
        // The SqliteException must reach the publisher's caller.
        File.Delete(dirs.DatabaseFile);

        await Assert.ThrowsAsync<Microsoft.Data.Sqlite.SqliteException>(() => publisher.DefineNotificationType("Alarm", MessageType.Warning, "Alarm"));
    }

    /// <summary>
    /// Wraps the notification the event carried, so the lambda can assign it and the wait can
    /// compare it with the listed one.
    /// </summary>
    private record NewNotificationEventReceived(Notification Notification);

    [Fact]
    public async Task LanguageSwitchReachesPluginsAndIsKept()
    {
        using var dirs = new TestDirs();
        // Copying the test assembly into the Plugins folder makes the plugin manager find
        // TestPlugin.
        File.Copy(typeof(TestPlugin).Assembly.Location, Path.Combine(dirs.Plugins, Path.GetFileName(typeof(TestPlugin).Assembly.Location)));
        var russian = CultureInfo.GetCultureInfo("ru-RU");
        try
        {
            await using (var host = await CoreHost.Start(dirs))
            {
                var plugins = host.Services.GetRequiredService<IPluginManager>();
                plugins.LoadPlugins(dirs.Plugins);
                var plugin = Assert.IsType<TestPlugin>(Assert.Single(plugins.Plugins));

                // Setting the culture on the root state is the only trigger; the plugin gets it
                // through SetCultureInfo, and the default UI culture of the process changes too.
                host.Core.RootState.CultureInfo = russian;

                await CoreHost.Until(() => Equals(plugin.Culture, russian));
                Assert.Equal(russian, CultureInfo.DefaultThreadCurrentUICulture);
            }

            // A new host on the same directories must start with the culture chosen before the
            // restart.
            await using (var host = await CoreHost.Start(dirs))
                Assert.Equal(russian, host.Core.RootState.CultureInfo);
        }
        finally
        {
            // The default UI culture is process-wide, so it is reset in finally to keep it from
            // leaking into other tests.
            CultureInfo.DefaultThreadCurrentUICulture = null;
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        }
    }

    [Fact]
    public async Task ChannelLibraryFromAtlibsOpensTcpChannelThroughCore()
    {
        using var dirs = new TestDirs();
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.TCP", "CHANNELS");
        using var echo = new TcpListener(IPAddress.Loopback, 0);
        echo.Start();
        var port = ((IPEndPoint)echo.LocalEndpoint).Port;
        // The echo task accepts one client and sends back each chunk it reads, up to 256 bytes at
        // a time, until a read returns 0 when the client closes.
        var echoing = Task.Run(async () =>
        {
            using var client = await echo.AcceptTcpClientAsync();
            var stream = client.GetStream();
            var buffer = new byte[256];
            int read;
            while ((read = await stream.ReadAsync(buffer)) > 0)
                await stream.WriteAsync(buffer.AsMemory(0, read));
        });

        await using var host = await CoreHost.Start(dirs);
        var settings = JsonSerializer.Serialize(new Dictionary<string, string>
        {
            ["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1",
            ["CHAN_TYPE_TCP_OP_IP_PORT"] = port.ToString(),
        });
        var channel = await host.Core.Send<AddNetChannelRequest, AtNetCommChannel>(new AddNetChannelRequest("CHAN_TYPE_TCP", settings));

        // OpenChannel connects through the TCP library loaded from CHANNELS; the state must be
        // Connected as soon as the call returns.
        await host.Core.OpenChannel(channel);
        Assert.Equal(ConnectionStates.Connected, channel.ConnectionState);

        await channel.WriteAsync([1, 2, 3], 0, 3);
        var answer = new byte[3];
        var total = 0;
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(5));
        // ReadAsync may return fewer bytes than asked, so reads continue at offset total until all
        // three are in. The five-second token ends the loop if the echo never comes.
        while (total < 3)
            total += await channel.ReadAsync(answer, total, 3 - total, timeout.Token);
        Assert.Equal([1, 2, 3], answer);

        await host.Core.CloseChannel(channel);
        Assert.NotEqual(ConnectionStates.Connected, channel.ConnectionState);
    }

    /// <summary>
    /// Open with a setting that fails its check (a DALNOVO channel's system address left empty, not
    /// saved) tells which setting, as Save does, instead of only leaving the channel closed.
    /// </summary>
    [Fact]
    public async Task OpenWithASettingThatFailsItsCheckTellsIt()
    {
        using var dirs = new TestDirs();
        dirs.InstallLibrary("Oblatia.Hes.Exchanger.Drivers.DALNOVO", "CHANNELS");
        await using var host = await CoreHost.Start(dirs);
        var channel = await host.Core.Send<AddNetChannelRequest, AtNetCommChannel>(new AddNetChannelRequest("CHAN_TYPE_DALNOVO"));
        var address = channel.Data!.SettingsPages.SelectMany(x => x.Groups).SelectMany(x => x.Parameters)
            .Single(x => x.Symbol == "CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS");
        address.Values[0].Value = "";

        // The open must throw AtValidationException instead of quietly leaving the channel closed.
        var error = await Assert.ThrowsAsync<Oblatia.AdminTools.DataModel.Exceptions.AtValidationException>(() => host.Core.OpenChannel(channel));

        // The message has to name the failing setting by its caption.
        Assert.Contains(address.Caption, error.Message);
    }
}

/// <summary>A plugin that remembers the culture the program gave it.</summary>
public sealed class TestPlugin : PluginBase
{
    /// <summary>
    /// Null until the program calls SetCultureInfo, after which it holds the last culture passed
    /// in.
    /// </summary>
    public CultureInfo? Culture { get; private set; }
    public override string Symbol => "TEST_PLUGIN";
    public override string Name => "Test plugin";
    public override void Initialize() { }
    /// <summary>
    /// Enable and Disable only flip IsEnabled; this plugin has nothing else to start or stop.
    /// </summary>
    public override void Enable() => IsEnabled = true;
    public override void Disable() => IsEnabled = false;
    public override void Destroy() { }
    public override void SetCultureInfo(CultureInfo culture) => Culture = culture;
}
