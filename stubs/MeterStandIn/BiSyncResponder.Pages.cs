// Meter stand-in, the CE805M concentrator (mode bisync) continued: what its configuration, state and
// command pages read and write, on values it holds and keeps. Registers: the general parameters
// (direct access 0x52, interfaces priority 0x98, SSH client 202), the GSM/GPRS interface (encryption
// key 103, connection testing server 84, the SIM cards' APN 253 by slot), the special parameters
// (0x58, 0x44, 0x47, 0x49, 0x4A, 25, 28, 29, 31, 108, 0x5F, 26, the modems' timeouts 0x48, the
// serial numbers' shortening 107, the meters' clock synchronization 0x28), the users (16, by slot;
// a login is checked against them), the collected events (24) and the meters' access passwords
// (group 150: a read tells whether each is read-write and set). Commands: the protection module's
// state (0x67), the GSM module's state (0x1A: module, network registration, SIM cards' balance),
// delete data (0x08: the archives' values of the erased kinds, meters and times are gone; the own
// journal is emptied), direct access to an interface (0x34 opens or closes it, 0x33 reads its state),
// the relays of the meters (0x1C controls them, 0x65 reads a relay's state, 0x37 the result of the
// last command). Each action is written to the log.
// The general parameters also hold the SSH server (204), the TCP server (0xCF; a read names the
// software version code) and the logging (0x34, its stop time 0x35).
using System.Buffers.Binary;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace MeterStandIn;

public sealed partial class BiSyncResponder
{
    private const byte UsersRegister = 16, CollectedLogsRegister = 24, PasswordsRegister = 150, ApnRegister = 253, TcpServerRegister = 0xCF;
    private const byte LoadRelay = 2;
    private static readonly DateTime Started = DateTime.UtcNow;

    // Users by slot: type (0 off, 1 user, 2 administrator, 3 system administrator), name, MD5 of the password.
    private readonly Dictionary<byte, (byte Type, string Name, byte[] Hash)> _users = new();
    private uint _collectedLogs = 0x0000_0007;
    // Meters' access passwords by meter place: read-write, and the password (none: not set).
    private readonly Dictionary<int, (bool ReadWrite, byte[] Password)> _passwords = new();
    // Erased archive values: the data types, the meter places (null: all), the DT32 seconds from and to.
    private readonly List<(HashSet<int> Types, HashSet<int>? Places, uint From, uint To)> _erased = new();
    // Direct access: state (0 closed, 2 opened), slave interface, timeout (s), byte to byte interval (ms).
    private (byte State, byte Slave, ushort Timeout, ushort Interval) _directAccess = (0, 0, 30, 0);
    // Relays by meter place and relay type: state (1 off, 2 on) and when it was fixed.
    private readonly Dictionary<(int Place, byte Relay), (byte State, DateTime At)> _relays = new();
    // The last relay command of each meter place: when, its result, the A+ energy and power after it.
    private readonly Dictionary<int, (DateTime At, byte Result, double Energy, double Power)> _relayResults = new();

