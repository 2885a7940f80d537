// GSM modem stand-in: the GSM modules reached by SMS. Each number is one module with its own
// settings table; a legacy module takes binary settings SMS (01 password 02 parameters 03), a
// ceGSMctrl module takes text ("*$password$", then "NAME=value" writes or "NAME#" reads; IMEI#, ICCID#
// and the state reads IMSI#, RSSI#, NetType#, STSIM#, MStatCheck#, DCell#, D47# read the module's own).
// A write changes what a later read returns; a wrong password is refused.
using System.Text;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.PduConverter;

namespace GsmModem;

public sealed class ModuleNetwork(string password, int platform, string version)
{
    private readonly Dictionary<string, SimulatedModule> _modules = new();

    public Action<string> Log { get; set; } = _ => { };

    /// <summary>Every SMS the modules received: number and text (legacy ones as hex).</summary>
    public List<(string Number, string Text)> Received { get; } = new();

    public SimulatedModule Module(string number)
    {
        lock (_modules)
        {
            if (!_modules.TryGetValue(number, out var module))
                _modules[number] = module = new SimulatedModule(password, platform, version);
            return module;
        }
    }

    /// <summary>Passes an SMS to the module at its destination; returns the module's reply text.</summary>
    public string Handle(SmsSubmitPdu pdu)
    {
        var data = pdu.UserData;
        bool binary = (pdu.DataCodingScheme & 0x0C) != 0 && data.Length > 0 && data[0] == 0x01;
        string text = binary ? Convert.ToHexString(data) : pdu.UserDataText;
        lock (Received) Received.Add((pdu.DestinationAddress, text));
        Log($"SMS to {pdu.DestinationAddress}: {text.Replace("\n", "\\n")}");
        var module = Module(pdu.DestinationAddress);
        string reply = binary ? module.HandleLegacy(data) : text.StartsWith("*$") ? module.HandleCtrl(text) : null;
        if (reply != null) Log($"SMS from {pdu.DestinationAddress}: {reply.Replace("\n", "\\n")}");
        return reply;
    }
}

public sealed class SimulatedModule(string password, int platform, string version)
{
    private static readonly string[] CtrlErrorCodes = ["E00", "E01", "E02", "E03", "E04", "E05", "E06"];

    /// <summary>Legacy settings: the value bytes under each parameter header.</summary>
    public Dictionary<byte, byte[]> Settings { get; } = new();

    /// <summary>ceGSMctrl settings: the text after "NAME=".</summary>
    public Dictionary<string, string> CtrlSettings { get; } = new()
    {
        ["MODE"] = "server", ["NetMode"] = "AUTO", ["SmsCRC"] = "disabled", ["APN"] = "internet,,", ["StNet"] = "RegOk"
    };

    public string Imei { get; set; } = "861234567890123";
    public string Iccid { get; set; } = "89701010012345678901";
    public string Imsi { get; set; } = "001010123456789";
    public string Ip { get; set; } = "10.0.0.5";

    /// <summary>ceGSMctrl state (short, so all state reads answer in one 160-character SMS): signal in dBm,
    /// network type, SIM state and the serving cell (cell ID, area code, CSQ, BER, MCC, MNC, channel).</summary>
    public string Rssi { get; set; } = "-73";
    public string NetType { get; set; } = "GSM";
    public string SimState { get; set; } = "READY";
    public string Cell { get; set; } = "101,7,20,0,1,1,62";

    private string Scsd => $"SCSDv{version}.{platform}.1.0.1";

    private string State => $"{Scsd} IMEI:{Imei} CCID:{Iccid} IP:{Ip} IPv6:2001:db8::5 STAT_25 MODULE_STATUS_0111530";

    /// <summary>01, password, 02, then header + value bytes + 17 per parameter, or 2F command FFFF 17; 03 ends.</summary>
    public string HandleLegacy(byte[] sms)
    {
        int start = Array.IndexOf(sms, (byte)0x02);
        int end = Array.LastIndexOf(sms, (byte)0x03);
        if (start < 0 || end < start) return "ERR_01";
        string given = Encoding.ASCII.GetString(sms, 1, start - 1).Split('\0')[0];
        if (given != password) return $"{Scsd} ERR_02";
        var body = sms[(start + 1)..end];
        if (body.Length >= 2 && body[0] == 0x2F)
        {
            return body[1] switch
            {
                0x01 => State,
                0x05 => "0102" + string.Concat(Settings.Select(s => s.Key.ToString("X2") + Convert.ToHexString(s.Value) + "17")) + "03",
                0x06 => $"{Scsd} CCID:{Iccid}",
                0x09 => $"{Scsd} IMEI:{Imei}",
                0x0A => $"{Scsd} IP:{Ip}",
                0x0B => $"{Scsd} MCVAL:{platform}",
                0x0C => $"{Scsd} IPv6:2001:db8::5",
                0x0D => $"{Scsd} ANT_{body[3]}",
                _ => $"{Scsd} ERR_03"
            };
        }
        for (int i = 0; i < body.Length;)
        {
            int eop = Array.IndexOf(body, (byte)0x17, i + 1);
            if (eop < 0) return $"{Scsd} ERR_04";
            lock (Settings) Settings[body[i]] = body[(i + 1)..eop];
            i = eop + 1;
        }
        return $"{Scsd} CONFIG_SAVED {State}";
    }

    /// <summary>"*$password$", "|nm", optional "SIMn", command lines, optional "CRC=": one reply line each.</summary>
    public string HandleCtrl(string sms)
    {
        var lines = sms.Split('\n');
        if (lines[0] != $"*${password}$") return "E02";
        var replies = new List<string>();
        foreach (var line in lines.Skip(1))
        {
            if (line.StartsWith('|') || line.StartsWith("SIM") || line.StartsWith("CRC=") || line.Length == 0) continue;
            int eq = line.IndexOf('='), hash = line.IndexOf('#');
            lock (CtrlSettings)
            {
                if (eq > 0)
                {
                    CtrlSettings[line[..eq]] = line[(eq + 1)..];
                    replies.Add("OK");
                }
                else if (hash > 0)
                    replies.Add(line[..hash] switch
                    {
                        "IMEI" => Imei, "ICCID" => Iccid, "IMSI" => Imsi, "RSSI" => Rssi, "NetType" => NetType, "STSIM" => SimState,
                        "MStatCheck" => $"FW:{version},1 HW:{platform} Test:OK Date:240520",
                        "DCell" => Cell,
                        "D47" => $"1,Test,0,1,<{Cell}>", // registered home, operator, no call, GPRS, the cell
                        var name => CtrlSettings.GetValueOrDefault(name, CtrlErrorCodes[3])
                    });
                else
                    replies.Add(CtrlErrorCodes[1]);
            }
        }
        return string.Join("\n", replies);
    }
}
