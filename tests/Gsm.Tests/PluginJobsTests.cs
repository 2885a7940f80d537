using System.Text;
using Avalonia.Threading;
using Microsoft.Extensions.Logging.Abstractions;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;
using Oblatia.Hes.Exchanger.Core.Stubs;

namespace Gsm.Tests;

/// <summary>The configurator's jobs as its window runs them, against the modem stand-in.</summary>
public class PluginJobsTests : IClassFixture<ModemFixture>
{
    private static readonly PluginHost Host = new();
    private static readonly Main Plugin = Host.LoadPlugin();
    private readonly ModemFixture _modem;

    public PluginJobsTests(ModemFixture modem) => _modem = modem;

    private SettingsViewModel Settings(string module, string subscriber)
    {
        var settings = new SettingsViewModel(false, NullLogger.Instance) { ComPort = _modem.Port, Password = ModemFixture.Password };
        settings.CurrentModuleModel = settings.ModuleModels.Single(x => x.ModulName == module).GsmModel;
        settings.Subscribers.WaitingTime = 20;
        if (subscriber != null)
            settings.Subscribers.Subscribers.Add(new Subscriber { PhoneNumber = subscriber });
        return settings;
    }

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
        var meter = PluginHost.Meter("AT_DEVICE_LIB_CE_308", "CE308 (SPODES v3)");
        Host.Devices.Add(meter);
        Plugin.Enable();

        var extension = Assert.Single(Host.TreeExtensions, x => x.DeviceLibraryId == "AT_DEVICE_LIB_CE_308");
        Assert.Equal("CE308 (SPODES v3)", extension.DeviceLibraryVersion);
        Assert.Equal(DevicesLibExtensionPoint.CommunicationModule, extension.ExtensionPoint);
        Assert.Contains(Host.UtilityCommands, x => x.Caption.Length > 0);

        var root = extension.RootNodeFactory("meter-1", meter, StubRuntime.Instance);
        Assert.Equal("GsmConfigurator_GsmConnectPage", root.TreeNodes[0].Symbol);
        var page = root.TreeNodes.Single(x => x.Caption == "General settings").PageObj as Oblatia.AdminTools.DataModel.Page;
        Assert.Contains(page!.Groups.SelectMany(x => x.Parameters), x => x.Caption == "APN");
    }

    [Fact]
    public void Settings_sent_by_sms_reach_the_module()
    {
        var settings = Settings("GSM 2G + NB-IoT", "+79990000011");
        var page = new NB02_SettingsViewModel(settings);
        page.ApnSettings.SelectedForSend = true;
        page.ApnSettings.AccessPoint.Value = "m2m.test";

        page.SendSms(false);
        WaitWhileInProgress(settings);

        Assert.Equal("OK", settings.Subscribers.Subscribers[0].Status);
        var received = _modem.Network.Received.Last(x => x.Number == "+79990000011").Text;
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
        var window = new MainModalViewModel(Plugin.Logger, false);
        var settings = window.Settings;
        (settings.ComPort, settings.Password, settings.Subscribers.WaitingTime) = (_modem.Port, ModemFixture.Password, 20);
        settings.CurrentModuleModel = settings.ModuleModels.Single(x => x.ModulName == "GSM 2G + NB-IoT").GsmModel;
        settings.Subscribers.Subscribers.Add(new Subscriber { PhoneNumber = "+79990000014" });
        _modem.Network.Module("+79990000014").Settings[35] = Encoding.ASCII.GetBytes("module.apn\0");

        window.StateReading.StateCommands.Single(x => x.Value == 5).GetStatusCommand.Execute(null);
        WaitWhileInProgress(settings);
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

        page.WriteToSim();
        page.ApnSettings.AccessPoint.Value = "changed";
        page.NetChannels.Port.Value = 1;
        page.ReadFromSim();

        Assert.Equal("sim.apn", page.ApnSettings.AccessPoint.Value);
        Assert.Equal(5000, Convert.ToInt32(page.NetChannels.Port.Value));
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

        _modem.Network.Module("+79990000013").CtrlSettings["MODE"] = "client1";
        page.SendSms(true);
        WaitWhileInProgress(settings);
        Assert.Equal("OK", settings.Subscribers.Subscribers[0].Status);
        Assert.Equal(2, settings.CurrentModuleModel.GetValueCtrl("MODE", 1));
    }
}
