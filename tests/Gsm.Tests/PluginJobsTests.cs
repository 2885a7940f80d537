extern alias standin;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Avalonia.Threading;
using Microsoft.Extensions.Logging.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.CommunicationMethods;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;
using Oblatia.Hes.Exchanger.Core.Stubs;

namespace Gsm.Tests;

/// <summary>The configurator's jobs as its window runs them, against the modem stand-in.</summary>
public class PluginJobsTests : IClassFixture<ModemFixture>
{
    /// <summary>
    /// Static, so a single host and a single loaded plugin serve every test in the class; anything
    /// added to Host.Devices or assigned to Host.Channel stays for later tests.
    /// </summary>
    private static readonly PluginHost Host = new();
    /// <summary>
    /// Static initializers run in textual order, so Host already exists when LoadPlugin is called;
    /// declaring Plugin above Host would call it on null.
    /// </summary>
    private static readonly Main Plugin = Host.LoadPlugin();
    private readonly ModemFixture _modem;

    public PluginJobsTests(ModemFixture modem) => _modem = modem;

    /// <summary>
    /// Selects the module model by its displayed name, and Single throws if no model or several
    /// share that name. A null subscriber leaves the list empty, which the SIM tests use because
    /// they send no SMS.
    /// </summary>
    private SettingsViewModel Settings(string module, string subscriber)
    {
        var settings = new SettingsViewModel(false, NullLogger.Instance) { ComPort = _modem.Port, Password = ModemFixture.Password };
        settings.CurrentModuleModel = settings.ModuleModels.Single(x => x.ModulName == module).GsmModel;
        settings.Subscribers.WaitingTime = 20;
        if (subscriber != null)
            settings.Subscribers.Subscribers.Add(new Subscriber { PhoneNumber = subscriber });
        return settings;
    }

    /// <summary>
    /// Polls every 100 ms for up to 60 s and then asserts InProgress is false, so a job that hangs
    /// fails here rather than at a later assert. RunJobs then executes work the job queued on the
    /// UI thread, so values it posted are in place before the caller checks them.
    /// </summary>
    private static void WaitWhileInProgress(SettingsViewModel settings)
    {
        var deadline = DateTime.UtcNow.AddSeconds(60);
        while (settings.InProgress && DateTime.UtcNow < deadline)
            Thread.Sleep(100);
        Assert.False(settings.InProgress);
        Dispatcher.UIThread.RunJobs();
    }

    [Fact]
    public void The_plugin_adds_module_pages_to_a_meters_tree()
    {
        // The meter is added to the shared host before Enable, and exactly one tree extension is
        // then expected for its library id.
        var meter = PluginHost.Meter("AT_DEVICE_LIB_CE_308", "CE308 (SPODES v3)");
        Host.Devices.Add(meter);
        Plugin.Enable();

        var extension = Assert.Single(Host.TreeExtensions, x => x.DeviceLibraryId == "AT_DEVICE_LIB_CE_308");
        Assert.Equal("CE308 (SPODES v3)", extension.DeviceLibraryVersion);
        Assert.Equal(DevicesLibExtensionPoint.CommunicationModule, extension.ExtensionPoint);
        Assert.Contains(Host.UtilityCommands, x => x.Caption.Length > 0);

        // Builds the module pages for the device node "meter-1": the connect page comes first, and
        // the "General settings" page must carry an APN parameter.
        var root = extension.RootNodeFactory("meter-1", meter, StubRuntime.Instance);
        Assert.Equal("GsmConfigurator_GsmConnectPage", root.TreeNodes[0].Symbol);
        var page = root.TreeNodes.Single(x => x.Caption == "General settings").PageObj;
        Assert.Contains(page!.Groups.SelectMany(x => x.Parameters), x => x.Caption == "APN");
    }

