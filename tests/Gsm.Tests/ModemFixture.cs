using GsmModem;
using MeterStandIn;
using Newtonsoft.Json;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.MainCommunicationMethods;

namespace Gsm.Tests;

/// <summary>The modem stand-in on a pseudo-terminal, and the module models as the plugin ships them.</summary>
public sealed class ModemFixture : IDisposable
{
    public const string Password = "12345678";
    private readonly PseudoTerminal _terminal = PseudoTerminal.Open();
    private readonly Modem _modem;

    public ModemFixture()
    {
        Network = new ModuleNetwork(Password, 8420, "2.6");
        _modem = new Modem(_terminal.Stream, Network);
        _modem.Run();
    }

    public ModuleNetwork Network { get; }

    public string Port => _terminal.DevicePath;

    /// <summary>
    /// Storage defaults to "SM". Callers pass another storage to test it.
    /// </summary>
    public GsmUsbModemSettings Settings(string storage = "SM") => new()
    {
        ComPort = Port, BaudRate = 115200, Storage = storage, WaitIntervalSec = 20, WaitIntervalType = WaitIntervalType.IsSecunds
    };

    public static GsmModel LoadModel(string file)
    {
        using var reader = File.OpenText(Path.Combine(AppContext.BaseDirectory, "GsmModels", file));
        // TypeNameHandling.Auto lets Newtonsoft restore the derived types named by $type in the
        // model files.
        return JsonSerializer.Create(new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto })
            .Deserialize<GsmModel>(new JsonTextReader(reader));
    }

    public void Dispose()
    {
        // The modem is disposed before the terminal whose stream it uses.
        _modem.Dispose();
        _terminal.Dispose();
    }
}