    private void SetPagesRegisters()
    {
        Set("52", [9]); // direct access: command and TCP
        Set("98", [1]); // interfaces priority: GPRS/3G
        Set("CA", [10, 0, 0, 2, .. U16(8022), .. U16(22), .. Fixed("service", 32), .. Fixed("", 32),
            .. U16((2027 - 2000) << 9 | 12 << 5 | 31), 2, 60, 1, 3, 30, .. new byte[20]]);
        Set("CC", [10, .. U16(22), .. Ascii("10.0.0.2")]); // SSH server: version, port, the clients' addresses
        Set("CF", [.. U16(4001), 0, 1]); // TCP server: port, protocol CE-A, on
        Set("34", [0x02]); // logging: the exchange with the upper level, not the Nero 3 router
        Set("35", Dt32(new DateTime(2027, 1, 1, 0, 0, 0, DateTimeKind.Utc))); // logging stops
        Set("67", Fixed("0123456789ABCDEF", 17));
        Set("54", Fixed("8.8.8.8", 32));
        Set("FD00", [0, .. Fixed("internet", 31), .. Fixed("", 31), .. Fixed("", 31), .. Fixed("", 8), 1]);
        Set("FD01", [1, .. Fixed("", 31), .. Fixed("", 31), .. Fixed("", 31), .. Fixed("", 8), 0]);
        Set("58", [1]);
        Set("44", U16(250));
        Set("47", [0]);
        Set("49", U16(0));
        Set("4A", [3]);
        Set("19", [1]);
        Set("1C", [1]);
        Set("1D", [0]);
        Set("1F", [1]);
        Set("6C", [0]);
        Set("5F", [1]);
        Set("1A", [0]);
        // Modems' timeouts (s): direct connection, CE831, CE832C4, CE833, CE834, CE832C5, CE836C1,
        // CE831C1-03, Nero 3, CE838, CE850, Wi-SUN, CE860, with reserved words between.
        Set("48", [.. new byte[2], .. U16(10), .. new byte[2], .. U16(20), .. U16(20), .. U16(20), .. U16(20), .. new byte[2],
            .. U16(30), .. U16(30), .. U16(30), .. U16(40), .. U16(30), .. U16(30), .. new byte[2], .. U16(60), .. U16(30)]);
        Set("6B", [1, 100, 130]); // shortening on, from 01.2016 to 07.2018 (months from the model's base)
        Set("28", [1]); // no meters' clock synchronization while the unit is not synchronized
        for (var i = 0; i < Users.Length; i++)
            _users[(byte)i] = (Users[i].Permissions, Users[i].Name, MD5.HashData(Encoding.UTF8.GetBytes(Users[i].Password)));
        for (var place = 0; place < MeterPlaces; place++)
            if (_groups.TryGetValue((MetersRegister, place), out var meter) && meter[16] != 0)
                for (byte relay = 0; relay < 4; relay++)
                    _relays[(place, relay)] = (2, DateTime.UtcNow);
    }

    /// <summary>
    /// The pages' commands and the registers whose read answers differ from what is written; null for
    /// any other request.
    /// </summary>
    private byte[]? PagesCommand(byte command, ReadOnlySpan<byte> data)
    {
        switch (command)
        {
            case 0x09 when data.Length > 0 && data[0] == UsersRegister:
                return _users.TryGetValue(data[1], out var user)
                    ? Ok(command, [UsersRegister, data[1], user.Type, .. Fixed(user.Name, 20)])
                    : Ok(command, [UsersRegister, data[1], 0, .. new byte[20]]);
            case 0x0A when data.Length > 0 && data[0] == UsersRegister:
                _users[data[1]] = (data[2], Encoding.ASCII.GetString(data.Slice(19, 20)).TrimEnd('\0'), data.Slice(3, 16).ToArray());
                Log.Info($"user {data[1] + 1}: type {data[2]}, name {_users[data[1]].Name}");
                return Ok(command, data.ToArray());
            case 0x09 when data.Length > 0 && data[0] == CollectedLogsRegister:
                return Ok(command, [CollectedLogsRegister, .. BitConverter.GetBytes(_collectedLogs)]);
            case 0x0A when data.Length > 0 && data[0] == CollectedLogsRegister:
                _collectedLogs = BinaryPrimitives.ReadUInt32LittleEndian(data[1..]);
                Log.Info($"collected events: {_collectedLogs:X8}");
                return Ok(command, [CollectedLogsRegister, .. BitConverter.GetBytes(_collectedLogs)]);
            case 0x09 when data.Length > 0 && data[0] == PasswordsRegister:
                return Group(command, [PasswordsRegister], data[1..], 2, false,
                    place => _passwords.TryGetValue(place, out var p) ? [p.ReadWrite ? (byte)1 : (byte)0, p.Password.Any(x => x != 0) ? (byte)1 : (byte)0] : [0, 0]);
            case 0x0A when data.Length > 0 && data[0] == PasswordsRegister:
                var count = BinaryPrimitives.ReadUInt16LittleEndian(data[2..]);
                var items = data[4..];
                if (items.Length != count * 23)
                    return Error(command, ErLen);
                for (var i = 0; i < count; i++, items = items[23..])
                {
                    var place = BinaryPrimitives.ReadUInt16LittleEndian(items);
                    _passwords[place] = (items[2] != 0, items.Slice(3, 20).ToArray());
                    Log.Info($"access password of meter {place + 1}: {(items[2] != 0 ? "read-write" : "read")}");
                }
                return Ok(command, [PasswordsRegister, .. U16(count), 0, 0]);
            case 0x09 when data.Length > 1 && data[0] == ApnRegister:
                return _registers.TryGetValue($"FD{data[1]:X2}", out var apn) ? Ok(command, [ApnRegister, .. apn]) : Error(command, ErReg);
            case 0x0A when data.Length > 1 && data[0] == ApnRegister:
                _registers[$"FD{data[1]:X2}"] = data[1..].ToArray();
                return Ok(command, data.ToArray());
            case 0x09 when data.Length > 1 && data[0] == TcpServerRegister:
                return Ok(command, [TcpServerRegister, .. _registers["CF"]]);
            case 0x67:
                return Ok(command, CipsState());
            case 0x1A:
                return GsmState(command, data[0]);
            case 0x08:
                return Erase(command, data);
            case 0x33:
                return Ok(command, [_directAccess.State, (byte)(4 | _directAccess.Slave << 4), .. U16(_directAccess.Timeout), .. U16(_directAccess.Interval)]);
            case 0x34:
                _directAccess = data[0] == 1 ? ((byte)0, _directAccess.Slave, _directAccess.Timeout, _directAccess.Interval)
                    : ((byte)2, data[1], BinaryPrimitives.ReadUInt16LittleEndian(data[2..]), BinaryPrimitives.ReadUInt16LittleEndian(data[4..]));
                Log.Info($"direct access {(data[0] == 1 ? "closed" : $"opened to interface {data[1]}")}");
                return Ok(command, data.ToArray());
            case 0x1C:
                return RelayControl(command, data);
            case 0x65:
                var relay = data[0];
                return Group(command, [relay], data[1..], 5, false,
                    place => _relays.TryGetValue((place, relay), out var r) ? [r.State, .. Dt32(r.At)] : new byte[5]);
            case 0x37:
                return Group(command, [], data, 21, false,
                    place => _relayResults.TryGetValue(place, out var r) ? [.. Dt32(r.At), r.Result, .. BitConverter.GetBytes(r.Energy), .. BitConverter.GetBytes(r.Power)] : new byte[21]);
            default:
                return null;
        }
    }

