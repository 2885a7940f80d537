// Meter stand-in: a meter speaking SMP-M, answered from an in-memory table. SMP-M packets have no
// frame, address, checksum or password: a request is one or more downlink packets back to back
// (SetTime 8 bytes, SetLCR 8, GetData 16, writing parameters 16), each starting with its id: the low 7
// bits, a continuation bit, the high 2 bits, a 0 bit; fields follow LSB first. GetData names up to five
// uplink packets (11-bit id and 9-bit add field each) and a date; the reply is those packets back to
// back. Commands and writes are answered by the 8-byte status packet (0x1FD) with the command id and an
// error code: 0 done, 3 unknown id, 4 unknown parameter. A written parameter is what a later read of it
// returns; SetTime moves the clock, SetLCR (and parameter 21) switches the relay. A current energy
// packet carries the total and, of the tariffs its add field names (bit 0 = T1), the odd one (T1, T3)
// in its first field and the even one (T2, T4) in its second. Parameter 43 is the special days table:
// a write inserts (method 1) or removes (method 2) the row at an index; a read dated year 2000+N gives
// three rows from the Nth, the row after the last one being the end mark (index 0, 2012-01-01, day 0).
// Parameter 41 is the metering point: a read dated year 2000+N gives its Nth 13-byte part, a write sets a part.
//   --mode smpm : a three-phase meter of type 13070 (CE307), SMP-M version 1
namespace MeterStandIn;

public sealed class SmpmResponder : IResponder
{
    private const int SetTime = 2, GetData = 140, SetLcr = 170, Parameters = 479, Status = 509;
    private const int ErrOk = 0, ErrWrongId = 3, ErrWrongSetting = 4, RelayLoadState = 21, SpecialDays = 43;
    private static readonly DateTime ClockEpoch = new(2012, 1, 1), SetTimeEpoch = new(2020, 1, 1);

    private readonly object _sync = new();
    private TimeSpan _clockShift = TimeSpan.Zero;
    private bool _relayOn = true;
    private readonly SortedDictionary<int, (ulong Year, ulong Month, ulong Day, ulong DayId)> _specialDays = new();

    // Current energy totals (kWh) by kind (A+, A-, R+, R-) and tariff T0..T4, the daily growth of
    // each, the profile value of one hour, and the network: current, voltage, cos per phase and
    // frequency.
    private readonly double[][] _energy =
    [
        [12345.67, 8000.12, 4345.55, 0, 0], [12.34, 10.1, 2.24, 0, 0],
        [2345.6, 1500.1, 845.5, 0, 0], [34.5, 30.2, 4.3, 0, 0],
    ];
    private readonly double[] _dailyGrowth = [10.5, 0.25, 2.5, 0.5];
    private const double HourlyProfile = 0.44;
    private readonly double[] _current = [5.12, 4.87, 5.03];
    private readonly ushort[] _voltage = [230, 229, 231];
    private readonly double[] _cos = [0.98, 0.97, 0.96];
    private const double Frequency = 50.0;

    // Parameters by number: the bits after the 20-bit head (id and parameter number).
    private readonly Dictionary<int, byte[]> _parameters = new()
    {
        [5] = Bits((3600, 12)), [9] = Bits((5000, 32)), [10] = Bits((10, 32)), [11] = Bits((60, 32)),
        [12] = Bits((10, 32)), [13] = Bits((264, 32)), [14] = Bits((10, 32)), [15] = Bits((10, 32)),
        [16] = Bits((30, 32)), [17] = Bits((10, 32)), [18] = Bits((70, 32)), [19] = Bits((10, 32)),
        [20] = Bits((1, 32)), [22] = Bits((1, 2)), [23] = Bits((0, 3)), [24] = Bits((1, 8)),
        [36] = Bits((230, 32)), [38] = Bits((0, 1), (0, 1)),
    };

    private static readonly HashSet<int> Writable = [5, 6, 7, .. Enumerable.Range(9, 25), 41, 42, 43];

    // The metering point (parameter 41): 65 bytes read as five 13-byte parts, a read dated year 2000+N giving part N
    // (index N); a write puts part 1-5 in its place, and part 8, the last one, after the part written before it,
    // ending the point there.
    private const int MeterPoint = 41;
    private readonly byte[] _meterPoint = System.Text.Encoding.UTF8.GetBytes("Stand-in point 1").Concat(new byte[65]).Take(65).ToArray();
    private int _meterPointNext;

    public async Task RunAsync(Stream stream, string peer, CancellationToken cancellationToken)
    {
        var buffer = new List<byte>();
        var chunk = new byte[1024];
        int read;
        while ((read = await stream.ReadAsync(chunk, cancellationToken)) > 0)
        {
            Log.Bytes(peer, "<<", chunk.AsSpan(0, read));
            buffer.AddRange(chunk.AsSpan(0, read));
            var reply = new List<byte>();
            while (buffer.Count > 0)
            {
                var id = ReadId(buffer);
                var size = id switch { SetTime or SetLcr => 8, GetData or Parameters => 16, _ => 0 };
                if (size == 0)
                {
                    reply.AddRange(StatusPacket(0, ErrWrongId));
                    buffer.Clear();
                    break;
                }
                if (buffer.Count < size)
                    break;
                reply.AddRange(Answer(id, buffer.GetRange(0, size).ToArray()));
                buffer.RemoveRange(0, size);
            }
            if (reply.Count == 0)
                continue;
            var bytes = reply.ToArray();
            await stream.WriteAsync(bytes, cancellationToken);
            await stream.FlushAsync(cancellationToken);
            Log.Bytes(peer, ">>", bytes);
        }
    }