    [Fact]
    public void Settings_sent_by_sms_reach_the_module()
    {
        // Each SMS test uses its own subscriber number, so the fixture's received messages and
        // per-number module state do not mix between tests.
        var settings = Settings("GSM 2G + NB-IoT", "+79990000011");
        var page = new NB02_SettingsViewModel(settings);
        // Only groups marked SelectedForSend go into the SMS.
        page.ApnSettings.SelectedForSend = true;
        page.ApnSettings.AccessPoint.Value = "m2m.test";

        page.SendSms(false);
        WaitWhileInProgress(settings);

        Assert.Equal("OK", settings.Subscribers.Subscribers[0].Status);
        var received = _modem.Network.Received.Last(x => x.Number == "+79990000011").Text;
        // The APN travels hex-encoded with a 00 terminator, so "m2m.test" appears as
        // 6D326D2E74657374 followed by 00. The module stores it under header 35 with the trailing
        // NUL.
        Assert.Contains(Convert.ToHexString(Encoding.ASCII.GetBytes("m2m.test")) + "00", received);
        Assert.Equal("m2m.test\0", Encoding.ASCII.GetString(_modem.Network.Module("+79990000011").Settings[35]));
    }

    [Fact]
    public void Module_state_read_by_sms_is_shown_parsed()
    {
        var settings = Settings("GSM 2G + NB-IoT", "+79990000012");
        var reading = new StateReadingViewModel(settings, new NB02_SettingsViewModel(settings));

        reading.StateCommands.Single(x => x.Value == 1).GetStatusCommand.Execute(null);
        WaitWhileInProgress(settings);

        var state = Assert.Single(reading.ModulStates);
        Assert.Equal("+79990000012", state.PhoneNumber);
        Assert.Equal("861234567890123", state.Imei);
        Assert.Equal("10.0.0.5", state.Ip);
        Assert.Equal("GSM 2G + NB-IoT", state.ModulType);
    }

    [Fact]
    public void Module_settings_read_by_sms_fill_the_shown_settings_page()
    {
        // Uses the whole window view model, because the settings read lands in
        // window.ModulSettings rather than in a page the test builds.
        var window = new MainModalViewModel(Plugin.Logger, false);
        var settings = window.Settings;
        (settings.ComPort, settings.Password, settings.Subscribers.WaitingTime) = (_modem.Port, ModemFixture.Password, 20);
        settings.CurrentModuleModel = settings.ModuleModels.Single(x => x.ModulName == "GSM 2G + NB-IoT").GsmModel;
        settings.Subscribers.Subscribers.Add(new Subscriber { PhoneNumber = "+79990000014" });
        _modem.Network.Module("+79990000014").Settings[35] = Encoding.ASCII.GetBytes("module.apn\0");

        window.StateReading.StateCommands.Single(x => x.Value == 5).GetStatusCommand.Execute(null);
        WaitWhileInProgress(settings);
        // A further pause and dispatcher pass before checking ModulSettings, for UI-thread work
        // that is queued after InProgress is already false.
        Thread.Sleep(200);
        Dispatcher.UIThread.RunJobs();

        Assert.Equal("OK", settings.Subscribers.Subscribers[0].Status);
        Assert.Equal("module.apn", Assert.IsType<NB02_SettingsViewModel>(window.ModulSettings).ApnSettings.AccessPoint.Value);
    }

    [Fact]
    public void Settings_written_to_the_sim_are_read_back_into_the_page()
    {
        var settings = Settings("GSM 2G + NB-IoT", null);
        var page = new NB02_SettingsViewModel(settings);
        page.ApnSettings.SelectedForSend = true;
        page.ApnSettings.AccessPoint.Value = "sim.apn";
        page.NetChannels.Port.IsToSend = true;
        page.NetChannels.Port.Value = 5000;

        // After the fields are overwritten, ReadFromSim must restore the written values, which
        // shows they came from the SIM store and not from the fields. The port is compared through
        // Convert.ToInt32 because its stored value need not be an int.
        page.WriteToSim();
        page.ApnSettings.AccessPoint.Value = "changed";
        page.NetChannels.Port.Value = 1;
        page.ReadFromSim();

        Assert.Equal("sim.apn", page.ApnSettings.AccessPoint.Value);
        Assert.Equal(5000, Convert.ToInt32(page.NetChannels.Port.Value));
    }

    [Fact]
    public void Settings_written_to_the_sim_stay_there_through_a_send_by_sms()
    {
        var settings = Settings("GSM 2G + NB-IoT", "+79990000015");
        var page = new NB02_SettingsViewModel(settings);
        (page.ApnSettings.SelectedForSend, page.ApnSettings.AccessPoint.Value) = (true, "kept.apn");
        // Written before the send; the read after it shows that sending by SMS leaves what
        // WriteToSim stored unchanged.
        page.WriteToSim();

        page.SendSms(false);
        WaitWhileInProgress(settings);
        page.ApnSettings.AccessPoint.Value = "changed";
        page.ReadFromSim();

        Assert.Equal("OK", settings.Subscribers.Subscribers[0].Status);
        Assert.Equal("kept.apn", page.ApnSettings.AccessPoint.Value);
    }

