// GSMComm stand-in (the GSMComm library is not served): a modem on a serial port driven with AT
// commands in PDU mode (07.05): open and check, send, list, delete, memory status, and raw commands.
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.PduConverter;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.GsmCommunication
{
    /// <summary>AT+CMGL status values.</summary>
    public enum PhoneMessageStatus
    {
        ReceivedUnread = 0,
        ReceivedRead = 1,
        StoredUnsent = 2,
        StoredSent = 3,
        All = 4
    }

    public class DecodedShortMessage(int index, SmsPdu data, PhoneMessageStatus status, string storage)
    {
        public int Index { get; } = index;
        public SmsPdu Data { get; } = data;
        public PhoneMessageStatus Status { get; } = status;
        public string Storage { get; } = storage;
    }

    public class MemoryStatus(int used, int total)
    {
        public int Used { get; } = used;
        public int Total { get; } = total;
    }

    public interface IProtocol
    {
        /// <summary>Sends a command (CR added unless it ends in CR or Ctrl+Z) and returns what the
        /// phone answers until the pattern (a regex) or an error appears.</summary>
        string ExecAndReceiveAnything(string command, string pattern);
    }

    public class GsmCommMain : IProtocol
    {
        private readonly string _portName;
        private readonly int _baudRate;
        private readonly int _timeout;
        private readonly ILogger _logger;
        private readonly StringBuilder _input = new();
        private readonly object _sync = new();
        private SerialPort _port;
        private CancellationTokenSource _readerStop;

        public GsmCommMain(string portName, int baudRate, int timeout, ILogger logger)
        {
            _portName = portName;
            _baudRate = baudRate;
            _timeout = timeout;
            _logger = logger;
        }

        public void Open()
        {
            _port = new SerialPort(_portName, _baudRate) { ReadTimeout = _timeout, WriteTimeout = _timeout };
            _port.Open();
            _readerStop = new CancellationTokenSource();
            var stream = _port.BaseStream;
            var stop = _readerStop.Token;
            Task.Run(async () =>
            {
                var buffer = new byte[512];
                while (!stop.IsCancellationRequested)
                {
                    int n;
                    try { n = await stream.ReadAsync(buffer, stop); }
                    catch (Exception) { break; }
                    if (n <= 0) { await Task.Delay(10); continue; }
                    lock (_sync)
                    {
                        _input.Append(Encoding.Latin1.GetString(buffer, 0, n));
                        Monitor.PulseAll(_sync);
                    }
                }
            });
            try { ExecAndReceiveAnything("ATE0", "OK"); } catch (Exception) { }
        }

        public void Close()
        {
            _readerStop?.Cancel();
            try { _port?.Close(); } catch (Exception) { }
            _port = null;
        }

        public bool IsOpen() => _port?.IsOpen == true;

        public bool IsConnected()
        {
            try { return Regex.IsMatch(ExecAndReceiveAnything("AT", "OK"), @"\bOK\b"); }
            catch (Exception) { return false; }
        }

        public IProtocol GetProtocol() => this;

        public string ExecAndReceiveAnything(string command, string pattern)
        {
            lock (_sync)
            {
                _input.Clear();
                string line = command.EndsWith('\r') || command.EndsWith('\u001a') ? command : command + "\r";
                _logger?.LogDebug("AT --> {Command}", command.TrimEnd('\r', '\u001a'));
                var bytes = Encoding.Latin1.GetBytes(line);
                _port.BaseStream.Write(bytes, 0, bytes.Length);
                _port.BaseStream.Flush();
                var deadline = DateTime.UtcNow.AddMilliseconds(_timeout);
                while (true)
                {
                    string text = Regex.Replace(_input.ToString(), @"\+CMTI:[^\r\n]*\r?\n?", "");
                    if (Regex.IsMatch(text, pattern) || Regex.IsMatch(text, @"(^|\n)(\+CM[SE] )?ERROR[^\r\n]*\r?\n"))
                    {
                        _logger?.LogDebug("AT <-- {Answer}", text.Trim());
                        return text;
                    }
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                        throw new IOException($"No data received from phone after waiting for {_timeout} ms.");
                    Monitor.Wait(_sync, left);
                }
            }
        }

        public void SendMessage(SmsSubmitPdu pdu)
        {
            Check(ExecAndReceiveAnything("AT+CMGF=0", @"\bOK\b"));
            Check(ExecAndReceiveAnything($"AT+CMGS={pdu.ActualLength}\r", ">"));
            Check(ExecAndReceiveAnything(pdu + "\u001a", @"\bOK\b"));
        }

        public DecodedShortMessage[] ReadMessages(PhoneMessageStatus status, string storage)
        {
            SelectStorage(storage);
            Check(ExecAndReceiveAnything("AT+CMGF=0", @"\bOK\b"));
            string answer = Check(ExecAndReceiveAnything($"AT+CMGL={(int)status}", @"\bOK\b"));
            var list = new List<DecodedShortMessage>();
            foreach (Match m in Regex.Matches(answer, @"\+CMGL:\s*(\d+),(\d+),[^\r\n]*\r?\n([0-9A-Fa-f]+)"))
            {
                list.Add(new DecodedShortMessage(int.Parse(m.Groups[1].Value), SmsPdu.Decode(m.Groups[3].Value),
                    (PhoneMessageStatus)int.Parse(m.Groups[2].Value), storage));
            }
            return list.ToArray();
        }

        public void DeleteMessage(int index, string storage)
        {
            SelectStorage(storage);
            Check(ExecAndReceiveAnything($"AT+CMGD={index}", @"\bOK\b"));
        }

        public MemoryStatus GetMessageMemoryStatus(string storage)
        {
            var m = Regex.Match(SelectStorage(storage), @"\+CPMS:\s*(\d+),(\d+)");
            if (!m.Success)
                throw new IOException("Unexpected memory status answer");
            return new MemoryStatus(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
        }

        private string SelectStorage(string storage) => Check(ExecAndReceiveAnything($"AT+CPMS=\"{storage}\"", @"\bOK\b"));

        private static string Check(string answer) =>
            Regex.IsMatch(answer, @"(^|\n)(\+CM[SE] )?ERROR") ? throw new IOException("Phone reports an error: " + answer.Trim()) : answer;
    }
}