    /// <summary>
    /// A login's user: the slot whose name and password hash make the digest the unit asked for.
    /// </summary>
    private (byte Number, byte Type) LoginUser(byte[] seed, ReadOnlySpan<byte> digest)
    {
        foreach (var (number, user) in _users)
            if (user.Type != 0 && MD5.HashData([.. seed, .. Encoding.UTF8.GetBytes(user.Name), .. user.Hash]).AsSpan().SequenceEqual(digest))
                return (number, user.Type);
        return (0, 0);
    }

    /// <summary>
    /// The protection module's state: its fields as text, each ended by a zero byte.
    /// </summary>
    private static byte[] CipsState()
    {
        string[] fields =
        [
            "CIPF-805", "CP0012345", "3", "12", "2024-02-01 10:00:00", "10", "0", ((int)(DateTime.UtcNow - Started).TotalSeconds).ToString(CultureInfo.InvariantCulture),
            "1", "0", "3.05", "1", "0", "1", "1", "1048576", "65536", "keys.hes.local", "2024-03-01 12:00:00", "0", "0",
            "300", "30", "365", "5", "default", "GOST R 34.11-2012", "1.2.643.7.1.1.2.2", "32",
            "GOST R 34.10-2012", "1.2.643.7.1.1.1.1", "64", "GOST R 34.12-2015", "1.2.643.7.1.1.5.2", "32",
        ];
        return fields.SelectMany(x => Encoding.UTF8.GetBytes(x + "\0")).ToArray();
    }

    /// <summary>
    /// The GSM module's state by subcommand: 20 the module and its connections, 18 the network
    /// registration, 14 the SIM cards (in use as their APN setting says).
    /// </summary>
    private byte[] GsmState(byte command, byte subcommand)
    {
        var gprs = _registers["F3"][0] is 7 or 12;
        switch (subcommand)
        {
            case 20:
                return Ok(command, [gprs ? (byte)1 : (byte)0, .. Dt32(Started), .. Dt32(Started.AddMinutes(-1)), .. Dt32(Started), .. Fixed("861234567890123", 16),
                    .. Fixed(gprs ? "GPRS client" : "CSD", 50), 10, 0, 0, 10, .. Fixed("SIM7600E-H R2", 50), .. Dt32(Started.AddMinutes(-2)),
                    1, .. Dt32(Now.AddMinutes(-5)), 3, .. Dt32(Started), 7, .. Dt32(Started), .. BitConverter.GetBytes(115200), 0x01]);
            case 18:
                return Ok(command, [1, 1, .. Dt32(Started)]);
            case 14:
                var answer = new List<byte>();
                foreach (var slot in new[] { "FD00", "FD01" })
                {
                    var inUse = _registers[slot][102] != 0;
                    var balance = new byte[70];
                    Encoding.Unicode.GetBytes(inUse ? "Balance 150.00" : "").CopyTo(balance, 0);
                    answer.AddRange([.. balance, .. Dt32(Now.AddHours(-1)), .. Fixed(inUse ? "Operator" : "", 24), inUse ? (byte)1 : (byte)0, .. Fixed(inUse ? "79001234567" : "", 21)]);
                }
                return Ok(command, answer.ToArray());
            default:
                return Error(command, ErCmd);
        }
    }