    [Fact]
    public void CeGsmCtrl_settings_are_written_and_read_back_by_sms()
    {
        var settings = Settings("ceGSMCtrl", "+79990000013");
        var page = new Nx02_ceGsmCtrl_SettingsViewModel(settings);
        page.WorkingMode.SelectedWorkingMode.Value = 1;
        page.WorkingMode.SelectedWorkingMode.IsToSend = true;

        page.SendSms(false);
        WaitWhileInProgress(settings);
        Assert.Equal("OK", settings.Subscribers.Subscribers[0].Status);
        Assert.Equal("1", _modem.Network.Module("+79990000013").CtrlSettings["MODE"]);

        // Changes the module side to a text value, which the read must turn into the number 2 in
        // the model.
        _modem.Network.Module("+79990000013").CtrlSettings["MODE"] = "client1";
        settings.SelectedTabIndex = 2; // the read tab: the module state too
        (page.Imei.IsToSend, page.Iccid.IsToSend) = (true, true);
        // With the read tab selected, SendSms(true) asks the module for values, including IMEI and
        // ICCID, which are marked IsToSend.
        page.SendSms(true);
        WaitWhileInProgress(settings);
        Assert.Equal("OK", settings.Subscribers.Subscribers[0].Status);
        Assert.Equal(2, settings.CurrentModuleModel.GetValueCtrl("MODE", 1));
        Assert.Equal("861234567890123", settings.CurrentModuleModel.GetValueCtrl("IMEI", 1));
        Assert.Equal("89701010012345678901", settings.CurrentModuleModel.GetValueCtrl("ICCID", 1));
    }

    [Fact]
    public void CeGsmCtrl_settings_holding_an_invalid_reserve_apn_are_not_sent()
    {
        var settings = Settings("ceGSMCtrl", "+79990000016");
        var page = new Nx02_ceGsmCtrl_SettingsViewModel(settings);
        (page.ReserveAPNsCtrl[0].AccessPoint.Value, page.ReserveAPNsCtrl[0].AccessPoint.IsToSend) = ("bad apn!", true);

        page.SendSms(false);
        WaitWhileInProgress(settings);

        Assert.True(page.IsErrorVisible);
        Assert.DoesNotContain(_modem.Network.Received, x => x.Number == "+79990000016");
    }

    [Fact]
    public async Task A_module_error_read_through_the_meter_fails_the_pages_exchange()
    {
        using var stop = new CancellationTokenSource();
        using var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var meter = (IPEndPoint)probe.LocalEndpoint;
        probe.Stop();
        _ = new standin::MeterStandIn.TcpHost(meter, standin::MeterStandIn.Responders.All["ce100gsm"]()).RunAsync(stop.Token);
        Host.Channel = new TcpLink(meter);
        var root = Plugin.CreateRootNode("meter-gsm", "AT_DEVICE_LIB_CE_100", "CE100", "CE100");
        var node = Main.DeviceNodeStorages.Single(x => x.GUID == "meter-gsm");
        (node.MekPassword, node.DevicePassword) = ("1231231", "87654321");
        var page = root.TreeNodes.Single(x => x.Caption == "General settings").PageObj;

        // The read must fail with an InvalidOperationException whose message is the module's
        // Lang_ERR02 text, and the same text must appear in the host's status bar.
        var error = await Assert.ThrowsAsync<InvalidOperationException>(() => page.Exchange(new PageExchangeContext(DeviceActionType.Read, PluginHost.Proxy<IDeviceSession>.Create(Host)), CancellationToken.None));
        Assert.Equal(Main.GetString("Lang_ERR02", ResourceSource.UsbGsmTools), error.Message);
        Assert.Equal(error.Message, Host.StatusBarMessage);
        stop.Cancel();
    }

