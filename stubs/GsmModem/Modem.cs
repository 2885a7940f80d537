// GSM modem stand-in: the AT command set (07.05, PDU mode) that the configurator's GSMComm
// stand-in sends, with two message memories ("SM" the SIM, "ME" the phone), +CMTI notices for
// received messages, and SMS handed to the simulated modules of a ModuleNetwork.
using System.Text;
using System.Text.RegularExpressions;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.PduConverter;

namespace GsmModem;

public sealed class Modem : IDisposable
{
    private const int Capacity = 20;
    private readonly Stream _stream;
    private readonly ModuleNetwork _network;
    private readonly object _lock = new();
    private readonly Dictionary<string, SortedDictionary<int, (int Stat, string Pdu)>> _memories = new()
    {
        ["SM"] = new(), ["ME"] = new()
    };
    private readonly string[] _mem = ["SM", "SM", "SM"];
    private readonly CancellationTokenSource _stop = new();
    private bool _echo = true;
    private string _pduCommand;
    private int _messageReference;

    public Modem(Stream stream, ModuleNetwork network)
    {
        _stream = stream;
        _network = network;
    }

    public Action<string> Log { get; set; } = _ => { };

    public void Run() => Task.Run(ReadLoop);

    public void Dispose() => _stop.Cancel();

    private async Task ReadLoop()
    {
        var buffer = new byte[1024];
        var line = new StringBuilder();
        while (!_stop.IsCancellationRequested)
        {
            int n;
            try { n = await _stream.ReadAsync(buffer, _stop.Token); }
            catch (Exception) { await Task.Delay(50); continue; }
            if (n == 0) { await Task.Delay(20); continue; }
            foreach (char c in Encoding.Latin1.GetString(buffer, 0, n))
            {
                if (_pduCommand != null)
                {
                    if (c == '\u001a') { OnPdu(line.ToString().Trim()); line.Clear(); }
                    else if (c == '\u001b') { _pduCommand = null; line.Clear(); Write("\r\nOK\r\n"); }
                    else line.Append(c);
                }
                else if (c == '\r')
                {
                    string command = line.ToString().Trim();
                    line.Clear();
                    if (_echo) Write(command + "\r");
                    if (command.Length > 0) OnCommand(command);
                }
                else if (c != '\n') line.Append(c);
            }
        }
    }

