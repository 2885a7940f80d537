// Meter stand-in: a CE805M data concentrator answering BiSync frames (mode bisync), from a table in
// memory shared by all connections. Frame: SYN SYN STX | address | length (2) | message | CRC-16/ARC
// over address, length and message (2) | ETX; numbers little-endian. A request message is the command
// code and its data; the answer is the code | 0x80, a result code (0 = done) and the answer's data.
// Users: admin / 12345678 (administrator) and user / 1111 (user), slots 1 and 2 of the users register
// (BiSyncResponder.Pages.cs, which holds what the pages read and write). A login sends
// MD5(seed + user name + MD5(password)) for the seed the unit gave; a wrong one is refused (0x23),
// and every command but seed and login needs a session (else 0x24). Each login attempt is written to
// the access journal. The unit keeps registers (a write changes what a later read returns), 64
// meter places (register 27, three meters configured), the exchange results of the meters, five
// channels (0x63), two accounting groups (182) and the on/off journal (an off, then an on). It answers
// the archives (CMD_CE_READ, 0x0B, read format 12) of its meters with values it computes for the
// times asked. Its clock runs in the host's time zone (the offset now), under the first zone code of
// that offset (Oblatia.Hes.Exchanger.Drivers.CE805M.Models TimeZoneOffsetUspd).
using System.Buffers.Binary;
using System.Security.Cryptography;
using System.Text;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Date_Time;

namespace MeterStandIn;

