// Meter stand-in: a CCO 376.2 PLC coordinator (the CE841 driver's device) with a small network of
// nodes. It answers 376.2 frames (0x68, L, C, R, [A], AFN, DT1, DT2, data, CS, 0x16) from an
// in-memory table: the module's information, its configuration values (a write changes what a
// later read returns), the node archive (whitelist, add/remove), the topology, the node versions,
// the echo test, forwarded data (the node echoes it; a broadcast, to 999999999999, is confirmed with
// the broadcast timeout) and the network commands. Page reads count from 0, the V3 topology's (10H F22)
// from 1, the whitelist's 10H F2 and the topology's 10H F21 from where their pages start (0 for G3, 1 for
// V2); parameter initialization empties the archive.
namespace MeterStandIn;

public sealed class CcoResponder : IResponder
{
    private const byte Confirm = 0x00, DenyWrongFormat = 0x05, DenyFnNotExist = 0x04, DenyNotInNetwork = 0x0C, DenyMeterNotExist = 0x07;
    private const int MaxNodes = 64;

    private readonly object _sync = new();
    private string _masterAddress = "202400000001";
    private byte _monitorTimeout = 60, _hplcBand = 2, _plcBand = 0, _mediaMode = 0, _netChannel = 1, _rfChannel = 56, _appTimeout = 12;
    private ushort _panId = 4660, _heartbeat = 60, _broadcast = 30;
    private bool _whitelistG3 = true, _whitelistHplc, _whitelistSwitch = true, _retry = true;
    private readonly List<string> _nodes = ["000000000011", "000000000012", "000000000013", "000000000014"];

    public async Task RunAsync(Stream stream, string peer, CancellationToken cancellationToken)
    {
        var buffer = new byte[4096];
        var pending = new List<byte>();
        int read;
        while ((read = await stream.ReadAsync(buffer, cancellationToken)) > 0)
        {
            Log.Bytes(peer, "<<", buffer.AsSpan(0, read));
            pending.AddRange(buffer.AsSpan(0, read).ToArray());
            while (TryTakeFrame(pending, out var frame))
            {
                var reply = Answer(frame);
                await stream.WriteAsync(reply, cancellationToken);
                await stream.FlushAsync(cancellationToken);
                Log.Bytes(peer, ">>", reply);
            }
        }
    }

    /// <summary>Takes the first whole frame with a right checksum; bytes before it are dropped.</summary>
    private static bool TryTakeFrame(List<byte> pending, out byte[] frame)
    {
        frame = [];
        while (pending.Count > 0)
        {
            if (pending[0] != 0x68) { pending.RemoveAt(0); continue; }
            if (pending.Count < 3) return false;
            int length = pending[1] | (pending[2] << 8);
            if (length < 15) { pending.RemoveAt(0); continue; }
            if (pending.Count < length) return false;
            var candidate = pending.GetRange(0, length).ToArray();
            if (candidate[^1] != 0x16 || candidate[^2] != Sum(candidate.AsSpan(3, length - 5))) { pending.RemoveAt(0); continue; }
            pending.RemoveRange(0, length);
            frame = candidate;
            return true;
        }
        return false;
    }

    private static byte Sum(ReadOnlySpan<byte> bytes)
    {
        byte sum = 0;
        foreach (var b in bytes) sum += b;
        return sum;
    }

    private byte[] Answer(byte[] frame)
    {
        var user = frame.AsSpan(4, frame.Length - 6);
        byte control = frame[3], sequence = user[5];
        bool hasAddress = (user[0] & 0x04) != 0;
        int at = hasAddress ? 18 : 6;
        byte afn = user[at];
        int fn = user[at + 2] * 8 + System.Numerics.BitOperations.TrailingZeroCount(user[at + 1] | 0x100) + 1;
        var data = user[(at + 3)..].ToArray();
        string? master = hasAddress ? ToAddress(user.Slice(6, 6)) : null, slave = hasAddress ? ToAddress(user.Slice(12, 6)) : null;

        lock (_sync)
        {
            var (replyAfn, replyFn, replyData, addressed) = Handle(afn, fn, data, slave);
            var reply = new List<byte> { (byte)(0x80 | (control & 0x3F)), (byte)(addressed ? 0x04 : 0), 0, 0, 0, 0, sequence };
            if (addressed)
            {
                reply.AddRange(FromAddress(slave!));
                reply.AddRange(FromAddress(master!));
            }
            reply.Add(replyAfn);
            reply.Add((byte)(1 << ((replyFn - 1) % 8)));
            reply.Add((byte)((replyFn - 1) / 8));
            reply.AddRange(replyData);
            int length = reply.Count + 5;
            return [0x68, (byte)length, (byte)(length >> 8), .. reply, Sum(reply.ToArray()), 0x16];
        }
    }