    private void OnCommand(string command)
    {
        string upper = command.ToUpperInvariant();
        Match m;
        lock (_lock)
        {
            if (upper is "AT" or "ATZ" or "AT+CMGF=0" or "AT+CMGF=1") Ok();
            else if (upper is "ATE0" or "ATE1") { _echo = upper == "ATE1"; Ok(); }
            else if (upper == "AT+CPMS?")
                Ok($"+CPMS: {string.Join(",", _mem.Select(s => $"\"{s}\",{_memories[s].Count},{Capacity}"))}");
            else if ((m = Regex.Match(upper, "^AT\\+CPMS=\"(\\w+)\"(?:,\"(\\w+)\")?(?:,\"(\\w+)\")?$")).Success)
            {
                var names = m.Groups.Values.Skip(1).Where(g => g.Success).Select(g => g.Value).ToArray();
                if (names.Any(s => !_memories.ContainsKey(s))) { Error(302); return; }
                for (int i = 0; i < names.Length; i++) _mem[i] = names[i];
                Ok($"+CPMS: {string.Join(",", _mem.Select(s => $"{_memories[s].Count},{Capacity}"))}");
            }
            else if ((m = Regex.Match(upper, @"^AT\+CMG([SW])=(\d+)")).Success)
            {
                _pduCommand = m.Groups[1].Value;
                Write("\r\n> ");
            }
            else if ((m = Regex.Match(upper, @"^AT\+CMGL=(\d)$")).Success)
            {
                int stat = int.Parse(m.Groups[1].Value);
                var sb = new StringBuilder();
                foreach (var (index, sms) in _memories[_mem[0]].ToList())
                {
                    if (stat != 4 && sms.Stat != stat) continue;
                    sb.Append($"+CMGL: {index},{sms.Stat},,{ActualLength(sms.Pdu)}\r\n{sms.Pdu}\r\n");
                    if (sms.Stat == 0) _memories[_mem[0]][index] = (1, sms.Pdu);
                }
                Write("\r\n" + sb + "\r\nOK\r\n");
            }
            else if ((m = Regex.Match(upper, @"^AT\+CMGR=(\d+)$")).Success)
            {
                int index = int.Parse(m.Groups[1].Value);
                if (!_memories[_mem[0]].TryGetValue(index, out var sms)) { Error(321); return; }
                if (sms.Stat == 0) _memories[_mem[0]][index] = (1, sms.Pdu);
                Ok($"+CMGR: {sms.Stat},,{ActualLength(sms.Pdu)}\r\n{sms.Pdu}");
            }
            else if ((m = Regex.Match(upper, @"^AT\+CMGD=(\d+)(?:,(\d))?$")).Success)
            {
                int flag = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0;
                var memory = _memories[_mem[0]];
                if (flag == 4) memory.Clear();
                else if (flag == 0 && !memory.Remove(int.Parse(m.Groups[1].Value))) { Error(321); return; }
                else if (flag is > 0 and < 4)
                    foreach (var key in memory.Where(x => flag == 1 ? x.Value.Stat == 1 : flag == 2 ? x.Value.Stat is 1 or 3 : x.Value.Stat != 0).Select(x => x.Key).ToList())
                        memory.Remove(key);
                Ok();
            }
            else Write("\r\nERROR\r\n");
        }
    }

    private void OnPdu(string hex)
    {
        string command = _pduCommand;
        _pduCommand = null;
        SmsSubmitPdu pdu;
        try { pdu = new SmsSubmitPdu(hex, true, -1); }
        catch (Exception) { lock (_lock) Error(304); return; }
        lock (_lock)
        {
            if (command == "W")
            {
                int index = Store(_mem[1], 2, hex);
                if (index < 0) Error(322); else Ok($"+CMGW: {index}");
                return;
            }
            _messageReference = (_messageReference + 1) % 256;
            Ok($"+CMGS: {_messageReference}");
        }
        Task.Run(async () =>
        {
            string reply = _network.Handle(pdu);
            if (reply == null) return;
            await Task.Delay(300);
            try { Deliver(pdu.DestinationAddress, reply); }
            catch (Exception ex) { Log($"Reply from {pdu.DestinationAddress} not sent: {ex.Message}"); } // e.g. longer than one SMS
        });
    }

    /// <summary>Stores a received text in the receive memory and tells the host with +CMTI.</summary>
    public void Deliver(string from, string text)
    {
        lock (_lock)
        {
            int index = Store(_mem[2], 0, SmsDeliverPdu.Encode(from, text, DateTimeOffset.Now));
            if (index >= 0) Write($"\r\n+CMTI: \"{_mem[2]}\",{index}\r\n");
        }
    }

    private int Store(string memory, int stat, string pdu)
    {
        var slots = _memories[memory];
        for (int i = 1; i <= Capacity; i++)
        {
            if (slots.ContainsKey(i)) continue;
            slots[i] = (stat, pdu);
            return i;
        }
        return -1;
    }

    private static int ActualLength(string pdu) => pdu.Length / 2 - 1 - Convert.ToInt32(pdu[..2], 16);

    private void Ok(string info = null) => Write(info == null ? "\r\nOK\r\n" : $"\r\n{info}\r\n\r\nOK\r\n");

    private void Error(int code) => Write($"\r\n+CMS ERROR: {code}\r\n");

    private void Write(string text)
    {
        var bytes = Encoding.Latin1.GetBytes(text);
        lock (_stream)
        {
            _stream.Write(bytes, 0, bytes.Length);
            _stream.Flush();
        }
    }
}
