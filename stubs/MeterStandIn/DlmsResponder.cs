// Meter stand-in: a DLMS meter of one of the SPODES types (CE207, CE208, CE210, CE307, CE308, CE401).
// The DLMS meter stand-in (MeterStandIn.Dlms) listens on a loopback port of its own; each connection
// here is piped to it, so the same meter also answers on the serial line. Its object table holds what
// the DLMS device drivers read: identification (SPODES version, firmware, type, serial number, model),
// the clock, its time zone (the host's; the clock runs in it) and daylight saving, the time offset as the server's, current
// values and energies, the load profile's averaging interval, the load relay (disconnect control) and its
// switch position, and a voltage events journal. Low password 12345678, High secret 1234567812345678.
//   --mode dlms : the type from METER_DLMS_TYPE (default CE308)
using System.Net;
using System.Net.Sockets;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using MeterStandIn.Dlms;

namespace MeterStandIn;

public sealed class DlmsResponder : IResponder
{
    private static readonly Dictionary<string, string> FirmwareCodes = new()
    {
        ["CE207"] = "2071", ["CE208"] = "2081", ["CE210"] = "2101", ["CE307"] = "3071", ["CE308"] = "3081", ["CE401"] = "4011",
    };

    public DlmsResponder(string? deviceType = null)
    {
        Fill(Meter.Objects, deviceType ?? Environment.GetEnvironmentVariable("METER_DLMS_TYPE") ?? "CE308");
        Meter.Start(IPAddress.Loopback, 0);
    }

    public DlmsMeterResponder Meter { get; } = new();

    public async Task RunAsync(Stream stream, string peer, CancellationToken cancellationToken)
    {
        using var client = new TcpClient();
        await client.ConnectAsync(IPAddress.Loopback, Meter.Port, cancellationToken);
        using var stop = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        var meter = client.GetStream();
        await Task.WhenAny(Pipe(stream, meter, peer, "<<", stop.Token), Pipe(meter, stream, peer, ">>", stop.Token));
        stop.Cancel();
    }

    private static async Task Pipe(Stream from, Stream to, string peer, string direction, CancellationToken cancellationToken)
    {
        var buffer = new byte[4096];
        int read;
        while ((read = await from.ReadAsync(buffer, cancellationToken)) > 0)
        {
            Log.Bytes(peer, direction, buffer.AsSpan(0, read));
            await to.WriteAsync(buffer.AsMemory(0, read), cancellationToken);
            await to.FlushAsync(cancellationToken);
        }
    }

