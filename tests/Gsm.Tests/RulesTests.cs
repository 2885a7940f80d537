using Microsoft.Extensions.Logging.Abstractions;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.TextCreate;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.MainCommunicationMethods;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.Validation;
using UsbResources = Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties.Resources;

namespace Gsm.Tests;

public class RulesTests : IClassFixture<ModemFixture>
{
    private readonly ModemFixture _modem;

    public RulesTests(ModemFixture modem) => _modem = modem;

    [Fact]
    public void A_module_refuses_a_wrong_password_and_the_subscriber_shows_why()
    {
        // Uses a password the module is expected to refuse, so the send ends with an error on the
        // subscriber.
        var settings = new SettingsViewModel(false, NullLogger.Instance) { ComPort = _modem.Port, Password = "87654321" };
        settings.CurrentModuleModel = settings.ModuleModels.Single(x => x.ModulName == "GSM 2G + NB-IoT").GsmModel;
        settings.Subscribers.WaitingTime = 20;
        settings.Subscribers.Subscribers.Add(new Subscriber { PhoneNumber = "+79990000021" });
        var page = new NB02_SettingsViewModel(settings);
        page.ApnSettings.SelectedForSend = true;

        page.SendSms(false);
        // The same 100 ms polling as the job tests use, but without asserting or running the
        // dispatcher afterwards.
        var deadline = DateTime.UtcNow.AddSeconds(60);
        while (settings.InProgress && DateTime.UtcNow < deadline)
            Thread.Sleep(100);

        Assert.Equal("ERROR", settings.Subscribers.Subscribers[0].Status);
        Assert.Equal(UsbResources.Lang_ERR02, settings.Subscribers.Subscribers[0].Error);
        // A refused password must leave nothing stored on the module for this number.
        Assert.Empty(_modem.Network.Module("+79990000021").Settings);
    }

    [Fact]
    public void A_modem_port_that_does_not_exist_is_reported()
    {
        // A device path that does not exist: Open must return Error with the EmptyComPort message
        // rather than throw.
        var modem = new GsmUsbModemMain(new GsmUsbModemSettings { ComPort = "/dev/ttyNoSuchModem", BaudRate = 115200, Storage = "SM" });

        var result = modem.Open();

        Assert.Equal(Results.Error, result.Result);
        Assert.Equal(UsbResources.Error_Modem_EmptyComPort, result.Message);
    }

    [Fact]
    public void CeGsmCtrl_replies_must_answer_every_command_and_report_errors()
    {
        var parser = new ParseStatusResponse();
        // The sent message carries two commands after its header line, MODE and APN. "OK\nOK"
        // answers both and succeeds, a single "OK" fails with ERR_CTRL_NUMBERS, and E03 on the
        // second line yields an error naming APN, the command it answers.
        List<string> sent = ["*$12345678$\n|11\nMODE=1\nAPN=SIM1,internet,,"];

        Assert.Equal(Results.Success, parser.ParseResponceCtrl("OK\nOK", sent).Result);
        Assert.Equal(UsbResources.ERR_CTRL_NUMBERS, parser.ParseResponceCtrl("OK", sent).Message);
        var error = parser.ParseResponceCtrl("OK\nE03", sent);
        Assert.Equal(Results.Error, error.Result);
        Assert.Contains("APN", error.Message);
    }

    [Fact]
    public void A_module_status_shows_network_search_for_registration_digit_D_and_cancelled_for_E()
    {
        var nx02 = new Nx02Parser();
        var nx01 = new Nx01Parser();
        foreach (var digit in new[] { "D", "E" })
        {
            // Both parsers get the same status text with only the one digit changed, and must map
            // D and E to their Lang_State_NetRegr_ strings.
            nx02.ParseResponce($"MODULE_STATUS_0111{digit}30", null);
            nx01.ParseResponce($"MODULE_STATUS_0111{digit}30", null);

            Assert.Equal(Main.GetString("Lang_State_NetRegr_" + digit, ResourceSource.UsbGsmTools), nx02.Model.RegistrationState);
            Assert.Equal(Main.GetString("Lang_State_NetRegr_" + digit, ResourceSource.UsbGsmTools), nx01.Model.RegistrationState);
        }
    }

    [Fact]
    public void Legacy_settings_that_do_not_fit_one_sms_are_split_and_the_password_goes_last()
    {
        var model = ModemFixture.LoadModel("Nx02.json");
        // The 60, 30 and 30 character values plus a server name cannot fit one 240-character SMS.
        // Header 42 carries a password value that must end up in the last message.
        foreach (var (header, value) in new (byte, object)[] { (35, new string('a', 60)), (36, new string('b', 30)), (37, new string('c', 30)), (38, "server.example"), (42, "87654321") })
        {
            model.SetValue(header, 1, value);
            model.GetParametrs().First(x => x.Header == header).Send = true;
        }

        // Every message except the last must stay within 240 characters; "2A" is header 42 in hex,
        // followed by the hex of "87654321".
        var sms = TextCreator.GetSmsList(model, ModemFixture.Password, 240, false, 1);

        Assert.True(sms.Count > 1);
        Assert.All(sms.SkipLast(1), x => Assert.True(x.Length <= 240));
        Assert.Contains("2A" + Convert.ToHexString("87654321"u8.ToArray()) + "0017", sms[^1]);
        // GroupStrings throws a plain Exception when a single string (50 characters) exceeds the
        // limit (40), since it cannot be split to fit.
        Assert.Throws<Exception>(() => TextCreator.GroupStrings([new string('x', 50)], 40));
    }

    [Fact]
    public void The_model_of_a_module_is_chosen_by_its_firmware_version()
    {
        var plugin = new PluginHost().LoadPlugin();
        plugin.CreateRootNode("version-check", "LIB", "V", "Meter");
        var node = Main.DeviceNodeStorages.Single(x => x.GUID == "version-check");

        // Firmware 2.19 must select the model whose range starts at 0.0, and 2.20 the model
        // starting at 2.20, so 2.20 is the boundary.
        Assert.Equal("0.0", node.GetGsmModel(ModuleType.Gx04, new ModuleVers("2.19")).FrimwareVersionFrom);
        Assert.Equal("2.20", node.GetGsmModel(ModuleType.Gx04, new ModuleVers("2.20")).FrimwareVersionFrom);
    }

    [Fact]
    public void Server_addresses_are_checked_before_sending()
    {
        Assert.Equal(System.ComponentModel.DataAnnotations.ValidationResult.Success, DataValidators.ValidationIpOrDns("10.0.0.5"));
        Assert.Equal(System.ComponentModel.DataAnnotations.ValidationResult.Success, DataValidators.ValidationIpOrDns("server.example"));
        // The last octet of 500 is out of range, a space is not allowed in a host name, and an
        // empty address fails as well.
        Assert.NotEqual(System.ComponentModel.DataAnnotations.ValidationResult.Success, DataValidators.ValidationIpOrDns("10.0.0.500"));
        Assert.NotEqual(System.ComponentModel.DataAnnotations.ValidationResult.Success, DataValidators.ValidationIpOrDns("server example"));
        Assert.NotEqual(System.ComponentModel.DataAnnotations.ValidationResult.Success, DataValidators.ValidationIpOrDns(""));
    }
}