    /// <summary>
    /// Delete data: the option, then (a selective one) the times from and to (DT32) and the meters
    /// (indexes; one with bit 15 starts a range that the next ends). The option's archive values of
    /// those meters and times, or of all (option only, up to now), are erased.
    /// </summary>
    private byte[] Erase(byte command, ReadOnlySpan<byte> data)
    {
        var option = (sbyte)data[0];
        HashSet<int> types = option switch
        {
            >= -9 and <= -1 => [-option - 1],
            0 => [0, 1, 2, 3, 4, 5, 6, 7, 8],
            1 => [5, 6, 7],
            _ => [],
        };
        if (option == 12)
            _journal.Clear();
        HashSet<int>? places = null;
        uint from = 0, to = (uint)(Now - Epoch).TotalSeconds;
        if (data.Length > 1)
        {
            (from, to, places) = (BinaryPrimitives.ReadUInt32LittleEndian(data[1..]), BinaryPrimitives.ReadUInt32LittleEndian(data[5..]), []);
            for (var meters = data[9..]; meters.Length >= 2; meters = meters[2..])
            {
                var index = BinaryPrimitives.ReadUInt16LittleEndian(meters);
                if ((index & 0x8000) != 0 && meters.Length >= 4)
                {
                    meters = meters[2..];
                    for (var i = index & 0x7FFF; i <= BinaryPrimitives.ReadUInt16LittleEndian(meters); i++)
                        places.Add(i);
                }
                else
                    places.Add(index);
            }
        }
        if (types.Count > 0)
            _erased.Add((types, places, from, to));
        Log.Info($"erase {option}: data types {string.Join(",", types)}{(option == 12 ? ", own journal" : "")}, meters {(places == null ? "all" : string.Join(",", places.Select(x => x + 1)))}, {Epoch.AddSeconds(from):u} to {Epoch.AddSeconds(to):u}");
        return Ok(command, [data[0]]);
    }

    /// <summary>
    /// Whether the archive value of the meter place, data type and time was erased.
    /// </summary>
    private bool Erased(int place, int dataType, DateTime at)
    {
        var seconds = (uint)(at - Epoch).TotalSeconds;
        return _erased.Any(x => x.Types.Contains(dataType) && (x.Places == null || x.Places.Contains(place)) && seconds >= x.From && seconds <= x.To);
    }

    /// <summary>
    /// Relay control: the action, its priority, four reserved bytes, then a bit per meter place. The
    /// relay of each configured meter flagged follows the action; the result is kept for 0x37.
    /// </summary>
    private byte[] RelayControl(byte command, ReadOnlySpan<byte> data)
    {
        var action = data[0];
        (byte Relay, byte State, byte Result)? change = action switch
        {
            1 => (0, 1, 0x04),
            2 => (0, 2, 0x05),
            3 => (1, 2, 0x08),
            4 => (1, 1, 0x09),
            5 => (LoadRelay, 1, 0x0C),
            6 => (LoadRelay, 2, 0x0D),
            7 => (3, 1, 0x10),
            8 => (3, 2, 0x11),
            _ => null,
        };
        var flags = data[6..];
        for (var place = 0; place < MeterPlaces && place / 8 < flags.Length; place++)
        {
            if ((flags[place / 8] & 1 << place % 8) == 0)
                continue;
            var configured = _groups.TryGetValue((MetersRegister, place), out var meter) && meter[16] != 0;
            if (configured && change is { } c)
                _relays[(place, c.Relay)] = (c.State, Now);
            var loadOn = !_relays.TryGetValue((place, LoadRelay), out var load) || load.State == 2;
            _relayResults[place] = (Now, !configured ? (byte)0x03 : change?.Result ?? 0x00,
                configured ? Archive(place, 0, 0, 4, Now) : 0, configured && loadOn ? (place + 1) * 0.1 : 0);
            Log.Info($"relay action {action} on meter {place + 1}: result {_relayResults[place].Result:X2}");
        }
        return Ok(command, data.ToArray());
    }
}
