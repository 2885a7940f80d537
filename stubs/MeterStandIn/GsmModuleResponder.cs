// Meter stand-in: a meter with a GSM module behind one of its ports, as the GSM configurator reaches
// it over the meter's channel. The meter is another responder (e.g. IecResponder.Ce100()) that gets
// the line through this one; this one adds the meter's module-port registers, answered on an open
// IEC 62056-21 session: R1 "SCSD_()" and "MODEL()", and W1 "VPPCO(hex)" or "CMDDI(hex)" (low byte:
// seconds) that hand the port over. It takes a BCC made as the 7-bit sum as well as the XOR, and
// 7E1 bytes as well as 8N1. After such a write and the break B0 the line goes to the module until
// "!!!!" or until that many seconds pass without traffic. The module speaks the legacy settings
// text: hex of 01, password, 02, body, 03. Body 2F 05 FF FF 17 reads the settings (the reply is
// "0102", header value 17 per setting, "03"); header value 17 ... writes them (the reply is its IMEI
// line and OK); a wrong password gets ERR_02. A DLMS meter (CE208, CE307: their SCSD_ type tells
// the configurator to read MODEL and pick the port) gets its HDLC frames passed to its own responder,
// the rest of the line as above to its IEC 62056-21 side (password 12345678).
//   --mode ce100gsm : the CE100 in IEC mode (iec62056) with a module (password 12345678); with
//                     METER_DLMS_TYPE set (e.g. CE208) that DLMS meter with the module instead
using System.Text;
using System.Threading.Channels;

namespace MeterStandIn;

public sealed class GsmModuleResponder(IResponder meter, IResponder? dlmsMeter = null, string meterType = "1000") : IResponder
{
    private const byte SOH = 0x01, STX = 0x02, ETX = 0x03, ACK = 0x06, NAK = 0x15, EOP = 0x17;
    private const string Password = "12345678", Imei = "861234567890123";
    private readonly Dictionary<string, string> _port = new() { ["SCSD_"] = $"1,0,{meterType},1,0,1", ["MODEL"] = "0" };
    private readonly Dictionary<byte, byte[]> _settings = new() { [0x22] = [1], [0x23] = [.. "iot.meter"u8, 0] };

    /// <summary>The meter of --mode ce100gsm: the CE100, or the DLMS meter of METER_DLMS_TYPE.</summary>
    public static GsmModuleResponder Create() => Environment.GetEnvironmentVariable("METER_DLMS_TYPE") is { Length: > 2 } type
        ? new(new IecResponder($"OBL5{type}", "12345678", null, null, new()), new DlmsResponder(type), type[2..] + "1")
        : new(IecResponder.Ce100());

    public async Task RunAsync(Stream stream, string peer, CancellationToken cancellationToken)
    {
        var line = new MeterLine(stream);
        var meterRun = meter.RunAsync(line, peer, cancellationToken);
        var dlmsLine = new MeterLine(stream);
        var dlmsRun = dlmsMeter?.RunAsync(dlmsLine, peer, cancellationToken) ?? Task.CompletedTask;
        var hdlc = false;
        var chunk = new byte[512];
        var frame = new List<byte>();
        var module = new StringBuilder();
        bool handOver = false, direct = false;
        var seconds = 0;
        var last = DateTime.UtcNow;
        int read;
        while ((read = await stream.ReadAsync(chunk, cancellationToken)) > 0)
        {
            if (dlmsMeter != null && !direct && frame.Count == 0 && (hdlc || chunk[0] == 0x7E))
            {
                hdlc = chunk[read - 1] != 0x7E; // an HDLC frame ends with its flag
                dlmsLine.Feed(chunk[..read]);
                continue;
            }
            var toMeter = new List<byte>();
            for (var i = 0; i < read; i++)
            {
                if (direct && (DateTime.UtcNow - last).TotalSeconds > seconds)
                {
                    direct = false;
                    module.Clear();
                }
                if (direct)
                {
                    last = DateTime.UtcNow;
                    var text = module.Append((char)chunk[i]).ToString();
                    if (text.EndsWith("!!!!"))
                    {
                        direct = false;
                        module.Clear();
                    }
                    else if (text.Length % 2 == 0 && text.StartsWith("01") && text.EndsWith("1703"))
                    {
                        Log.Info($"{peer} module << {text}");
                        await Send(stream, peer, Encoding.ASCII.GetBytes(Module(text)), cancellationToken);
                        module.Clear();
                    }
                    continue;
                }
                var b = (byte)(chunk[i] & 0x7F);
                if (frame.Count == 0 && b != SOH)
                {
                    if (b == '/') line.Open = false;
                    toMeter.Add(b);
                    continue;
                }
                if (frame.Count < 2 || frame[^1] != ETX)
                {
                    frame.Add(b);
                    continue;
                }
                // The frame is complete with its BCC: a port register is answered here, the rest goes to the meter.
                byte sum = 0, xor = 0;
                foreach (var x in frame.Skip(1)) (sum, xor) = ((byte)(sum + x), (byte)(xor ^ x));
                if (b == (sum & 0x7F)) b = xor;
                var body = Encoding.ASCII.GetString([.. frame.Skip(1)]);
                var id = body[..Math.Min(2, body.Length)];
                var stx = body.IndexOf((char)STX);
                var data = stx < 0 ? "" : body[(stx + 1)..^1];
                var open = data.IndexOf('(');
                var code = open > 0 ? data[..open] : data;
                if (b == xor && line.Open && id == "R1" && _port.TryGetValue(code, out var value))
                    await Send(stream, peer, Block($"{code}({value})"), cancellationToken);
                else if (b == xor && line.Open && id == "W1" && open > 0 && data.EndsWith(')') && code is "VPPCO" or "CMDDI")
                {
                    handOver = int.TryParse(data[(open + 1)..^1], System.Globalization.NumberStyles.HexNumber, null, out var word);
                    seconds = word & 0xFF;
                    await Send(stream, peer, [handOver ? ACK : NAK], cancellationToken);
                }
                else
                {
                    if (id == "B0")
                        (line.Open, direct, handOver, last) = (false, handOver, false, DateTime.UtcNow);
                    line.AuthPending = id is "P1" or "P2";
                    toMeter.AddRange([.. frame, b]);
                }
                frame.Clear();
            }
            line.Feed([.. toMeter]);
        }
        line.End();
        dlmsLine.End();
        await Task.WhenAll(meterRun, dlmsRun);
    }

