// Meter stand-in: a meter speaking IEC 62056-21 mode C (also the IEC 61107 text mode), answered from
// an in-memory table of codes and values. Sign-on "/?address!" CR LF gets the identification; the
// option select ACK "0Z1" CR LF (programming mode) gets the password prompt SOH "P0" STX "(seed)" ETX
// BCC; P1 carries the password as text, P2 its CRC-32 hash over the seed; a wrong one gets NAK.
// Then R1 "code()" reads, W1 "code(value)" writes, B0 ends the session. Command frames carry a BCC
// (XOR of the bytes after SOH/STX up to ETX); a wrong BCC, or a wrong even parity when the peer
// speaks 7E1 (seen on its first byte), gets NAK. A command may also come without a session, after
// "/?address!" in the same frame (reads only). With an apply code, writes wait until a W1 on that
// code applies them; a break drops them.
//   --mode iec62056 : the CE100 in IEC mode (address 1231231, password 1231231)
//   --mode ce901    : the CE901 (password 123456, writes applied by W1 APPLY())
using System.Numerics;
using System.Security.Cryptography;
using System.Text;

namespace MeterStandIn;

public sealed class IecResponder(string identification, string password, string? addressCode, string? applyCode,
    Dictionary<string, string> table) : IResponder
{
    private const byte SOH = 0x01, STX = 0x02, ETX = 0x03, ACK = 0x06, NAK = 0x15;

    public static IecResponder Ce100() => new("OBL5CE100", "1231231", "0.0.0", null, new()
    {
        ["0.0.0"] = "1231231", ["C.1.0"] = "010012345", ["0.2.0"] = "1.03", ["0.3.0"] = "3200*imp/kWh",
        ["1.8.0"] = "12345.678*kWh", ["1.8.1"] = "8000.000*kWh", ["1.8.2"] = "4345.678*kWh",
        ["32.7.0"] = "230.1*V", ["31.7.0"] = "5.012*A", ["14.7.0"] = "50.00*Hz", ["13.7.0"] = "0.98",
    });

    public static IecResponder Ce901() => new("EMR5CE9012.1", "123456", null, "APPLY", new()
    {
        ["SERNR"] = "901000123", ["IDPAS"] = "000012345", ["CONPS"] = "111111", ["DUROP"] = "300", ["DURBL"] = "30",
    });

    private enum State { Idle, Identified, Prompted, Open }

    public async Task RunAsync(Stream stream, string peer, CancellationToken cancellationToken)
    {
        var link = new Link(stream, peer);
        var state = State.Idle;
        uint seed = 0;
        var pending = new Dictionary<string, string>();
        while (await link.ReadFrameAsync(cancellationToken) is { } frame)
        {
            if (!frame.Valid)
            {
                await link.SendAsync([NAK], cancellationToken);
                continue;
            }
            switch (frame.Kind, frame.Id)
            {
                case ((byte)'/', _):
                    state = AddressMatches(frame.Address) ? State.Identified : State.Idle;
                    if (state == State.Identified)
                        await link.SendAsync(Encoding.ASCII.GetBytes($"/{identification}\r\n"), cancellationToken);
                    break;
                case (ACK, _) when state == State.Identified && frame.Data is [_, _, '1']:
                    seed = BitConverter.ToUInt32(RandomNumberGenerator.GetBytes(4));
                    state = State.Prompted;
                    await link.SendAsync(Block(SOH, $"P0\u0002({seed:X8})"), cancellationToken);
                    break;
                case (SOH, "B0"):
                    state = State.Idle;
                    pending.Clear();
                    break;
                case (SOH, "P1" or "P2") when state == State.Prompted:
                    var expected = frame.Id == "P1" ? password : Hash(password, seed);
                    var accepted = string.Equals(frame.Data, $"({expected})", StringComparison.OrdinalIgnoreCase);
                    if (accepted) state = State.Open;
                    await link.SendAsync([accepted ? ACK : NAK], cancellationToken);
                    break;
                case (SOH, "R1") when state == State.Open || (frame.Address != null && AddressMatches(frame.Address)):
                    var code = Code(frame.Data);
                    string? value;
                    lock (table) value = table.GetValueOrDefault(code);
                    await link.SendAsync(Block(STX, value == null ? "(ERR)" : $"{code}({value})"), cancellationToken);
                    break;
                case (SOH, "W1") when state == State.Open && frame.Address == null:
                    await link.SendAsync([Write(Code(frame.Data), frame.Data, pending) ? ACK : NAK], cancellationToken);
                    break;
                default:
                    await link.SendAsync([NAK], cancellationToken);
                    break;
            }
        }
    }

    private bool AddressMatches(string? address)
    {
        if (string.IsNullOrEmpty(address) || addressCode == null) return true;
        lock (table) return address == table.GetValueOrDefault(addressCode);
    }

    private bool Write(string code, string data, Dictionary<string, string> pending)
    {
        var open = data.IndexOf('(');
        if (open < 0 || !data.EndsWith(')')) return false;
        lock (table)
        {
            if (code == applyCode)
            {
                foreach (var (key, value) in pending) table[key] = value;
                pending.Clear();
                return true;
            }
            if (!table.ContainsKey(code)) return false;
            (applyCode == null ? table : pending)[code] = data[(open + 1)..^1];
            return true;
        }
    }

    private static string Code(string data) => data.IndexOf('(') is var i and >= 0 ? data[..i] : data;

    /// <summary>CRC-32 (reflected polynomial 0xEDB88320, no final XOR) of the password, started at the seed.</summary>
    private static string Hash(string text, uint seed)
    {
        var crc = seed;
        foreach (var b in Encoding.ASCII.GetBytes(text))
        {
            crc ^= b;
            for (var i = 0; i < 8; i++)
                crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
        }
        return crc.ToString("x8");
    }

    /// <summary>first, body, ETX, BCC; the BCC is the XOR of body and ETX.</summary>
    private static byte[] Block(byte first, string body)
    {
        byte[] frame = [first, .. Encoding.ASCII.GetBytes(body), ETX, 0];
        for (var i = 1; i < frame.Length - 1; i++) frame[^1] ^= frame[i];
        return frame;
    }

    /// <summary>Kind is '/' (sign-on), ACK (option select) or SOH (command, with Address when it came without a session).</summary>
    private sealed record Frame(byte Kind, string? Address, string Id, string Data, bool Valid);

    /// <summary>Reads frames off the line (7-bit, with the parity check of 7E1) and writes replies in one piece.</summary>
    private sealed class Link(Stream stream, string peer)
    {
        private readonly byte[] _buffer = new byte[512];
        private int _count, _position;
        private bool? _sevenE1;
        private bool _parityError;

        public async Task<Frame?> ReadFrameAsync(CancellationToken cancellationToken)
        {
            while (true)
            {
                _parityError = false;
                var first = await ReadByteAsync(cancellationToken);
                if (first < 0) return null;
                if (first == ACK)
                {
                    var option = await ReadUntilAsync('\n', cancellationToken);
                    if (option == null) return null;
                    return new Frame(ACK, null, "", option.TrimEnd('\r', '\n'), !_parityError);
                }
                if (first == SOH)
                    return await ReadCommandAsync(null, cancellationToken);
                if (first != '/') continue;
                var head = await ReadUntilAsync('!', cancellationToken);
                if (head == null) return null;
                if (!head.StartsWith('?') || !head.EndsWith('!')) continue;
                var address = head[1..^1];
                var next = await ReadByteAsync(cancellationToken);
                if (next == SOH) return await ReadCommandAsync(address, cancellationToken);
                if (next == '\r' && await ReadByteAsync(cancellationToken) == '\n')
                    return new Frame((byte)'/', address, "", "", !_parityError);
            }
        }

        private async Task<Frame?> ReadCommandAsync(string? address, CancellationToken cancellationToken)
        {
            var body = await ReadUntilAsync((char)ETX, cancellationToken);
            if (body == null) return null;
            if (!body.EndsWith((char)ETX)) return new Frame(SOH, address, "", "", false);
            var bcc = await ReadByteAsync(cancellationToken);
            if (bcc < 0) return null;
            var sum = 0;
            foreach (var c in body) sum ^= c;
            var stx = body.IndexOf((char)STX);
            var id = stx < 0 ? body[..^1] : body[..stx];
            var data = stx < 0 ? "" : body[(stx + 1)..^1];
            return new Frame(SOH, address, id, data, !_parityError && sum == bcc);
        }

        /// <summary>The text up to and including the end character; null when the line closes first.</summary>
        private async Task<string?> ReadUntilAsync(char end, CancellationToken cancellationToken)
        {
            var text = new StringBuilder();
            while (text.Length < 256)
            {
                var b = await ReadByteAsync(cancellationToken);
                if (b < 0) return null;
                text.Append((char)b);
                if (b == end) return text.ToString();
            }
            return text.ToString();
        }

        private async Task<int> ReadByteAsync(CancellationToken cancellationToken)
        {
            if (_position == _count)
            {
                _count = await stream.ReadAsync(_buffer, cancellationToken);
                _position = 0;
                if (_count == 0) return -1;
                Log.Bytes(peer, "<<", _buffer.AsSpan(0, _count));
            }
            int b = _buffer[_position++];
            _sevenE1 ??= (b & 0x80) != 0;
            if (_sevenE1 == false) return b;
            _parityError |= BitOperations.PopCount((uint)b) % 2 != 0;
            return b & 0x7F;
        }

        public async Task SendAsync(byte[] data, CancellationToken cancellationToken)
        {
            if (_sevenE1 == true)
                for (var i = 0; i < data.Length; i++)
                    data[i] = (byte)(BitOperations.PopCount(data[i]) % 2 == 0 ? data[i] : data[i] | 0x80);
            await stream.WriteAsync(data, cancellationToken);
            await stream.FlushAsync(cancellationToken);
            Log.Bytes(peer, ">>", data);
        }
    }
}