    [Fact]
    public async Task A_module_read_through_a_silent_meter_ends_with_the_timeout()
    {
        using var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        // The listener accepts the connection but never answers, so the open can only end by
        // timing out.
        var messaging = new DirectMessaging(new DirectSettings { Channel = new TcpLink((IPEndPoint)silent.LocalEndpoint), MekPassword = "1231231" });
        (SimpleMek.TimeOut, SimpleMek.RequeryAttemptCount) = (500, 1);

        var open = await messaging.Open(CancellationToken.None).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.Equal(Results.Error, open.Result);
        Assert.Equal(Main.GetString("TIME_OUT", ResourceSource.UsbGsmTools), open.Message);
    }

    [Fact]
    public async Task A_module_port_the_meter_refuses_to_hand_over_fails_the_open()
    {
        using var meter = new TcpListener(IPAddress.Loopback, 0);
        meter.Start();
        // Scripted sign-on: the identification line, a password prompt framed by SOH/STX/ETX, an
        // ACK for the password, then answers to the SCSD_ and MODEL reads. The VPPCO request gets
        // NAK (0x15), which the open must report with the NAK message.
        _ = AnswerAsync(meter, [("/?", "/OBL5CE100\r\n"), ("\u0006", "\u0001P0\u0002(00000000)\u0003"), ("P1", "\u0006"),
            ("SCSD_", "\u0002SCSD_(1,0,1000,1,0,1)\u0003"), ("MODEL", "\u0002MODEL(0)\u0003"), ("VPPCO", "\u0015")]);
        var messaging = new DirectMessaging(new DirectSettings { Channel = new TcpLink((IPEndPoint)meter.LocalEndpoint), MekPassword = "1231231" });
        (SimpleMek.TimeOut, SimpleMek.RequeryAttemptCount) = (500, 1);

        var open = await messaging.Open(CancellationToken.None).WaitAsync(TimeSpan.FromSeconds(60));

        Assert.Equal(Results.Error, open.Result);
        Assert.Equal(Main.GetString("NAK", ResourceSource.UsbGsmTools), open.Message);
    }

    [Fact]
    public async Task A_module_message_that_cannot_be_written_fails_the_send()
    {
        // Connect succeeds but every write throws IOException("unplugged"), so Send must return
        // Error carrying that exception's message.
        var messaging = new DirectMessaging(new DirectSettings { Channel = new UnpluggedLink() });

        var sent = await messaging.Send(["0102"], 0, CancellationToken.None, null).WaitAsync(TimeSpan.FromSeconds(60));

        Assert.Equal(Results.Error, sent.Result);
        Assert.Equal("unplugged", sent.Message);
    }

    /// <summary>A meter on the line: each request holding a text gets its reply (a frame with its BCC), the rest none.</summary>
    private static async Task AnswerAsync(TcpListener listener, (string Request, string Reply)[] replies)
    {
        // Serves a single client and keeps answering until ReadAsync returns 0, which means the
        // peer closed the connection.
        using var client = await listener.AcceptTcpClientAsync();
        var stream = client.GetStream();
        var buffer = new byte[256];
        for (int read; (read = await stream.ReadAsync(buffer)) > 0;)
        {
            // Masking each byte with 0x7F drops a parity bit, so requests sent as 7-bit characters
            // with parity still match their text. The first matching entry in array order wins,
            // and an unmatched request gets an empty write, which sends nothing.
            var request = new string(buffer[..read].Select(x => (char)(x & 0x7F)).ToArray());
            var reply = replies.FirstOrDefault(x => request.Contains(x.Request)).Reply ?? "";
            if (reply.EndsWith('\u0003'))
                reply += (char)reply.Skip(1).Aggregate(0, (bcc, c) => bcc ^ c);
            await stream.WriteAsync(Encoding.ASCII.GetBytes(reply));
        }
    }

    /// <summary>A port that opens but whose writes fail, as an unplugged adapter's.</summary>
    private sealed class UnpluggedLink : IAtNetCommChannel
    {
        /// <summary>
        /// Reports Ready and connects without error, so Send reaches WriteAsync; reads always
        /// return 0 bytes.
        /// </summary>
        public ConnectionStates ConnectionState => ConnectionStates.Ready;
        public ActionResult Connect(CancellationToken cancellation = default) => ActionResult.OK;
        public ActionResult Disconnect() => ActionResult.OK;
        public ValueTask<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default) => ValueTask.FromResult(0);
        public ValueTask<int> WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default) => throw new IOException("unplugged");
    }
}