    /// <summary>Fills the object table of a meter of the given type (firmware 11.1.NNNN.1.0.0, SPODES 4.0).</summary>
    public static void Fill(DlmsObjectTable objects, string deviceType)
    {
        var code = FirmwareCodes[deviceType];
        void Data(string ln, object value, DataType type) => objects.Add(ObjectType.Data, ln).Set(2, value, type);
        void Register(string ln, object value, DataType type, sbyte scaler, byte unit)
        {
            var register = objects.Add(ObjectType.Register, ln);
            register.Set(2, value, type);
            register.Set(3, new GXStructure { scaler, new GXEnum(unit) });
        }

        Data("0.0.96.1.6.255", "4.0", DataType.OctetString);
        Data("0.0.96.1.8.255", $"11.1.{code}.1.0.0", DataType.OctetString);
        Data("0.0.96.1.1.255", deviceType + ".1", DataType.OctetString);
        Data("0.0.96.1.0.255", code[..3] + "000001", DataType.OctetString);
        // Connection type 5 (230 V, 5(100) A) with the load relay, the optical port and RS-485 1.
        Data("0.0.96.1.9.255", 0x8305u, DataType.UInt32);
        Data("0.0.96.1.3.255", "Meter stand-in", DataType.OctetString);
        Data("0.0.96.1.2.255", "1.0", DataType.OctetString);
        Data("0.0.42.0.0.255", "STANDIN" + code + "0001", DataType.OctetString);
        Data("0.0.43.1.0.255", 0u, DataType.UInt32);
        Data("0.0.96.11.0.255", (byte)0, DataType.UInt8);
        // Profile averaging (recording) interval of the load profile, seconds.
        Data("1.0.0.8.4.255", 1800u, DataType.UInt32);
        objects.Add(ObjectType.AssociationLogicalName, "0.0.40.0.0.255");

        var clock = objects.Add(ObjectType.Clock, "0.0.1.0.0.255");
        // Time zone (deviation, minutes from local time to UTC): the host's, as for a meter set up where the host is.
        clock.Set(3, (short)-DateTimeOffset.Now.Offset.TotalMinutes, DataType.Int16);
        clock.Set(4, (byte)0, DataType.UInt8);
        // Daylight saving begins and ends (each year: the last Sunday of March 2:00, of October 3:00).
        GXDateTime LastSunday(int month, int hour) => new(new DateTime(2000, month, 1, hour, 0, 0))
        { Extra = DateTimeExtraInfo.LastDay, DayOfWeek = 7, Skip = DateTimeSkips.Year | DateTimeSkips.Minute | DateTimeSkips.Ms | DateTimeSkips.Deviation, Status = ClockStatus.Skipped };
        clock.Set(5, LastSunday(3, 2), DataType.OctetString);
        clock.Set(6, LastSunday(10, 3), DataType.OctetString);
        clock.Set(8, false, DataType.Boolean);
        clock.Set(9, new GXEnum(1), DataType.Enum);
        // Time zone offset as the server's (the "change locale" row of the Time page), minutes.
        Data("0.0.15.1.0.255", (short)180, DataType.Int16);

        Register("1.0.0.6.0.255", (ushort)2300, DataType.UInt16, -1, 35);
        Register("1.0.0.6.1.255", (ushort)5000, DataType.UInt16, -3, 33);
        Register("1.0.0.6.3.255", (ushort)60000, DataType.UInt16, -3, 33);
        Register("1.0.0.6.2.255", (ushort)5000, DataType.UInt16, -2, 44);
        Register("1.0.32.7.0.255", (ushort)2301, DataType.UInt16, -1, 35);
        Register("1.0.52.7.0.255", (ushort)2302, DataType.UInt16, -1, 35);
        Register("1.0.72.7.0.255", (ushort)2303, DataType.UInt16, -1, 35);
        Register("1.0.31.7.0.255", (ushort)5012, DataType.UInt16, -3, 33);
        Register("1.0.51.7.0.255", (ushort)5013, DataType.UInt16, -3, 33);
        Register("1.0.71.7.0.255", (ushort)5014, DataType.UInt16, -3, 33);
        Register("1.0.14.7.0.255", (ushort)5000, DataType.UInt16, -2, 44);
        Register("1.0.1.7.0.255", (ushort)3450, DataType.UInt16, 0, 27);
        for (var c = 1; c <= 4; c++)
            for (var t = 0; t <= 2; t++)
                Register($"1.0.{c}.8.{t}.255", (uint)(c * 100000 + (t == 0 ? 12345 : t * 1000)), DataType.UInt32, 0, (byte)(c <= 2 ? 30 : 32));

        var relay = objects.Add(ObjectType.DisconnectControl, "0.0.96.3.10.255");
        relay.Set(2, true, DataType.Boolean);
        relay.Set(3, new GXEnum(1), DataType.Enum);
        relay.Set(4, new GXEnum(4), DataType.Enum);
        // Position of the relay's hardware switch: 0, auto (the relay follows the commands).
        Data("0.0.96.63.8.255", (byte)0, DataType.UInt8);

        // Voltage events journal: time and event code of each entry.
        var journal = objects.Add(ObjectType.ProfileGeneric, "0.0.99.98.0.255", 1);
        journal.Set(3, new GXArray
        {
            new GXStructure { (ushort)ObjectType.Clock, Ln("0.0.1.0.0.255"), (sbyte)2, (ushort)0 },
            new GXStructure { (ushort)ObjectType.Data, Ln("0.0.96.11.0.255"), (sbyte)2, (ushort)0 },
        });
        var now = DateTime.Now;
        journal.Set(2, new GXArray
        {
            new GXStructure { new GXDateTime(now.AddDays(-2)), (byte)1 },
            new GXStructure { new GXDateTime(now.AddDays(-1)), (byte)2 },
        });
        journal.Set(7, 2u, DataType.UInt32);
        FillState(objects, deviceType);
    }

    /// <summary>
    /// The state pages' objects: the energy registers of tariffs 3 and 4 (1 and 2 stand above), the voltage
    /// deviations' duration (s) and count of the month (SPODES 2.0 and 4.0 names; reset by method 1), the high
    /// voltage synchronisation block (capacitor charging), the location (an NMEA GGA sentence) and the tilt
    /// sensor's blocking events.
    /// </summary>
    private static void FillState(DlmsObjectTable objects, string deviceType)
    {
        void Register(string ln, uint value, byte unit)
        {
            var register = objects.Add(ObjectType.Register, ln);
            register.Set(2, value, DataType.UInt32);
            register.Set(3, new GXStructure { (sbyte)0, new GXEnum(unit) });
        }

        Register("1.0.1.8.3.255", 103000u, 30);
        Register("1.0.1.8.4.255", 104000u, 30);
        Register("0.0.135.21.1.255", 3723u, 7);
        Register("0.0.135.21.2.255", 5u, 255);
        Register("1.0.147.133.0.255", 90061u, 7);
        Register("1.0.148.36.0.255", 7u, 255);
        objects.Add(ObjectType.Data, "0.0.164.190.0.255").Set(2, (ushort)1, DataType.UInt16);
        objects.Add(ObjectType.Data, "0.0.140.0.0.255").Set(2, "$GNGGA,123519.00,5545.1234,N,03736.5678,E,1,08,0.9,150.0,M,14.0,M,,*77", DataType.String);
        objects.Add(ObjectType.Data, "0.0.164.10.12.255").Set(2, (byte)1, DataType.UInt8);
    }

    private static byte[] Ln(string ln) => ln.Split('.').Select(byte.Parse).ToArray();
}