    /// <summary>The id at the start of a packet: 7 bits, a continuation bit, then 2 more bits.</summary>
    public static int ReadId(IReadOnlyList<byte> packet) =>
        (packet[0] & 0x80) == 0 ? packet[0] : (packet[0] & 0x7F) | (packet.Count > 1 ? (packet[1] & 0x03) << 7 : 0);

    private IEnumerable<byte> Answer(int id, byte[] packet)
    {
        var reader = new BitReader(packet, id < 128 ? 8 : 11);
        lock (_sync)
        {
            switch (id)
            {
                case SetTime:
                    _clockShift = SetTimeEpoch.AddSeconds(reader.Read(32)) - DateTime.Now;
                    return StatusPacket(id, ErrOk);
                case SetLcr:
                    _relayOn = reader.Read(1) == 1;
                    return StatusPacket(id, ErrOk);
                case Parameters:
                    var number = (int)reader.Read(9);
                    if (!Writable.Contains(number))
                        return StatusPacket(id, ErrWrongSetting);
                    if (number == MeterPoint)
                    {
                        var (part, index) = (Enumerable.Range(0, 13).Select(_ => (byte)reader.Read(8)).ToArray(), (int)reader.Read(4));
                        var at = index == 8 ? _meterPointNext : index - 1;
                        if (at is < 0 or > 4)
                            return StatusPacket(id, ErrWrongSetting);
                        part.CopyTo(_meterPoint, at * 13);
                        if (index == 8)
                            Array.Clear(_meterPoint, (at + 1) * 13, 65 - (at + 1) * 13);
                        _meterPointNext = index == 8 ? 0 : index;
                        return StatusPacket(id, ErrOk);
                    }
                    if (number == SpecialDays)
                    {
                        var (method, index) = (reader.Read(2), (int)reader.Read(6));
                        if (method == 1)
                            _specialDays[index] = (reader.Read(12), reader.Read(4), reader.Read(6), reader.Read(6));
                        else
                            _specialDays.Remove(index);
                        return StatusPacket(id, ErrOk);
                    }
                    _parameters[number] = reader.Rest();
                    if (number == RelayLoadState)
                        _relayOn = (_parameters[number][0] & 1) == 1;
                    return StatusPacket(id, ErrOk);
            }
            var (year, month, day) = ((int)reader.Read(7), (int)reader.Read(4), (int)reader.Read(5));
            reader.Read(1);
            var date = day == 0 ? DateTime.Now.Date : new DateTime(2000 + year, month, day);
            var reply = new List<byte>();
            for (var i = 0; i < 5; i++)
            {
                var (cmd, addField) = ((int)reader.Read(11), (int)reader.Read(9));
                if (cmd != 0)
                    reply.AddRange(Uplink(cmd, addField, date));
            }
            return reply;
        }
    }