    private (byte Afn, int Fn, byte[] Data, bool Addressed) Handle(byte afn, int fn, byte[] d, string? slave)
    {
        (byte, int, byte[], bool) Data(params byte[] bytes) => (afn, fn, bytes, false);
        (byte, int, byte[], bool) Done(Action? write = null) { write?.Invoke(); return (0x00, 1, [0xFF, 0xFF, 0xFF, 0xFF, 0, 0], false); }
        (byte, int, byte[], bool) Deny(byte status) => (0x00, 2, [status], false);
        (byte, int, byte[], bool) Check(bool valid, Action write) => valid ? Done(write) : Deny(DenyWrongFormat);

        switch (afn, fn)
        {
            case (0x01, 2): return Done(_nodes.Clear);
            case (0x03, 1): return Data([(byte)'S', (byte)'E', (byte)'E', (byte)'C', 0x15, 0x03, 0x24, 0x02, 0x01]);
            case (0x03, 4): return Data(FromAddress(_masterAddress));
            case (0x03, 7): return Data(_monitorTimeout);
            case (0x03, 10): return Data(ModeInfo());
            case (0x03, 16): return Data(_hplcBand);
            case (0x03, 21): return Data(_appTimeout, (byte)_heartbeat, (byte)(_heartbeat >> 8), (byte)_broadcast, (byte)(_broadcast >> 8));
            case (0x03, 23): return Data(_retry ? (byte)1 : (byte)0);
            case (0x03, 24): return Data(_mediaMode);
            case (0x03, 111): return Data((byte)_panId, (byte)(_panId >> 8));
            case (0x03, 113): return Data(_whitelistG3 ? (byte)1 : (byte)0);
            case (0x03, 131): return Data(_whitelistHplc ? (byte)1 : (byte)0);
            case (0x03, 142): return Data(0x07, _rfChannel, 56);
            case (0x03, 144): return Data(_plcBand);
            case (0x04, 2): return Done();
            case (0x05, 1): return Check(d.Length == 6, () => _masterAddress = ToAddress(d));
            case (0x05, 4): return Check(d.Length == 1, () => _monitorTimeout = d[0]);
            case (0x05, 16): return Check(d.Length == 1 && d[0] <= 3, () => _hplcBand = d[0]);
            case (0x05, 17): return Check(d.Length == 2, () => _panId = (ushort)(d[0] | (d[1] << 8)));
            case (0x05, 18): return Done();
            case (0x05, 19):
                if (d.Length < 2 || d.Length != 2 + (d[0] | (d[1] << 8))) return Deny(DenyWrongFormat);
                return slave != null && _nodes.Contains(slave) ? Done() : Deny(DenyNotInNetwork);
            case (0x05, 21): return Check(d.Length == 5, () => (_appTimeout, _heartbeat, _broadcast) = (d[0], (ushort)(d[1] | (d[2] << 8)), (ushort)(d[3] | (d[4] << 8))));
            case (0x05, 22): return Check(d.Length == 1, () => _whitelistG3 = d[0] != 0);
            case (0x05, 23): return Check(d.Length == 1, () => _retry = d[0] == 1);
            case (0x05, 24): return Check(d.Length == 1 && d[0] <= 2, () => _mediaMode = d[0]);
            case (0x05, 131): return Check(d.Length == 1, () => _whitelistHplc = d[0] != 0);
            case (0x05, 142): return Check(d.Length == 3 && d[0] == 0x07 && d[1] is >= 56 and <= 61, () => _rfChannel = d[1]);
            case (0x05, 144): return Check(d.Length == 1 && d[0] is 0 or 5, () => _plcBand = d[0]);
            case (0x10, 1): return Data((byte)_nodes.Count, (byte)(_nodes.Count >> 8), MaxNodes, 0);
            case (0x10, 2): return Data(Page(d, _nodes.Select(a => FromAddress(a).Concat(new byte[] { 0, 0 }).ToArray()).ToList(), false, PagesFrom(d)));
            case (0x10, 4): return Data(0x01, (byte)_nodes.Count, (byte)(_nodes.Count >> 8), (byte)_nodes.Count, 0, 1, 0, 0x00, 0x64, 0x80, 2, 0, 0, 0, 0, 0);
            // V3 (F22) counts its rows from 1; F21, as F2, from where its pages start.
            case (0x10, 21) or (0x10, 22): return Data(Page(d, Topology(), true, fn == 22 ? 1 : PagesFrom(d)));
            case (0x10, 104): return Data(Page(d, Versions(), false));
            case (0x11, 1):
                if (d.Length == 0 || d.Length != 1 + d[0] * 7) return Deny(DenyWrongFormat);
                var added = Enumerable.Range(0, d[0]).Select(i => ToAddress(d.AsSpan(1 + i * 7, 6))).Where(a => !_nodes.Contains(a)).Distinct().ToList();
                return _nodes.Count + added.Count > MaxNodes ? Deny(DenyWrongFormat) : Done(() => _nodes.AddRange(added));
            case (0x11, 2):
                if (d.Length == 0 || d.Length != 1 + d[0] * 6) return Deny(DenyWrongFormat);
                var removed = Enumerable.Range(0, d[0]).Select(i => ToAddress(d.AsSpan(1 + i * 6, 6))).Where(_nodes.Contains).ToList();
                return removed.Count == 0 ? Deny(DenyMeterNotExist) : Done(() => _nodes.RemoveAll(removed.Contains));
            case (0x25, 1):
                if (d.Length < 3 || d.Length != 3 + (d[1] | (d[2] << 8))) return Deny(DenyWrongFormat);
                if (slave == "999999999999") return (0x00, 1, [0xFF, 0xFF, 0xFF, 0xFF, 120, 0], false); // sent to all nodes, none answers
                if (slave == null || !_nodes.Contains(slave)) return Deny(DenyNotInNetwork);
                return (afn, fn, [0x00, .. d[1..]], true); // the node echoes the data back
            case (0xF0, 4): return Check(d.Length == 1, () => _whitelistSwitch = d[0] != 0);
            case (0xF0, 5): return Data(_whitelistSwitch ? (byte)1 : (byte)0);
            case (0xF0, 37): return Check(d.Length == 1 && d[0] <= 2, () => _netChannel = d[0]);
            case (0xF0, 38): return Data(_netChannel);
            default: return Deny(DenyFnNotExist);
        }
    }