    /// <summary>The module's reply to one settings message (hex text).</summary>
    private string Module(string text)
    {
        if (!text.All(char.IsAsciiHexDigit)) return $"{Imei}\r\nERR_01\r\n";
        var sms = Convert.FromHexString(text);
        var start = Array.IndexOf(sms, STX);
        if (start < 1) return $"{Imei}\r\nERR_01\r\n";
        if (Encoding.ASCII.GetString(sms, 1, start - 1).Split('\0')[0] != Password) return $"{Imei}\r\nERR_02\r\n";
        var body = sms[(start + 1)..^1];
        lock (_settings)
        {
            if (body is [0x2F, 0x05, ..])
                return "0102" + string.Concat(_settings.Select(x => $"{x.Key:X2}{Convert.ToHexString(x.Value)}17")) + "03";
            if (body is [0x2F, ..]) return $"{Imei}\r\nERR_03\r\n";
            for (int i = 0, end; i < body.Length; i = end + 1)
            {
                end = Array.IndexOf(body, EOP, i + 1);
                if (end < 0) return $"{Imei}\r\nERR_04\r\n";
                _settings[body[i]] = body[(i + 1)..end];
            }
        }
        return $"{Imei}\r\nOK\r\n";
    }

    /// <summary>STX, body, ETX, BCC (the XOR of body and ETX).</summary>
    private static byte[] Block(string body)
    {
        byte[] frame = [STX, .. Encoding.ASCII.GetBytes(body), ETX, 0];
        for (var i = 1; i < frame.Length - 1; i++) frame[^1] ^= frame[i];
        return frame;
    }

    private static async Task Send(Stream stream, string peer, byte[] data, CancellationToken cancellationToken)
    {
        await stream.WriteAsync(data, cancellationToken);
        await stream.FlushAsync(cancellationToken);
        Log.Bytes(peer, ">>", data);
    }

    /// <summary>The meter's side of the line: what this responder passes on, and the meter's replies (watched for the password's ACK).</summary>
    private sealed class MeterLine(Stream stream) : Stream
    {
        private readonly Channel<byte[]> _input = Channel.CreateUnbounded<byte[]>();
        private byte[] _chunk = [];
        private int _position;

        public volatile bool Open, AuthPending;

        public void Feed(byte[] data)
        {
            if (data.Length > 0) _input.Writer.TryWrite(data);
        }

        public void End() => _input.Writer.TryComplete();

        public override async ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default)
        {
            while (_position == _chunk.Length)
            {
                if (!await _input.Reader.WaitToReadAsync(cancellationToken)) return 0;
                (_chunk, _position) = (await _input.Reader.ReadAsync(cancellationToken), 0);
            }
            var count = Math.Min(buffer.Length, _chunk.Length - _position);
            _chunk.AsMemory(_position, count).CopyTo(buffer);
            _position += count;
            return count;
        }

        public override async ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default)
        {
            if (AuthPending) (Open, AuthPending) = (buffer.Span is [ACK], false);
            await stream.WriteAsync(buffer, cancellationToken);
        }

        public override Task FlushAsync(CancellationToken cancellationToken) => stream.FlushAsync(cancellationToken);
        public override void Flush() => stream.Flush();
        public override int Read(byte[] buffer, int offset, int count) => ReadAsync(buffer.AsMemory(offset, count)).AsTask().GetAwaiter().GetResult();
        public override void Write(byte[] buffer, int offset, int count) => WriteAsync(buffer.AsMemory(offset, count)).AsTask().GetAwaiter().GetResult();
        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