    private byte[] Uplink(int cmd, int addField, DateTime date)
    {
        var now = DateTime.Now + _clockShift;
        switch (cmd)
        {
            case 450:
                return Packet(cmd, 16, (Hundredths(_current[0]), 14), (Hundredths(_current[1]), 14), (Hundredths(_current[2]), 14),
                    (_voltage[0], 9), (_voltage[1], 9), (_voltage[2], 9), (0, 1), (Hundredths(_cos[0]), 7), (0, 1),
                    (Hundredths(_cos[1]), 7), (0, 1), (Hundredths(_cos[2]), 7), ((ulong)(Frequency * 10), 10));
            case 451:
                return Packet(cmd, 16, ((ulong)(now - ClockEpoch).TotalSeconds, 32), (86400, 32), (0, 4), (25, 8),
                    (_relayOn ? 1UL : 0, 1), (2, 2), (0, 10), (0, 9));
            case 452:
                return Packet(cmd, 16, (123456789, 50), (1, 8), (0, 8), (13070, 16), (1, 8), (1, 12), (1, 12));
            case 453 or 454:
                var (tariff, kind) = (addField & 0x0F, (addField >> 4) & 0x03);
                if (tariff > 4)
                    return StatusPacket(GetData, ErrWrongSetting);
                var step = cmd == 453 ? 1 : 30;
                double Value(int periodsBack) => _energy[kind][tariff] - _dailyGrowth[kind] * ((DateTime.Now.Date - date).Days + periodsBack * step);
                return Packet(cmd, 16, ((ulong)(cmd == 453 ? date.DayOfYear : date.Month), 9), ((ulong)tariff, 4), ((ulong)kind, 2),
                    (0, 1), (Hundredths(Value(0)), 27), (0, 1), (Hundredths(Value(0) - Value(1)), 23),
                    (0, 1), (Hundredths(Value(1) - Value(2)), 23), (0, 1), (Hundredths(Value(2) - Value(3)), 23));
            case 455:
                var hours = Enumerable.Range(0, 8).SelectMany(_ => new (ulong, int)[] { (0, 1), (Hundredths(HourlyProfile), 12) });
                return Packet(cmd, 16, [((ulong)date.DayOfYear, 9), ((ulong)(addField & 0x03), 2), .. hours]);
            case >= 456 and <= 459:
                var totals = _energy[cmd - 456];
                var tariffs = Enumerable.Range(1, 4).Where(t => (addField & (1 << (t - 1))) != 0).ToList();
                double Field(int parity) => tariffs.Where(t => t % 2 == parity).Select(t => totals[t]).FirstOrDefault();
                return Packet(cmd, 16, [(0, 1), .. Enumerable.Range(0, 8).Select(b => ((ulong)((addField >> b) & 1), 1)),
                    (Hundredths(totals[0]), 27), (Hundredths(Field(1)), 27), (Hundredths(Field(0)), 27), (0, 27)]);
            case Parameters when addField == MeterPoint:
                var n = Math.Clamp(date.Year - 2000, 1, 5);
                return Packet(cmd, 16, [((ulong)addField, 9), .. _meterPoint.Skip((n - 1) * 13).Take(13).Select(b => ((ulong)b, 8)), ((ulong)n, 4)]);
            case Parameters when addField == SpecialDays:
                var rows = _specialDays.Select(x => ((ulong)x.Key, x.Value.Year, x.Value.Month, x.Value.Day, x.Value.DayId))
                    .Append((0UL, 2012UL, 1UL, 1UL, 0UL)).Skip(date.Year - 2000).Take(3).ToList();
                while (rows.Count < 3)
                    rows.Add(default);
                return Packet(cmd, 16, [((ulong)addField, 9), ((ulong)_specialDays.Count, 6),
                    .. rows.SelectMany(r => new (ulong, int)[] { (r.Item1, 6), (r.Item2, 12), (r.Item3, 4), (r.Item4, 6), (r.Item5, 6) })]);
            case Parameters:
                if (addField == RelayLoadState)
                    _parameters[addField] = Bits((_relayOn ? 1UL : 0, 1));
                if (!_parameters.TryGetValue(addField, out var bits))
                    return StatusPacket(GetData, ErrWrongSetting);
                var packet = Packet(cmd, 16, ((ulong)addField, 9));
                for (var i = 0; i < 108; i++)
                    packet[(20 + i) / 8] |= (byte)(((bits[i / 8] >> (i % 8)) & 1) << ((20 + i) % 8));
                return packet;
            case 502:
                return Packet(cmd, 16, (Hundredths(_current[0]), 14), (0, 14), (_voltage[0], 9), (0, 1),
                    (Hundredths(_cos[0]), 7), ((ulong)Math.Round((Frequency - 37.2) * 10), 8));
            default:
                return StatusPacket(GetData, ErrWrongId);
        }
    }

    private static byte[] StatusPacket(int command, int error) => Packet(Status, 8, ((ulong)command, 13), ((ulong)error, 8));

    /// <summary>An uplink packet: the 11-bit id head, then the fields, LSB first.</summary>
    private static byte[] Packet(int id, int size, params (ulong Value, int Bits)[] fields)
    {
        var packet = new byte[size];
        var pos = 0;
        foreach (var (value, bits) in new (ulong, int)[] { ((ulong)id & 0x7F, 7), (1, 1), ((ulong)id >> 7, 2), (0, 1) }.Concat(fields))
            for (var i = 0; i < bits; i++, pos++)
                packet[pos / 8] |= (byte)(((value >> i) & 1) << (pos % 8));
        return packet;
    }

    private static byte[] Bits(params (ulong Value, int Bits)[] fields)
    {
        var packet = Packet(0, 30, fields);
        var rest = new byte[14];
        for (var i = 0; i < 108; i++)
            rest[i / 8] |= (byte)(((packet[(11 + i) / 8] >> ((11 + i) % 8)) & 1) << (i % 8));
        return rest;
    }

    private static ulong Hundredths(double value) => (ulong)Math.Round(Math.Max(value, 0) * 100);

    private sealed class BitReader(byte[] packet, int position)
    {
        public ulong Read(int bits)
        {
            ulong value = 0;
            for (var i = 0; i < bits; i++, position++)
                value |= (ulong)((packet[position / 8] >> (position % 8)) & 1) << i;
            return value;
        }

        /// <summary>The bits from here to the end of the packet (at most 108).</summary>
        public byte[] Rest()
        {
            var rest = new byte[14];
            for (var i = 0; position < packet.Length * 8 && i < 108; i++, position++)
                rest[i / 8] |= (byte)(((packet[position / 8] >> (position % 8)) & 1) << (i % 8));
            return rest;
        }
    }
}