    /// <summary>Running mode information (AFN 03H F10).</summary>
    private byte[] ModeInfo()
    {
        var info = new List<byte> { 0x01, 0, 0, 0, 0, 0, _monitorTimeout, 120, 0, 0x00, 0x02, 0x00, 0x01, 10 };
        info.AddRange(FromAddress(_masterAddress));
        info.AddRange([MaxNodes, 0, (byte)_nodes.Count, (byte)(_nodes.Count >> 8), 0x15, 0x03, 0x13, 0x01, 0x06, 0x19]);
        info.AddRange([(byte)'S', (byte)'E', (byte)'E', (byte)'C', 0x15, 0x03, 0x24, 0x02, 0x01, 0x64, 0x80]);
        return info.ToArray();
    }

    /// <summary>The coordinator (TEI 1), node 0 a relay on level 1, the others behind it on level 2; odd nodes on RF.</summary>
    private List<byte[]> Topology()
    {
        List<byte[]> rows = [[.. FromAddress(_masterAddress), 1, 0, 0, 0, 0x40]];
        for (int i = 0; i < _nodes.Count; i++)
        {
            byte info = (byte)((i % 2 == 1 ? 0x80 : 0) | (i == 0 ? 0x20 : 0x10) | (i == 0 ? 1 : 2));
            rows.Add([.. FromAddress(_nodes[i]), (byte)(i + 2), 0, (byte)(i == 0 ? 1 : 2), 0, info]);
        }
        return rows;
    }

    /// <summary>Node versions (AFN 10H F104): the coordinator with its version date first, then each node.</summary>
    private List<byte[]> Versions()
    {
        List<byte[]> rows = [[.. FromAddress(_masterAddress), 0x02, 0x01, 0x15, 0x03, 0x24, (byte)'S', (byte)'E', (byte)'E', (byte)'C']];
        rows.AddRange(_nodes.Select(a => (byte[])[.. FromAddress(a), 0x05, 0x01, 0xAB, 0xCD, 0xEF, 0x12, (byte)'M', (byte)'E', (byte)'C']));
        return rows;
    }

    /// <summary>Where the rows of a paged read (10H F2, F21) count from: 0 (G3) or, in pages that start at 1, 16, ... (V2), 1.</summary>
    private static int PagesFrom(byte[] request) => request.Length >= 3 && request[2] > 0 ? (request[0] | (request[1] << 8)) % request[2] : 0;

    /// <summary>A page from the start (2 bytes; the first row's is first) and count of the request: total, [start,] returned, rows.</summary>
    private static byte[] Page(byte[] request, List<byte[]> rows, bool withStart, int first = 0)
    {
        int start = request.Length >= 3 ? request[0] | (request[1] << 8) : 0, count = request.Length >= 3 ? request[2] : 0;
        var page = rows.Skip(start - first).Take(count).ToList();
        var result = new List<byte> { (byte)rows.Count, (byte)(rows.Count >> 8) };
        if (withStart) result.AddRange([(byte)start, (byte)(start >> 8)]);
        result.Add((byte)page.Count);
        page.ForEach(result.AddRange);
        return result.ToArray();
    }

    /// <summary>12 decimal digits as 6 BCD bytes, low byte first.</summary>
    private static byte[] FromAddress(string address) =>
        Enumerable.Range(0, 6).Select(i => Convert.ToByte(address.Substring(10 - 2 * i, 2), 16)).ToArray();

    private static string ToAddress(ReadOnlySpan<byte> bytes)
    {
        var reversed = bytes.ToArray();
        Array.Reverse(reversed);
        return Convert.ToHexString(reversed);
    }
}
