/*
 * Builds RS-232 channels from a string settings dictionary. PortName, BaudRate, DataBits, Parity,
 * StopBits, ReadTimeOut and WriteTimeOut are required, and indexing a missing key throws
 * KeyNotFoundException. UseAsync and ParityReplace are optional. The parameterless constructor
 * uses the stub runtime.
 */
using System.IO.Ports;

using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Stubs;
using Oblatia.Hes.Exchanger.Drivers.Rs232;

namespace Oblatia.Hes.Exchanger.Drivers.RS232;

internal class Rs232ChannelFactory : IChannelFactory
{

    private readonly Runtime _runtime;

    /// <summary>
    /// Конструктор поумолчанию.
    /// Для использования в MEF/MAF
    /// </summary>
    public Rs232ChannelFactory() : this(StubRuntime.Instance) { }

    public Rs232ChannelFactory(Runtime runtime)
    {
        _runtime = runtime;
    }

    public Channel CreateChannel(Dictionary<string, string> commChannelSettings)
    {
        string portName = commChannelSettings["PortName"];
        // BaudRate goes through uint.Parse and is cast to int. DataBits and both timeouts go
        // through ushort.Parse, so their values fit in 0–65535.
        int baudRate = (int)commChannelSettings["BaudRate"].Parse(uint.Parse);
        int dataBits = commChannelSettings["DataBits"].Parse(ushort.Parse);
        string parity = commChannelSettings["Parity"];
        // Parity and StopBits accept enum member names in any letter case, for example "even" or
        // "One".
        var parityValue = (Parity)Enum.Parse(typeof(Parity), parity, true);
        string stopBits = commChannelSettings["StopBits"];
        var stopBistsValue = (StopBits)Enum.Parse(typeof(StopBits), stopBits, true);
        int readTimeOut = commChannelSettings["ReadTimeOut"].Parse(ushort.Parse);
        int writeTimeOut = commChannelSettings["WriteTimeOut"].Parse(ushort.Parse);
        // When UseAsync is absent the channel uses the async strategy.
        bool asyncStrategy = commChannelSettings.ContainsKey("UseAsync") ? commChannelSettings["UseAsync"].Parse(bool.Parse) : true;
        // A missing or non-byte ParityReplace value, for example "300", gives null, which the
        // channel turns into 0.
        var parityReplace = commChannelSettings.TryGetValue("ParityReplace", out var parityReplacerStr) && byte.TryParse(parityReplacerStr, out var parityReplacerResult) ? parityReplacerResult : (byte?)null;

        return new Rs232Channel(portName, baudRate, parityValue, dataBits, stopBistsValue, readTimeOut, writeTimeOut, _runtime, parityReplace, asyncStrategy);
    }

    public string CreateIdentifier(Dictionary<string, string> commChannelSettings)
    {
        string portName = commChannelSettings["PortName"];
        return $"RS_232://{portName}";
    }
}