public sealed partial class BiSyncResponder : IResponder
{
    private const byte Syn = 0x16, Stx = 0x02, Etx = 0x03, UnitAddress = 1;
    private const byte ErOk = 0x00, ErSessLogin = 0x23, ErSessAccess = 0x24, ErLen = 0x30, ErCmd = 0x40, ErReg = 0x50, ErRegRo = 0x51;
    private const byte MetersRegister = 27, ChannelsRegister = 0x63, TasksRegister = 210, AccountingGroupsRegister = 182;
    private const byte AccessJournal = 0x01, OnOffJournal = 0x00;
    private const int MeterPlaces = 64;
    private static readonly DateTime Epoch = new(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private static readonly TimeSpan ZoneOffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
    private static readonly byte ZoneCode = (byte)Enum.GetValues<TimeZoneOffsetUspd>().First(x => x.GetTimeSpan() == ZoneOffset);

    private static readonly (string Name, string Password, byte Permissions)[] Users = [("admin", "12345678", 2), ("user", "1111", 1)];

    // Register id -> (selector bytes after the id, whether a read answer repeats the selector).
    private static readonly Dictionary<byte, (int Length, bool Echo)> Selectors = new()
    {
        [4] = (1, true), [0x50] = (1, true), [85] = (1, false), [101] = (1, false),
    };

    // Group registers: record length, and whether elements are numbered by one byte in a write (a read
    // numbers them by two).
    private static readonly Dictionary<byte, (int Record, bool ByteIndex)> Groups = new()
    {
        [MetersRegister] = (48, false), [ChannelsRegister] = (12, false), [TasksRegister] = (14, false), [AccountingGroupsRegister] = (2, true),
    };

    private static readonly HashSet<byte> ReadOnly = [0, 1, 2, 3, 4];

    private readonly object _sync = new();
    private readonly Dictionary<string, byte[]> _registers = new();
    private readonly Dictionary<(byte Register, int Index), byte[]> _groups = new();
    private readonly List<(byte Page, byte[] Record)> _journal = new();
    private TimeSpan _clockShift;

    public BiSyncResponder()
    {
        Set("00", Ascii("CE805M"));
        Set("01", Ascii("CE805M USPD"));
        Set("02", Ascii("805000123"));
        Set("03", Ascii("4.17.2"));
        Set("04", Ascii("2024-03-15"));
        Set("0401", [1, .. Ascii("2024-04-02")]);
        Set("30", Ascii("Substation 7"));
        Set("32", Ascii("USPD-0001"));
        Set("33", [UnitAddress]);
        Set("51", [60]);
        Set("53", [30]);
        Set("87", [10]);
        Set("B8", [0, 0x0E, .. new byte[70]]); // measurement kinds of the 8 accounting groups: group 1 the phase voltages
        Set("B9", U16(1024));
        Set("C4", [0x09, 0xF1, 0x51, 0x09]); // 1 min, 30 min, 10 min, 1 min
        Set("F3", [7]); // GPRS client
        Set("F4", [0]);
        Set("F5", [10, 0, 0, 5]);
        Set("F6", [10, 0, 0, 1]);
        Set("F7", U16(5000));
        Set("F8", U16(30));
        Set("F9", [3]);
        Set("FA", U16(60));
        Set("FC", [3]);
        Set("FE", Fixed("hes.local", 51));
        Set("5500", [0, .. U16(60)]);
        Set("5501", [1, 0]);
        Set("5504", [4, 0]);
        Set("5505", [5, 2]); // preferred mode: auto
        Set("6500", [0, .. U16(60)]);
        Set("6501", [1, 1]);
        Set("6502", [2, 10]);
        Set("6503", [3, 0]);
        Set("5001", [1, 0, .. BitConverter.GetBytes(9600u), 0, 0x03]);
        Set("5002", [2, 0, .. BitConverter.GetBytes(9600u), 0, 0x03]);
        _groups[(MetersRegister, 0)] = Meter("011234567", 0x05, 401, "1");
        _groups[(MetersRegister, 1)] = Meter("011234568", 0x07, 402, "2");
        _groups[(MetersRegister, 2)] = Meter("011234569", 0x09, 100, "3");
        // Channels 1-5: interface | speed | modem type | version | address | addressing | tries.
        _groups[(ChannelsRegister, 0)] = Channel(1, 9600, 0, 0, 3);
        _groups[(ChannelsRegister, 1)] = Channel(2, 19200, 0, 0, 3);
        _groups[(ChannelsRegister, 2)] = Channel(3, 9600, 8, 1, 2);
        _groups[(ChannelsRegister, 3)] = Channel(4, 115200, 1, 2, 1);
        _groups[(ChannelsRegister, 4)] = Channel(1, 2400, 11, 0, 5);
        _groups[(AccountingGroupsRegister, 0)] = [4, 0x05]; // 4 tariffs, journals and time written
        _groups[(AccountingGroupsRegister, 1)] = [2, 0x10]; // 2 tariffs, session mode
        // Off at version 4.17 (major in bits 11-15, minor in bits 20-23 and 8-10), then on after a restart (bit 14).
        _journal.Add((OnOffJournal, Record(DateTime.UtcNow.AddHours(-1.5), 1u | 4u << 11 | 2u << 20 | 1u << 8)));
        _journal.Add((OnOffJournal, Record(DateTime.UtcNow.AddHours(-1), 1u << 14)));
        SetPagesRegisters();
        _applied = Configuration();
    }

    public async Task RunAsync(Stream stream, string peer, CancellationToken cancellationToken)
    {
        var session = new Session();
        var pending = new List<byte>();
        var chunk = new byte[4096];
        int read;
        while ((read = await stream.ReadAsync(chunk, cancellationToken)) > 0)
        {
            Log.Bytes(peer, "<<", chunk.AsSpan(0, read));
            pending.AddRange(chunk.AsSpan(0, read));
            while (TakeFrame(pending) is { } frame)
            {
                if (Unframe(frame) is not { } request)
                {
                    Log.Info($"{peer} frame dropped: bad checksum");
                    continue;
                }
                byte[] answer;
                lock (_sync)
                {
                    try { answer = Frame(Handle(session, request)); }
                    catch (Exception e) when (e is ArgumentException or IndexOutOfRangeException) { answer = Frame(Error(request[0], ErLen)); }
                }
                await stream.WriteAsync(answer, cancellationToken);
                await stream.FlushAsync(cancellationToken);
                Log.Bytes(peer, ">>", answer);
            }
        }
    }

    private sealed class Session
    {
        public byte[]? Seed;
        public string? User;
    }

    private byte[] Handle(Session session, byte[] request)
    {
        var command = request[0];
        var data = request.AsSpan(1);
        if (command is not (0x01 or 0x02) && session.User == null)
            return Error(command, ErSessAccess);
        if (PagesCommand(command, data) is { } pages)
            return pages;
        switch (command)
        {
            case 0x01: // seed
                session.Seed = RandomNumberGenerator.GetBytes(16);
                return Ok(command, [.. session.Seed, .. data[..1]]);
            case 0x02: // login
                var (seed, digest) = (session.Seed, data.Length < 17 ? [] : data.Slice(1, 16).ToArray());
                var user = seed == null ? default : LoginUser(seed, digest);
                _journal.Add((AccessJournal, Record(Now, 4u | UnitAddress << 8 | (uint)(user.Type == 0 ? 0 : user.Number + 1) << 16 | (user.Type == 0 ? 1u << 24 : 0u))));
                session.Seed = null;
                session.User = user.Type == 0 ? null : _users[user.Number].Name;
                return user.Type == 0 ? Error(command, ErSessLogin) : Ok(command, [user.Type]);
            case 0x03: // logout
                session.User = null;
                return Ok(command, []);
            case 0x04: // read time
                return Ok(command, Time(Now));
            case 0x05: // write time (UTC)
                var written = new DateTime(2000 + data[0], data[1], data[2], data[3], data[4], data[5], DateTimeKind.Utc);
                _clockShift = written - DateTime.UtcNow;
                return Ok(command, data[..6].ToArray());
            case 0x06: // correct time
                _clockShift += TimeSpan.FromSeconds((sbyte)data[0]);
                return Ok(command, data[..1].ToArray());
            case 0x09:
                return ReadRegister(command, data);
            case 0x0A:
                return WriteRegister(command, data);
            case 0x0C: // journal page: page, offset, count
                var page = data[0];
                var records = _journal.Where(x => x.Page == page).Skip(data[1]).Take(data.Length > 2 ? data[2] : 16).ToList();
                return Ok(command, [page, data[1], (byte)records.Count, .. records.SelectMany(x => x.Record)]);
            case 0x45: // configuration summary: meters configured
                return Ok(command, U16(MetersConfigured()));
            case 0x36: // exchange results of meters
                return Group(command, data[..2], data[2..], 64, false, index => Audit(index));
            case 0x0B: // archive values
                return ReadArchive(command, data);
            case 0x07: // configuration: apply or cancel the changes
                return Configure(command, data);
            default:
                return Error(command, ErCmd);
        }
    }

    private byte[] ReadRegister(byte command, ReadOnlySpan<byte> data)
    {
        var register = data[0];
        if (Groups.TryGetValue(register, out var group))
        {
            return Group(command, [register], data[1..], group.Record, false,
                index => _groups.GetValueOrDefault((register, index)) ?? new byte[group.Record]);
        }
        if (!_registers.TryGetValue(Convert.ToHexString(data), out var value))
            return Error(command, ErReg);
        var skip = Selectors.TryGetValue(data[0], out var selector) && !selector.Echo ? selector.Length : 0;
        return Ok(command, [data[0], .. value.AsSpan(skip)]);
    }

    private byte[] WriteRegister(byte command, ReadOnlySpan<byte> data)
    {
        var register = data[0];
        if (ReadOnly.Contains(register))
            return Error(command, ErRegRo);
        if (Groups.TryGetValue(register, out var group))
        {
            var width = group.ByteIndex ? 1 : 2;
            var count = group.ByteIndex ? data[2] : BinaryPrimitives.ReadUInt16LittleEndian(data[2..]);
            var items = data[(2 + width)..];
            if (items.Length != count * (width + group.Record))
                return Error(command, ErLen);
            for (var i = 0; i < count; i++, items = items[(width + group.Record)..])
                _groups[(register, group.ByteIndex ? items[0] : BinaryPrimitives.ReadUInt16LittleEndian(items))] = items.Slice(width, group.Record).ToArray();
            return Ok(command, [register, .. U16(count), 0, 0]);
        }
        var selectorLength = Selectors.TryGetValue(register, out var selector) ? selector.Length : 0;
        _registers[Convert.ToHexString(data[..(1 + selectorLength)])] = data[1..].ToArray();
        return Ok(command, data.ToArray());
    }

    /// <summary>
    /// A group answer: the request's own head, count (2), record length (2), one record per index.
    /// The request is the head, a format byte, the count and the indexes.
    /// </summary>
    private static byte[] Group(byte command, ReadOnlySpan<byte> head, ReadOnlySpan<byte> request, int record, bool byteIndex, Func<int, byte[]> item)
    {
        var width = byteIndex ? 1 : 2;
        var count = byteIndex ? request[1] : BinaryPrimitives.ReadUInt16LittleEndian(request[1..]);
        var indexes = request[(1 + width)..];
        if (indexes.Length != count * width)
            return Error(command, ErLen);
        var answer = new List<byte>(head.ToArray());
        answer.AddRange(U16(count));
        answer.AddRange(U16((ushort)record));
        for (var i = 0; i < count; i++)
            answer.AddRange(item(byteIndex ? indexes[i] : BinaryPrimitives.ReadUInt16LittleEndian(indexes[(2 * i)..])));
        return Ok(command, answer.ToArray());
    }

    // Configuration (CMD_CONFIG, 0x07; the subcommand byte, which the answer repeats): the unit keeps
    // the configuration it last applied (its registers and groups). Apply changes (1) makes the one
    // written since the applied one; cancel changes (2) puts the written one back to it.
    private (Dictionary<string, byte[]> Registers, Dictionary<(byte, int), byte[]> Groups) _applied;

    private (Dictionary<string, byte[]>, Dictionary<(byte, int), byte[]>) Configuration() =>
        (_registers.ToDictionary(x => x.Key, x => x.Value.ToArray()), _groups.ToDictionary(x => x.Key, x => x.Value.ToArray()));

    private byte[] Configure(byte command, ReadOnlySpan<byte> data)
    {
        switch (data[0])
        {
            case 1:
                _applied = Configuration();
                break;
            case 2:
                var (registers, groups) = _applied;
                _registers.Clear();
                _groups.Clear();
                foreach (var (key, value) in registers)
                    _registers[key] = value.ToArray();
                foreach (var (key, value) in groups)
                    _groups[key] = value.ToArray();
                break;
            default:
                return Error(command, ErCmd);
        }
        return Ok(command, data[..1].ToArray());
    }

    private ushort MetersConfigured() =>
        (ushort)(Enumerable.Range(0, MeterPlaces).LastOrDefault(i => _groups.TryGetValue((MetersRegister, i), out var m) && m[16] != 0, -1) + 1);

    /// <summary>
    /// The exchange result of a meter place: state, quality, times, then the meter's serial and address.
    /// </summary>
    private byte[] Audit(int index)
    {
        var result = new byte[64];
        if (!_groups.TryGetValue((MetersRegister, index), out var meter) || meter[16] == 0)
            return result;
        result[0] = 1;
        result[1] = 95;
        Dt32(Now.AddMinutes(-5)).CopyTo(result, 2);
        U16(9600).CopyTo(result, 6);
        result[12] = 90;
        result[14] = meter[42];
        result[16] = 100;
        Dt32(Now.AddMinutes(-1)).CopyTo(result, 17);
        meter.AsSpan(0, 16).CopyTo(result.AsSpan(21));
        meter.AsSpan(19, 20).CopyTo(result.AsSpan(37));
        return result;
    }

    /// <summary>
    /// Read format 12: format, tariff (high nibble) | data type, the channel (3), then the fixation
    /// times; the answer repeats the head and gives each time, a status and the value (a double). A
    /// channel is a meter place * 64 + phys type; a time of 0 asks the current value, stamped now. A
    /// place with no meter, or a value erased (delete data), has its values missing (status 1).
    /// </summary>
    private byte[] ReadArchive(byte command, ReadOnlySpan<byte> data)
    {
        if (data[0] != 0x0F)
            return Error(command, ErCmd);
        var channel = data[2] | data[3] << 8 | data[4] << 16;
        var configured = _groups.TryGetValue((MetersRegister, channel / 64), out var meter) && meter[16] != 0;
        var answer = new List<byte>(data[..5].ToArray());
        for (var times = data[5..]; times.Length >= 4; times = times[4..])
        {
            var stamp = BinaryPrimitives.ReadUInt32LittleEndian(times);
            var at = Epoch.AddSeconds(stamp == 0 ? (uint)(Now - Epoch).TotalSeconds : stamp);
            var present = configured && !Erased(channel / 64, data[1] & 0x0F, at);
            answer.AddRange([.. Dt32(at), present ? (byte)0 : (byte)1]);
            answer.AddRange(BitConverter.GetBytes(present ? Archive(channel / 64, channel % 64, data[1] >> 4, data[1] & 0x0F, at) : 0));
        }
        return Ok(command, answer.ToArray());
    }

    /// <summary>
    /// An archive value. The energies (phys types 0-7) count up from the epoch at (place + 1) *
    /// (type + 1) * 0.1 kWh an hour, the tariffs T1-T4 a quarter each of the sum (tariff 0): the end
    /// of day or month (data types 2, 0) and the current value (4) are the count at the time, a
    /// commercial profile record (5) what it counted in the profile's period (register C4) before.
    /// The network quantities are their nominal value, 1 % more for each place and 0.1 % for each
    /// minute of the hour.
    /// </summary>
    private double Archive(int place, int type, int tariff, int dataType, DateTime at)
    {
        double Energy(DateTime time) => (tariff == 0 ? 1 : tariff <= 4 ? 0.25 : 0) * (place + 1) * (type + 1) * 0.1 * (time - Epoch).TotalHours;
        if (type < 8)
            return dataType == 5 ? Energy(at) - Energy(at.AddMinutes(-(_registers["C4"][1] >> 3))) : Energy(at);
        var nominal = type switch
        {
            <= 10 or 49 => 230, // phase voltages
            <= 13 or >= 53 => 400, // line voltages
            <= 16 or 50 => 5, // currents
            <= 19 or 52 => 30, // angles
            <= 35 => 1.15, // powers
            <= 39 => 0.01, // losses
            <= 43 => 0.87, // power factors
            <= 47 => 0.57, // reactive factors
            48 => 50, // frequency
            _ => 0.1, // zero sequence current
        };
        return nominal * (1 + (place + 1) / 100.0 + at.Minute / 1000.0);
    }

    private DateTime Now => DateTime.UtcNow + _clockShift;

    private static byte[] Time(DateTime utc)
    {
        var local = utc + ZoneOffset;
        return [(byte)(utc.Year - 2000), (byte)utc.Month, (byte)utc.Day, (byte)utc.DayOfWeek, (byte)utc.Hour, (byte)utc.Minute, (byte)utc.Second,
            (byte)(local.Year - 2000), (byte)local.Month, (byte)local.Day, (byte)local.DayOfWeek, (byte)local.Hour, (byte)local.Minute, (byte)local.Second,
            ZoneCode, 0];
    }

    private static byte[] Meter(string serial, byte type, ushort version, string address) =>
        [.. Fixed(serial, 16), type, .. U16(version), .. Fixed(address, 20), 1, .. U16(0), 0x08, 0, 1, 1, .. U16(0)];

    private static byte[] Channel(byte @interface, uint speed, byte modem, byte addressing, byte tries) =>
        [@interface, .. BitConverter.GetBytes(speed), modem, .. U16(0), .. U16(0), addressing, tries];

    private static byte[] Record(DateTime utc, uint flags) => [.. Dt32(utc), .. BitConverter.GetBytes(flags)];

    private static byte[] Dt32(DateTime utc) => BitConverter.GetBytes((uint)(utc - Epoch).TotalSeconds);

    private void Set(string key, byte[] value) => _registers[key] = value;

    private static byte[] Ascii(string text) => Encoding.ASCII.GetBytes(text);

    private static byte[] Fixed(string text, int size)
    {
        var result = new byte[size];
        Encoding.ASCII.GetBytes(text).AsSpan(0, Math.Min(text.Length, size)).CopyTo(result);
        return result;
    }

    private static byte[] U16(ushort value) => BitConverter.GetBytes(value);

    private static byte[] Ok(byte command, byte[] data) => [(byte)(command | 0x80), ErOk, .. data];

    private static byte[] Error(byte command, byte code) => [(byte)(command | 0x80), code];

    /// <summary>
    /// Takes the first whole frame from the bytes received, dropping what comes before a frame start.
    /// </summary>
    private static byte[]? TakeFrame(List<byte> pending)
    {
        while (pending.Count >= 3 && !(pending[0] == Syn && pending[1] == Syn && pending[2] == Stx))
            pending.RemoveAt(0);
        if (pending.Count < 6)
            return null;
        var size = 6 + (pending[4] | pending[5] << 8) + 3;
        if (pending.Count < size)
            return null;
        var frame = pending.GetRange(0, size).ToArray();
        pending.RemoveRange(0, size);
        return frame;
    }

    private static byte[]? Unframe(byte[] frame)
    {
        var length = frame.Length - 9;
        var crc = BinaryPrimitives.ReadUInt16LittleEndian(frame.AsSpan(6 + length));
        return frame[^1] == Etx && crc == Crc(frame.AsSpan(3, 3 + length)) ? frame.AsSpan(6, length).ToArray() : null;
    }

    private static byte[] Frame(byte[] message)
    {
        byte[] frame = [Syn, Syn, Stx, UnitAddress, .. U16((ushort)message.Length), .. message, 0, 0, Etx];
        BinaryPrimitives.WriteUInt16LittleEndian(frame.AsSpan(6 + message.Length), Crc(frame.AsSpan(3, 3 + message.Length)));
        return frame;
    }

    // CRC-16/ARC: reflected polynomial 0xA001, initial value 0.
    private static ushort Crc(ReadOnlySpan<byte> data)
    {
        ushort crc = 0;
        foreach (var b in data)
        {
            crc ^= b;
            for (var i = 0; i < 8; i++)
                crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
        }
        return crc;
    }
}
