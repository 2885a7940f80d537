// Meter stand-in: a DLMS meter of one of the SPODES types (CE207, CE208, CE210, CE307, CE308, CE401).
// The DLMS meter stand-in (MeterStandIn.Dlms) listens on a loopback port of its own; each connection
// here is piped to it, so the same meter also answers on the serial line. Its object table holds what
// the DLMS device drivers read: identification (SPODES version, firmware, type, serial number, model),
// the clock, its time zone (the host's; the clock runs in it) and daylight saving, the time offset as the server's, current
// values and energies, the load profile's averaging interval, the load relay (disconnect control) and its
// switch position, and the events journals (voltage and seven others); and the objects of the configuration, state and command pages (one
// Fill method each below), with the methods they call; the data pages' registers, the end of day and end of month
// archives and the load profile's records (selected by range when asked). Low password 12345678, High secret 1234567812345678 (a
// password written to an association changes them).
//   --mode dlms : the type from METER_DLMS_TYPE (default CE308), the SPODES version it reports from METER_DLMS_SPODES (default 4.0)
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
        // Connection type 5 (230 V, 5(100) A) with signal relays 1-3 and the load relay, the optical port and RS-485 1.
        Data("0.0.96.1.9.255", 0xF305u, DataType.UInt32);
        Data("0.0.96.1.3.255", "Meter stand-in", DataType.OctetString);
        Data("0.0.96.1.2.255", "1.0", DataType.OctetString);
        Data("0.0.42.0.0.255", "STANDIN" + code + "0001", DataType.OctetString);
        Data("0.0.43.1.0.255", 0u, DataType.UInt32);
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

        // The events journals 0.0.99.98.N.255 (N = 0 voltage ... 7): time and event code (0.0.96.11.N.255) of each entry,
        // three each, 3 days, 2 days and 2 hours before the stand-in started, in the clock's zone; codes of each journal's own table.
        byte[][] codes = [[1, 2, 3], [5, 6, 7], [9, 10, 11], [13, 14, 15], [1, 2, 128], [1, 2, 1], [2, 3, 4], [17, 18, 19]];
        var now = DateTime.Now;
        for (var n = 0; n < codes.Length; n++)
        {
            Data($"0.0.96.11.{n}.255", (byte)0, DataType.UInt8);
            var journal = objects.Add(ObjectType.ProfileGeneric, $"0.0.99.98.{n}.255", 1);
            journal.Set(3, new GXArray
            {
                new GXStructure { (ushort)ObjectType.Clock, Ln("0.0.1.0.0.255"), (sbyte)2, (ushort)0 },
                new GXStructure { (ushort)ObjectType.Data, Ln($"0.0.96.11.{n}.255"), (sbyte)2, (ushort)0 },
            });
            journal.Set(2, new GXArray
            {
                new GXStructure { new GXDateTime(now.AddDays(-3)), codes[n][0] },
                new GXStructure { new GXDateTime(now.AddDays(-2)), codes[n][1] },
                new GXStructure { new GXDateTime(now.AddHours(-2)), codes[n][2] },
            });
            journal.Set(7, 3u, DataType.UInt32);
        }
        FillTarification(objects, deviceType);
        FillRelayAndTelemetry(objects, deviceType);
        FillLoadLimits(objects, deviceType);
        FillInterfacesPasswords(objects, deviceType);
        FillIndicationInitiative(objects, deviceType);
        FillOtherConfig(objects, deviceType);
        FillState(objects, deviceType);
        FillNetworkQualityState(objects, deviceType);
        FillNetworkControl(objects, deviceType);
        FillInitiativeMessages(objects, deviceType);
        FillLcdIndication(objects, deviceType);
        FillOtherCommands(objects, deviceType);
        FillInterfacePorts(objects, deviceType);
        FillStateRows(objects, deviceType);
        FillLcdOther(objects, deviceType);
        FillDataPages(objects, deviceType);
        FillStateDatesAndCommands(objects, deviceType);
        FillSpodesVersionAndCe401Ports(objects, deviceType);
        FillDevicePoint(objects);
        FillInformationRows(objects, deviceType);
    }

    /// <summary>The metering point's name (the Other page's device point): text, written as 64 bytes padded with zeros.</summary>
    private static void FillDevicePoint(DlmsObjectTable objects)
        => objects.Add(ObjectType.Data, "0.0.96.1.10.255").Set(2, "Point 1", DataType.OctetString);

    /// <summary>Signal relays 1-3 (disconnect control, telemetry mode), their contacts state and the discrete output, and the
    /// arbitrator, register monitor and disconnection events filter of the load relay and of signal relays 1-3.</summary>
    private static void FillRelayAndTelemetry(DlmsObjectTable objects, string deviceType)
    {
        // Telemetry modes: 9 constant (contacts are closed and opened by command), 10 random delay (turned on and off), 1 telemetry (clock quartz frequency).
        byte[] modes = [9, 10, 1];
        for (var n = 1; n <= 3; n++)
        {
            var relay = objects.Add(ObjectType.DisconnectControl, $"0.{n}.96.3.10.255");
            relay.Set(2, true, DataType.Boolean);
            relay.Set(3, new GXEnum(1), DataType.Enum);
            relay.Set(4, new GXEnum(4), DataType.Enum);
            objects.Add(ObjectType.Data, $"0.{n - 1}.96.4.2.255").Set(2, modes[n - 1], DataType.UInt8);
        }
        // Contacts state and discrete output: bit n-1 is signal relay n.
        objects.Add(ObjectType.Data, "0.0.96.4.4.255").Set(2, (byte)0b010, DataType.UInt8);
        objects.Add(ObjectType.Data, "0.0.96.3.2.255").Set(2, (byte)0b000, DataType.UInt8);
        for (var b = 0; b <= 3; b++)
        {
            // The load relay (b 0) reacts to both cover openings (threshold 0, filter bits 0 and 1); the signal relays to none.
            objects.Add(ObjectType.RegisterMonitor, $"0.{b}.16.1.1.255").Set(2, new GXArray { b == 0 ? 0u : 0x80000000u });
            objects.Add(ObjectType.Data, $"0.{b}.97.98.11.255").Set(2, (byte)(b == 0 ? 3 : 0), DataType.UInt8);
            // Arbitrator: actions disconnect (1) and connect (2); per control source (manual, local 1-7) the permissions,
            // weights and most recent requests of both actions; the last outcome (the action last taken).
            var arbitrator = objects.Add(ObjectType.Arbitrator, $"0.{b}.96.3.20.255");
            arbitrator.Set(2, new GXArray { new GXStructure { Ln($"0.{b}.10.0.0.255"), (ushort)1 }, new GXStructure { Ln($"0.{b}.10.0.0.255"), (ushort)2 } });
            GXArray Rows(Func<int, object> row) { var a = new GXArray(); for (var i = 0; i < 8; i++) a.Add(row(i)); return a; }
            arbitrator.Set(3, Rows(i => new GXBitString(i < 2 ? "11" : "10")));
            arbitrator.Set(4, Rows(i => new GXArray { (ushort)(1 << i), (ushort)(1 << i) }));
            arbitrator.Set(5, Rows(i => new GXBitString(i == 0 ? "10" : "00")));
            arbitrator.Set(6, (byte)1, DataType.UInt8);
        }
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
        // Measuring modules 1 and 2 on (bits 0 and 4), capacitor charging (bit 8).
        objects.Add(ObjectType.Data, "0.0.164.190.0.255").Set(2, (ushort)0x111, DataType.UInt16);
        objects.Add(ObjectType.Data, "0.0.140.0.0.255").Set(2, "$GNGGA,123519.00,5545.1234,N,03736.5678,E,1,08,0.9,150.0,M,14.0,M,,*77", DataType.String);
        objects.Add(ObjectType.Data, "0.0.164.10.12.255").Set(2, (byte)1, DataType.UInt8);
    }

    /// <summary>
    /// Network quality (voltage deviations: the sum on single-phase meters, phases on three-phase ones, lines on SPODES
    /// 4.0 three-phase ones and CE401; the powers of the integration interval, the daily powers, the reactive power
    /// factor, the quality status) and the current state's operation time, temperature, battery, tariff, exchange
    /// port and high-frequency field sensor.
    /// </summary>
    private static void FillNetworkQualityState(DlmsObjectTable objects, string deviceType)
    {
        void Register(string ln, object value, DataType type, sbyte scaler, byte unit)
        {
            var register = objects.Add(ObjectType.Register, ln);
            register.Set(2, value, type);
            register.Set(3, new GXStructure { scaler, new GXEnum(unit) });
        }
        void Deviation(int c, ushort positive, ushort negative)
        {
            Register($"1.0.{c}.128.0.255", positive, DataType.UInt16, -2, 56);
            Register($"1.0.{c}.129.0.255", negative, DataType.UInt16, -2, 56);
        }

        if (deviceType is "CE207" or "CE208" or "CE210")
            Deviation(12, 150, 250);
        if (deviceType is "CE307" or "CE308")
        {
            Deviation(32, 101, 201);
            Deviation(52, 102, 202);
            Deviation(72, 103, 203);
        }
        if (deviceType is "CE307" or "CE308" or "CE401")
        {
            Deviation(124, 111, 211);
            Deviation(125, 112, 212);
            Deviation(126, 113, 213);
        }
        foreach (var (c, unit) in new[] { (15, (byte)27), (137, (byte)29), (9, (byte)28) })
        {
            Register($"1.0.{c}.3.128.255", (uint)(c * 10), DataType.UInt32, 0, unit);
            Register($"1.0.{c}.6.128.255", (uint)(c * 100), DataType.UInt32, 0, unit);
        }
        Register("1.0.15.16.0.255", 4100u, DataType.UInt32, 0, 27);
        Register("1.0.15.16.1.255", 4200u, DataType.UInt32, 0, 27);
        Register("1.0.15.6.129.255", 4300u, DataType.UInt32, 0, 27);
        Register("1.0.15.6.130.255", 4400u, DataType.UInt32, 0, 27);
        Register("1.0.131.27.0.255", 35u, DataType.UInt32, -2, 255);
        Register("1.0.131.38.0.255", 45u, DataType.UInt32, -2, 255);
        Register("1.0.131.6.128.255", 45u, DataType.UInt32, -2, 255);
        // Status: voltage increase over 10 % now; voltage deviation over 10 % today.
        objects.Add(ObjectType.Data, "0.0.96.5.4.255").Set(2, (ushort)2, DataType.UInt16);
        objects.Add(ObjectType.Data, "0.0.96.5.1.255").Set(2, (ushort)1, DataType.UInt16);

        objects.Add(ObjectType.Data, "0.0.96.8.0.255").Set(2, 90061u, DataType.UInt32);
        Register("0.0.96.9.0.255", (short)27, DataType.Int16, 0, 9);
        objects.Add(ObjectType.Data, "0.0.96.6.1.255").Set(2, (byte)1, DataType.UInt8);
        Register("0.0.96.6.3.255", (ushort)312, DataType.UInt16, -2, 35);
        objects.Add(ObjectType.Data, "0.0.96.14.0.255").Set(2, (byte)2, DataType.UInt8);
        // Channel COM1 (bits 0-2), interface number 0 (bits 3-7).
        objects.Add(ObjectType.Data, "0.0.96.12.4.255").Set(2, (byte)1, DataType.UInt8);
        objects.Add(ObjectType.Data, "0.0.96.51.4.255").Set(2, (byte)1, DataType.UInt8);
    }

    /// <summary>
    /// The Network control and Power quality control pages and the Other page's transformation ratios: reactive power
    /// factor, active power and differential current thresholds and their times, the parameters' write period, the
    /// maximum power's integration period (demand register), the 30-second current threshold (CEx10), the agreed supply
    /// voltage and the voltage missing, sag and swell, frequency deviation and asymmetry (three-phase) thresholds, the
    /// quality meter's monitoring interval (CEx10), the energy accounting settings (transformation ratios used) and the
    /// current and voltage transformation ratios.
    /// </summary>
    private static void FillNetworkControl(DlmsObjectTable objects, string deviceType)
    {
        void Register(string ln, object value, DataType type, byte unit)
        {
            var register = objects.Add(ObjectType.Register, ln);
            register.Set(2, value, type);
            register.Set(3, new GXStructure { (sbyte)0, new GXEnum(unit) });
        }

        Register("1.0.131.35.0.255", 0.5f, DataType.Float32, 255);
        Register("1.0.131.44.0.255", (byte)60, DataType.UInt8, 7);
        Register("1.0.15.35.128.255", 5000f, DataType.Float32, 27);
        Register("1.0.15.35.130.255", 4000f, DataType.Float32, 27);
        Register("1.0.0.6.4.255", 230f, DataType.Float32, 35);
        Register("1.0.12.35.0.255", (byte)50, DataType.UInt8, 56);
        Register("1.0.12.31.0.255", (byte)90, DataType.UInt8, 56);
        Register("1.0.12.39.0.255", (byte)110, DataType.UInt8, 56);
        Register("1.0.145.35.0.255", 0.2f, DataType.Float32, 44);
        objects.Add(ObjectType.Data, "1.0.0.8.5.255").Set(2, 1800u, DataType.UInt32);
        // Transformation ratios used (bit 0), active energy in one direction (bit 1 clear).
        objects.Add(ObjectType.Data, "0.0.135.220.0.255").Set(2, (byte)0x01, DataType.UInt8);
        objects.Add(ObjectType.Data, "1.0.0.4.2.255").Set(2, (ushort)100, DataType.UInt16);
        objects.Add(ObjectType.Data, "1.0.0.4.3.255").Set(2, (ushort)100, DataType.UInt16);
        if (deviceType != "CE401")
        {
            objects.Find("0.0.17.0.4.255").Set(4, 5f, DataType.Float32);
            Register("1.0.91.44.132.255", (byte)30, DataType.UInt8, 7);
            objects.Add(ObjectType.DemandRegister, "1.0.1.4.0.255").Set(8, 1800u, DataType.UInt32);
        }
        if (deviceType is "CE307" or "CE308")
        {
            Register("1.0.133.35.0.255", 2f, DataType.Float32, 56);
            Register("1.0.133.44.0.255", (byte)60, DataType.UInt8, 7);
        }
        if (deviceType is "CE210" or "CE308")
        {
            Register("1.0.11.35.0.255", 70f, DataType.Float32, 33);
            objects.Add(ObjectType.Data, "1.0.0.8.128.255").Set(2, (ushort)10, DataType.UInt16);
        }
    }

    /// <summary>
    /// Push setups 1-3 (0.b.25.9.0.255) and their output causes (0.b.96.5.134.255): the objects list (the push setup's own
    /// list, the serial number and the output cause), the delivery method (CEx10: HDLC), the transmission window (every
    /// day 8:00-20:00), the random delay interval, the retries, the repetition delay (min, exponent, max) and the client.
    /// </summary>
    private static void FillInitiativeMessages(DlmsObjectTable objects, string deviceType)
    {
        GXStructure Entry(ObjectType type, string ln) => new() { (ushort)type, Ln(ln), (sbyte)2, (ushort)0 };
        GXDateTime Daily(int hour) => new(new DateTime(2000, 1, 1, hour, 0, 0))
        { Skip = DateTimeSkips.Year | DateTimeSkips.Month | DateTimeSkips.Day | DateTimeSkips.DayOfWeek | DateTimeSkips.Deviation | DateTimeSkips.Status };
        for (var b = 0; b <= 2; b++)
        {
            var push = objects.Add(ObjectType.PushSetup, $"0.{b}.25.9.0.255", 2);
            push.Set(2, new GXArray { Entry(ObjectType.PushSetup, $"0.{b}.25.9.0.255"), Entry(ObjectType.Data, "0.0.96.1.0.255"), Entry(ObjectType.Data, $"0.{b}.96.5.134.255") });
            if (deviceType is "CE210" or "CE308")
                push.Set(3, new GXStructure { new GXEnum(5), new byte[0], new GXEnum(0) });
            push.Set(4, new GXArray { new GXStructure { Daily(8), Daily(20) } });
            push.Set(5, (ushort)(30 * (b + 1)), DataType.UInt16);
            push.Set(6, (byte)(b + 3), DataType.UInt8);
            push.Set(7, new GXStructure { (ushort)10, (byte)2, (ushort)600 });
            push.Set(8, Ln("0.1.22.0.0.255"), DataType.OctetString);
            push.Set(9, (sbyte)0x40, DataType.Int8);
            objects.Add(ObjectType.Data, $"0.{b}.96.5.134.255").Set(2, new GXEnum((byte)(b + 1)), DataType.Enum);
        }
    }

    /// <summary>Display by groups of the CEx08 and CEx10 types: one byte per group (bits 0-3 group number, 4 GroupN, 5 Group1, 6 autoscroll, 7 battery mode).</summary>
    private static void FillLcdIndication(DlmsObjectTable objects, string deviceType)
    {
        if (deviceType is not ("CE208" or "CE308" or "CE210"))
            return;
        // Current measurings: battery mode, autoscroll, Group1, group 1; clock measurings: autoscroll, group 2.
        var groups = new GXStructure();
        groups.AddRange(Enumerable.Range(1, 0x30).Select(n => (object)(byte)(n switch { 1 => 0xE1, 0x0A => 0x42, _ => 0 })));
        objects.Add(ObjectType.Data, "0.0.164.10.1.255").Set(2, groups);
    }

    /// <summary>
    /// The objects of Commands > other: the current values capture profile (clock, voltage and current of phase A; captured
    /// by method 2), the seals command (none given), the magnetic field flag (set), the initiative messages reset (no flags);
    /// of a CE308 also the savings block reset (none given) and the register monitor's request to disconnect the load relay
    /// (its arbitrator's row 8, withdrawn by request_action).
    /// </summary>
    private static void FillOtherCommands(DlmsObjectTable objects, string deviceType)
    {
        var capture = objects.Add(ObjectType.ProfileGeneric, "1.0.94.7.0.255", 1);
        capture.Set(3, new GXArray
        {
            new GXStructure { (ushort)ObjectType.Clock, Ln("0.0.1.0.0.255"), (sbyte)2, (ushort)0 },
            new GXStructure { (ushort)ObjectType.Register, Ln("1.0.32.7.0.255"), (sbyte)2, (ushort)0 },
            new GXStructure { (ushort)ObjectType.Register, Ln("1.0.31.7.0.255"), (sbyte)2, (ushort)0 },
        });
        capture.Set(2, new GXArray(), DataType.Array);
        objects.Add(ObjectType.Data, "0.0.96.51.6.255").Set(2, (byte)0, DataType.UInt8);
        objects.Add(ObjectType.Data, "0.0.96.51.7.255").Set(2, (byte)1, DataType.UInt8);
        objects.Add(ObjectType.Data, "0.0.97.98.20.255").Set(2, 0u, DataType.UInt32);
        if (deviceType != "CE308")
            return;
        objects.Add(ObjectType.Data, "0.0.164.10.7.255").Set(2, (byte)0, DataType.UInt8);
        var arbitrator = objects.Find("0.0.96.3.20.255");
        var requests = (GXArray)arbitrator.Get(5);
        requests[7] = new GXBitString("10");
        arbitrator.Set(5, requests);
    }

    /// <summary>
    /// The ports of the model word (optical port and RS-485 1): protocol mode (IEC local port setup), HDLC setup
    /// (9600 baud, intercharacter and inactivity timeouts, device address) and TCP/UDP setup (inactivity timeout).
    /// </summary>
    private static void FillInterfacePorts(DlmsObjectTable objects, string deviceType)
    {
        for (var b = 0; b <= 1; b++)
        {
            objects.Add(ObjectType.IecLocalPortSetup, $"0.0.20.0.{b}.255").Set(2, new GXEnum((byte)(b + 1)), DataType.Enum);
            var hdlc = objects.Add(ObjectType.IecHdlcSetup, $"0.{b}.22.0.0.255", 1);
            hdlc.Set(2, new GXEnum(5), DataType.Enum);
            hdlc.Set(7, (ushort)(25 + b), DataType.UInt16);
            hdlc.Set(8, (ushort)(60 + b), DataType.UInt16);
            hdlc.Set(9, (ushort)(16 + b), DataType.UInt16);
            objects.Add(ObjectType.TcpUdpSetup, $"0.{b}.25.0.0.255").Set(6, (ushort)(180 + b), DataType.UInt16);
        }
    }

    /// <summary>
    /// The current state page's turn-on and turn-off times and the external influences page's rows: the openings
    /// (counter, last opening's time and duration, total time open) of the case, terminal cover and magnetic field (and the
    /// communication module's, CEx10), the opening sensors, the seals' state (bits 0-1 case, 2-3 terminal cover) and the
    /// seals' opening and last crimping times; the network control page's absence-voltage threshold and CE401's
    /// instantaneous power limit.
    /// </summary>
    private static void FillStateRows(DlmsObjectTable objects, string deviceType)
    {
        void Data(string ln, object value, DataType type) => objects.Add(ObjectType.Data, ln).Set(2, value, type);
        void Time(string ln, DateTime time) => Data(ln, new GXDateTime(time), DataType.OctetString);
        void Register(string ln, object value, DataType type, byte unit)
        {
            var register = objects.Add(ObjectType.Register, ln);
            register.Set(2, value, type);
            register.Set(3, new GXStructure { (sbyte)0, new GXEnum(unit) });
        }
        void Openings(string counter, string last, string duration, string total, ushort count, DateTime time, uint seconds)
        {
            Data(counter, count, DataType.UInt16);
            Time(last, time);
            Data(duration, seconds, DataType.UInt32);
            Data(total, seconds * count, DataType.UInt32);
        }

        Time("0.0.96.50.11.255", new DateTime(2026, 1, 10, 8, 0, 0));
        Time("0.0.96.50.6.255", new DateTime(2026, 1, 9, 20, 0, 0));
        Openings("0.0.96.20.0.255", "0.0.96.20.1.255", "0.0.96.20.2.255", "0.0.96.20.3.255", 3, new DateTime(2026, 1, 5, 10, 15, 0), 90061);
        Openings("0.0.96.20.5.255", "0.0.96.20.6.255", "0.0.96.20.7.255", "0.0.96.20.8.255", 1, new DateTime(2026, 1, 6, 11, 30, 0), 120);
        Openings("0.0.96.20.15.255", "0.0.96.20.16.255", "0.0.96.20.17.255", "0.0.96.20.18.255", 2, new DateTime(2026, 1, 7, 12, 45, 0), 60);
        Data("0.0.96.51.0.255", (byte)1, DataType.UInt8);
        Data("0.0.96.51.1.255", (byte)0, DataType.UInt8);
        Data("0.0.96.51.3.255", (byte)1, DataType.UInt8);
        Data("0.0.96.51.5.255", (byte)0b0110, DataType.UInt8);
        Time("0.0.96.51.8.255", new DateTime(2026, 1, 5, 10, 15, 0));
        Time("0.0.96.51.9.255", new DateTime(2026, 1, 6, 11, 30, 0));
        Time("0.0.96.51.10.255", new DateTime(2025, 12, 1, 9, 0, 0));
        Time("0.0.96.51.11.255", new DateTime(2025, 12, 2, 9, 0, 0));
        if (deviceType is "CE210" or "CE308")
            Openings("0.0.96.50.45.255", "0.0.96.50.46.255", "0.0.96.50.47.255", "0.0.96.50.48.255", 4, new DateTime(2026, 1, 8, 14, 0, 0), 30);

        // Network control: the current threshold (% of nominal) of consumption fixed while the voltage is absent; the
        // active power limiter monitors A+ power; CE401's instantaneous power limit: its filtering time.
        objects.Find("0.0.17.0.0.255").Set(2, new GXStructure { (ushort)ObjectType.Register, Ln("1.0.1.7.0.255"), (sbyte)2 });
        if (deviceType != "CE401")
            Register("1.0.141.35.0.255", (byte)10, DataType.UInt8, 56);
        else
            Register("1.0.164.44.0.255", (byte)5, DataType.UInt8, 7);
    }

    /// <summary>
    /// The LCD "Other" page of all types but CE401: display conditions (bit 5 autoscroll by list, bit 7 poor network quality
    /// sign allowed), backlight mode (idle buttons: to start frame, backlight always on), display times (autoscroll 10 s,
    /// battery mode 15 s), button inactivity time 60 s.
    /// </summary>
    private static void FillLcdOther(DlmsObjectTable objects, string deviceType)
    {
        if (deviceType == "CE401")
            return;
        objects.Add(ObjectType.Data, "0.0.164.10.6.255").Set(2, (ushort)0xA0, DataType.UInt16);
        objects.Add(ObjectType.Data, "0.0.96.4.1.255").Set(2, (byte)0x05, DataType.UInt8);
        objects.Add(ObjectType.Data, "0.0.164.10.4.255").Set(2, new GXStructure { (byte)10, (byte)15 });
        objects.Add(ObjectType.Data, "0.0.96.5.133.255").Set(2, (byte)60, DataType.UInt8);
    }

    /// <summary>
    /// The last voltage interruption (and the last one over 10 hours: start, end, duration in seconds), the settings
    /// change counter and dates (configuration, calibration, tariff schedule activation, time set, software change),
    /// the alarm register (flags 0 and 2), the load relay's openings; the savings block that the other types' command
    /// page also resets; CE401's phases linking (written by the measuring modules registration) and phase sequence
    /// control (2: alternation found, confirmed by writing 7).
    /// </summary>
    private static void FillStateDatesAndCommands(DlmsObjectTable objects, string deviceType)
    {
        void Data(string ln, object value, DataType type) => objects.Add(ObjectType.Data, ln).Set(2, value, type);
        void Time(string ln, DateTime time) => Data(ln, new GXDateTime(time), DataType.OctetString);

        Time("0.0.96.50.36.255", new DateTime(2026, 1, 9, 20, 0, 0));
        Time("0.0.96.50.26.255", new DateTime(2025, 11, 3, 6, 0, 0));
        Time("0.0.96.50.31.255", new DateTime(2025, 11, 3, 18, 30, 0));
        Data("0.0.96.50.27.255", 45000u, DataType.UInt32);
        Data("0.0.96.2.0.255", (ushort)7, DataType.UInt16);
        Time("0.0.96.2.1.255", new DateTime(2026, 1, 2, 9, 0, 0));
        Time("0.0.96.2.5.255", new DateTime(2025, 6, 1, 12, 0, 0));
        Time("0.0.96.2.7.255", new DateTime(2026, 1, 1, 0, 0, 0));
        Time("0.0.96.2.12.255", new DateTime(2026, 1, 3, 10, 30, 0));
        Time("0.0.96.2.13.255", new DateTime(2025, 7, 1, 8, 0, 0));
        Data("0.0.97.98.0.255", 0x5u, DataType.UInt32);
        Data("0.0.96.15.0.255", 12u, DataType.UInt32);
        if (deviceType != "CE308")
            Data("0.0.164.10.7.255", (byte)0, DataType.UInt8);
        if (deviceType != "CE401")
            return;
        Data("0.0.164.180.5.255", (byte)0, DataType.UInt8);
        Data("0.0.96.5.132.255", (byte)2, DataType.UInt8);
    }

    /// <summary>
    /// The SPODES version the meter reports (METER_DLMS_SPODES, e.g. 2.0; 4.0 when unset): the drivers take the map units
    /// of that version. CE401: its display list (button group 1) holds frames it offers (A+ energy of tariffs 0 and 1), its
    /// imbalance limiter a threshold, and its COM2 (Bluetooth) port is in the model word (bit 10) with the port's protocol
    /// mode (HDLC, with the HDLC profile of the active communication profile), HDLC setup and TCP/UDP setup.
    /// </summary>
    private static void FillSpodesVersionAndCe401Ports(DlmsObjectTable objects, string deviceType)
    {
        if (Environment.GetEnvironmentVariable("METER_DLMS_SPODES") is { Length: > 0 } spodes)
            objects.Find("0.0.96.1.6.255").Set(2, spodes, DataType.OctetString);
        if (deviceType != "CE401")
            return;
        objects.Find("0.0.21.0.2.255").Set(3, new GXArray
        {
            new GXStructure { (ushort)ObjectType.Register, Ln("1.0.1.8.0.255"), (sbyte)2, (ushort)0 },
            new GXStructure { (ushort)ObjectType.Register, Ln("1.0.1.8.1.255"), (sbyte)2, (ushort)0 },
        });
        objects.Find("0.0.17.0.4.255").Set(4, 5f, DataType.Float32);
        objects.Find("0.0.96.1.9.255").Set(2, 0xF705u, DataType.UInt32);
        objects.Add(ObjectType.IecLocalPortSetup, "0.0.20.0.2.255").Set(2, new GXEnum(1), DataType.Enum);
        var hdlc = objects.Add(ObjectType.IecHdlcSetup, "0.2.22.0.0.255", 1);
        hdlc.Set(2, new GXEnum(5), DataType.Enum);
        hdlc.Set(7, (ushort)27, DataType.UInt16);
        hdlc.Set(8, (ushort)62, DataType.UInt16);
        hdlc.Set(9, (ushort)18, DataType.UInt16);
        objects.Add(ObjectType.TcpUdpSetup, "0.2.25.0.0.255").Set(6, (ushort)182, DataType.UInt16);
    }

    /// <summary>
    /// The Information page's rows: the meter constants (imp/kWh, imp/kvarh), the checksum of the
    /// non-metrological part, the manufacture date and, on CE401, the measuring modules' serial numbers; the Time page's
    /// time synchronization mode (1: tariff freeze); CE401's telemetry output, in telemetry of active consumption (2).
    /// </summary>
    private static void FillInformationRows(DlmsObjectTable objects, string deviceType)
    {
        void Data(string ln, object value, DataType type) => objects.Add(ObjectType.Data, ln).Set(2, value, type);

        Data("1.0.0.3.3.255", 10000u, DataType.UInt32);
        Data("1.0.0.3.4.255", 20000u, DataType.UInt32);
        Data("0.0.96.1.128.255", 0x5A3C17E2u, DataType.UInt32);
        Data("0.0.96.1.4.255", new GXDateTime(new DateTime(2025, 3, 14)), DataType.OctetString);
        Data("0.0.164.10.11.255", new GXEnum(1), DataType.Enum);
        if (deviceType != "CE401")
            return;
        Data("0.0.196.1.0.255", "IM1-0401001", DataType.OctetString);
        Data("0.1.196.1.0.255", "IM2-0401002", DataType.OctetString);
        Data("0.0.96.4.2.255", (byte)2, DataType.UInt8);
    }

    private static byte[] Ln(string ln) => ln.Split('.').Select(byte.Parse).ToArray();

    /// <summary>
    /// Tarification: the activity calendar (active and passive seasons, weeks and days, the passive one's activation
    /// time), the special days, the billing period's end (single action schedule), tariffing by the schedule, the
    /// emergency tariff (zero-based) and the hours of big loads and of the morning and evening maxima.
    /// </summary>
    private static void FillTarification(DlmsObjectTable objects, string deviceType)
    {
        byte[] Text(string s) => System.Text.Encoding.ASCII.GetBytes(s);
        var script = Ln("0.0.10.0.100.255");
        GXStructure Switch(int hour, ushort tariff) => new() { new GXTime(hour, 0, 0, 0), script, tariff };
        GXStructure Season(string name, string week) => new()
        {
            Text(name),
            new GXDateTime(new DateTime(2000, 1, 1)) { Skip = DateTimeSkips.Year | DateTimeSkips.Hour | DateTimeSkips.Minute | DateTimeSkips.Second | DateTimeSkips.Ms | DateTimeSkips.DayOfWeek | DateTimeSkips.Deviation | DateTimeSkips.Status },
            Text(week),
        };
        var calendar = objects.Add(ObjectType.ActivityCalendar, "0.0.13.0.0.255");
        calendar.Set(3, new GXArray { Season("S1", "W1") });
        calendar.Set(4, new GXArray { new GXStructure { Text("W1"), (byte)1, (byte)1, (byte)1, (byte)1, (byte)1, (byte)1, (byte)1 } });
        calendar.Set(5, new GXArray { new GXStructure { (byte)1, new GXArray { Switch(0, 1), Switch(7, 2), Switch(23, 1) } } });
        calendar.Set(7, new GXArray { Season("S2", "W2") });
        calendar.Set(8, new GXArray { new GXStructure { Text("W2"), (byte)1, (byte)1, (byte)1, (byte)1, (byte)1, (byte)2, (byte)2 } });
        calendar.Set(9, new GXArray
        {
            new GXStructure { (byte)1, new GXArray { Switch(0, 1), Switch(8, 2) } },
            new GXStructure { (byte)2, new GXArray { Switch(0, 3) } },
        });
        calendar.Set(10, new GXDateTime(new DateTime(2030, 1, 1)), DataType.OctetString);

        // Special days: January 7 of every year and March 9, 2026, both on day profile 2.
        objects.Add(ObjectType.SpecialDaysTable, "0.0.11.0.0.255").Set(2, new GXArray
        {
            new GXStructure { (ushort)1, new GXDate(0xFFFF, 1, 7), (byte)2 },
            new GXStructure { (ushort)2, new GXDate(2026, 3, 9), (byte)2 },
        });

        // The billing period ends on the 1st of every month at 00:00 (type 1: one execution time).
        var billing = objects.Add(ObjectType.ActionSchedule, "0.0.15.0.0.255");
        billing.Set(3, new GXEnum(1), DataType.Enum);
        billing.Set(4, new GXArray { new GXStructure { new byte[] { 0, 0, 0, 0 }, new byte[] { 0xFF, 0xFF, 0xFF, 1, 0xFF } } });

        objects.Add(ObjectType.Data, "0.0.164.180.4.255").Set(2, (byte)1, DataType.UInt8);
        objects.Add(ObjectType.Data, "0.0.96.5.131.255").Set(2, (byte)1, DataType.UInt8);
        objects.Add(ObjectType.Data, "0.0.128.1.0.255").Set(2, new GXStructure { (byte)8, (byte)20 });
        objects.Add(ObjectType.Data, "0.0.128.2.0.255").Set(2, new GXArray { new GXStructure { (byte)7, (byte)10 }, new GXStructure { (byte)18, (byte)21 } });
    }

    /// <summary>
    /// The limiters 0.0.17.0.0..5.255 (active power, current, voltage, magnetic field, imbalance, temperature):
    /// normal threshold, minimum over and under durations (s), actions over and under (script of the load
    /// relay's table, selector 1 and 2; selector 0 no action); the load relay's auto reactivation settings of a CE210/CE308.
    /// </summary>
    private static void FillLoadLimits(DlmsObjectTable objects, string deviceType)
    {
        float?[] thresholds = [6000f, 90f, 115f, null, null, 70f];
        for (var n = 0; n < thresholds.Length; n++)
        {
            var limiter = objects.Add(ObjectType.Limiter, $"0.0.17.0.{n}.255");
            if (thresholds[n] is float threshold)
                limiter.Set(4, threshold, DataType.Float32);
            limiter.Set(6, 10u + (uint)n, DataType.UInt32);
            limiter.Set(7, 20u + (uint)n, DataType.UInt32);
            limiter.Set(11, new GXStructure
            {
                new GXStructure { Ln("0.0.10.0.106.255"), (ushort)1 },
                new GXStructure { Ln("0.9.10.0.106.255"), (ushort)0 },
            });
        }
        if (deviceType is "CE210" or "CE308")
        {
            objects.Add(ObjectType.Data, "0.0.164.172.4.255").Set(2, (byte)3, DataType.UInt8);
            objects.Add(ObjectType.Data, "0.0.164.173.4.255").Set(2, (byte)1, DataType.UInt8);
        }
    }

    /// <summary>
    /// The Interfaces and Passwords pages: active communication profile (bit per port: COM1 on), master/slave
    /// mode (on, master port 1, slave port 2), write without the button blocked on the optical port, the
    /// configurator's security level (HighGmac), the message protection policy (authenticated), the display
    /// password, and the reader (Low, client 32) and configurator (High, client 48) associations, each
    /// naming its mechanism in attribute 6.
    /// </summary>
    private static void FillInterfacesPasswords(DlmsObjectTable objects, string deviceType)
    {
        objects.Add(ObjectType.Data, "0.0.135.210.0.255").Set(2, (byte)0b0010, DataType.UInt8);
        objects.Add(ObjectType.Data, "0.0.164.4.1.255").Set(2, (byte)0x23, DataType.UInt8);
        objects.Add(ObjectType.Data, "0.0.164.1.0.255").Set(2, (byte)0b0001, DataType.UInt8);
        objects.Add(ObjectType.Data, "0.0.164.0.2.255").Set(2, (byte)1, DataType.UInt8);
        objects.Add(ObjectType.Data, "0.0.164.11.0.255").Set(2, 4321u, DataType.UInt32);
        objects.Add(ObjectType.SecuritySetup, "0.0.43.0.2.255").Set(2, new GXEnum(0x24), DataType.Enum);
        objects.Add(ObjectType.AssociationLogicalName, "0.0.40.0.2.255").Set(6, new byte[] { 0x60, 0x85, 0x74, 5, 8, 2, 1 }, DataType.OctetString);
        objects.Add(ObjectType.AssociationLogicalName, "0.0.40.0.3.255").Set(6, new byte[] { 0x60, 0x85, 0x74, 5, 8, 2, 2 }, DataType.OctetString);
    }

    /// <summary>LCD display lists (SPODES indication setup: autoscroll, button groups 1-4), the battery-mode display set of the CEx07 types and the push status filter.</summary>
    private static void FillIndicationInitiative(DlmsObjectTable objects, string deviceType)
    {
        GXStructure Capture(ObjectType type, string ln) => new() { (ushort)type, Ln(ln), (sbyte)2, (ushort)0 };
        void List(int n, params GXStructure[] captures)
        {
            var list = new GXArray();
            list.AddRange(captures);
            objects.Add(ObjectType.ProfileGeneric, $"0.0.21.0.{n}.255", 1).Set(3, list);
        }

        if (deviceType != "CE401")
            List(1, Capture(ObjectType.Clock, "0.0.1.0.0.255"), Capture(ObjectType.Data, "0.0.96.1.0.255"));
        List(2, Capture(ObjectType.Data, "0.0.96.1.0.255"), Capture(ObjectType.Data, "0.0.96.1.8.255"));
        if (deviceType is "CE210" or "CE308")
            for (var n = 3; n <= 5; n++)
                List(n, Capture(ObjectType.Clock, "0.0.1.0.0.255"));
        // Battery mode display set (CEx07): A+ energy, date and time.
        if (deviceType is "CE207" or "CE307")
            objects.Add(ObjectType.Data, "0.0.164.10.3.255").Set(2, (ushort)0x11, DataType.UInt16);
        // Current status filter of push messages: self-diagnostic log event, terminal cover and case opened.
        objects.Add(ObjectType.Data, "0.0.97.98.10.255").Set(2, 0x31u, DataType.UInt32);
    }

    /// <summary>The Other configuration page's objects: load profile captures, self-diagnostic log, two-element metering, tilt sensor.</summary>
    private static void FillOtherConfig(DlmsObjectTable objects, string deviceType)
    {
        // Load profile: the clock, the status of the period's values (bit 0: valid) and the active energy import and export
        // of the period.
        objects.Add(ObjectType.Data, "0.0.96.10.1.255").Set(2, (byte)1, DataType.UInt8);
        objects.Add(ObjectType.ProfileGeneric, "1.0.99.1.0.255", 1).Set(3, new GXArray
        {
            new GXStructure { (ushort)ObjectType.Clock, Ln("0.0.1.0.0.255"), (sbyte)2, (ushort)0 },
            new GXStructure { (ushort)ObjectType.Data, Ln("0.0.96.10.1.255"), (sbyte)2, (ushort)0 },
            new GXStructure { (ushort)ObjectType.Register, Ln("1.0.1.29.0.255"), (sbyte)2, (ushort)0 },
            new GXStructure { (ushort)ObjectType.Register, Ln("1.0.2.29.0.255"), (sbyte)2, (ushort)0 },
        });
        // Self-diagnostic log settings: bit 2 clear, data fixed every day.
        objects.Add(ObjectType.Data, "0.0.164.200.1.255").Set(2, (ushort)0x0003, DataType.UInt16);
        // Two-element metering: range (bit 0), balance monitoring (bit 2) and load-disconnected metering (bit 4) on.
        objects.Add(ObjectType.Data, "0.0.164.180.2.255").Set(2, (byte)0x15, DataType.UInt8);
        // Tilt sensor angle limit, degrees.
        objects.Add(ObjectType.Data, "0.0.164.10.14.255").Set(2, (byte)30, DataType.UInt8);
    }

    /// <summary>
    /// The data pages' objects: the registers of the Parameters pages; the energies by tariff (T0-T8) and, on three-phase
    /// meters, by phase; the end of day (1.0.98.2.0.255) and end of month (1.0.98.1.0.255) archives, a record at each
    /// midnight of the last 62 days and at the start of each of the last 24 months (the clock and the energies as they
    /// stood then: each falls back 10 per hour into the past); and the load profile's records (1.0.99.1.0.255): one each
    /// capture period (30 minutes) over the last 35 days, the clock and the registers its capture objects name as they
    /// are then, so a capture list written to it changes what it records. Each quantity a profile configuration offers
    /// has its register (energies of the period, frequency, voltages, currents, power factors and powers: minimum,
    /// average, rms and maximum, by phase and neutral).
    /// </summary>
    private static void FillDataPages(DlmsObjectTable objects, string deviceType)
    {
        var three = deviceType is "CE307" or "CE308" or "CE401";
        void Register(string ln, object value, DataType type, sbyte scaler, byte unit)
        {
            if (objects.Find(ln) != null)
                return;
            var register = objects.Add(ObjectType.Register, ln);
            register.Set(2, value, type);
            register.Set(3, new GXStructure { scaler, new GXEnum(unit) });
        }

        // Parameters: current, neutral current, voltage, power factor, reactive power factor, apparent and reactive power,
        // current difference (absolute, %), angle of current to voltage; three-phase: line voltages, angles between the
        // phase voltages, and per phase the power factors, powers, reactive power factors and angles.
        Register("1.0.11.7.0.255", (ushort)5011, DataType.UInt16, -3, 33);
        Register("1.0.91.7.0.255", (ushort)21, DataType.UInt16, -3, 33);
        Register("1.0.12.7.0.255", (ushort)2304, DataType.UInt16, -1, 35);
        Register("1.0.13.7.0.255", (ushort)950, DataType.UInt16, -3, 255);
        Register("1.0.131.7.0.255", (ushort)329, DataType.UInt16, -3, 255);
        Register("1.0.9.7.0.255", 3630, DataType.Int32, 0, 28);
        Register("1.0.3.7.0.255", 1130, DataType.Int32, 0, 29);
        Register("1.0.91.7.131.255", (ushort)2, DataType.UInt16, -3, 33);
        Register("1.0.91.7.132.255", (ushort)4, DataType.UInt16, -1, 56);
        Register("1.0.81.7.4.255", (ushort)182, DataType.UInt16, -1, 8);
        if (three)
        {
            for (var i = 1; i <= 3; i++)
            {
                Register($"1.0.12.7.{i}.255", (ushort)(3984 + i), DataType.UInt16, -1, 35);
                Register($"1.0.{13 + 20 * i}.7.0.255", (ushort)(950 + i), DataType.UInt16, -3, 255);
                Register($"1.0.{9 + 20 * i}.7.0.255", 1210 + i, DataType.Int32, 0, 28);
                Register($"1.0.{1 + 20 * i}.7.0.255", 1150 + i, DataType.Int32, 0, 27);
                Register($"1.0.{3 + 20 * i}.7.0.255", 377 + i, DataType.Int32, 0, 29);
                Register($"1.0.131.7.{i}.255", (ushort)(329 + i), DataType.UInt16, -3, 255);
            }
            foreach (var (angle, value) in new[] { (1, 1200), (12, 1201), (20, 1199), (15, 183), (26, 184) })
                Register($"1.0.81.7.{angle}.255", (ushort)value, DataType.UInt16, -1, 8);
        }

        // Energies by tariff and phase, and the archives that capture them.
        var energies = new List<string>();
        for (var c = 1; c <= 4; c++)
            for (var t = 0; t <= 8; t++)
            {
                Register($"1.0.{c}.8.{t}.255", (uint)(c * 100000 + t * 1000), DataType.UInt32, 0, (byte)(c <= 2 ? 30 : 32));
                energies.Add($"1.0.{c}.8.{t}.255");
            }
        if (three)
            for (var c = 1; c <= 4; c++)
                for (var i = 1; i <= 3; i++)
                {
                    Register($"1.0.{c + 20 * i}.8.0.255", (uint)(c * 30000 + i * 1000), DataType.UInt32, 0, (byte)(c <= 2 ? 30 : 32));
                    energies.Add($"1.0.{c + 20 * i}.8.0.255");
                }
        var archive = new GXArray { new GXStructure { (ushort)ObjectType.Clock, Ln("0.0.1.0.0.255"), (sbyte)2, (ushort)0 } };
        archive.AddRange(energies.Select(x => new GXStructure { (ushort)ObjectType.Register, Ln(x), (sbyte)2, (ushort)0 }));
        var today = DateTime.Today;
        var daily = objects.Add(ObjectType.ProfileGeneric, "1.0.98.2.0.255", 1);
        daily.Set(3, archive);
        daily.Buffer = p => Records(objects, p, Enumerable.Range(0, 62).Select(d => today.AddDays(d - 61)));

        // The other data pages: energy losses in the power lines and the transformer (T0-T4); the current and the last average
        // active import power (the demand register, its last average captured at the half hour the stand-in started in) and the month's
        // maximum (an extended register, captured at the start of the day). The month archive also captures the monthly load
        // values (the power factor (tg) maximum of SPODES 2 and of SPODES 4, minimum and maximum apparent, active and reactive
        // power of the previous period, average power of the month and of its peak hours).
        for (var t = 0; t <= 4; t++)
        {
            Register($"1.0.88.8.{t}.255", (uint)(1200 + t * 100), DataType.UInt32, 0, 30);
            Register($"1.0.89.8.{t}.255", (uint)(800 + t * 100), DataType.UInt32, 0, 30);
        }
        var demand = objects.Find("1.0.1.4.0.255") ?? objects.Add(ObjectType.DemandRegister, "1.0.1.4.0.255");
        demand.Set(2, 1180u, DataType.UInt32);
        demand.Set(3, 1240u, DataType.UInt32);
        demand.Set(4, new GXStructure { (sbyte)0, new GXEnum(27) });
        demand.Set(6, new GXDateTime(new DateTime(DateTime.Now.Ticks / (TimeSpan.TicksPerMinute * 30) * (TimeSpan.TicksPerMinute * 30))), DataType.OctetString);
        var maximum = objects.Add(ObjectType.ExtendedRegister, "1.0.1.6.0.255");
        maximum.Set(2, 4470u, DataType.UInt32);
        maximum.Set(3, new GXStructure { (sbyte)0, new GXEnum(27) });
        maximum.Set(5, new GXDateTime(today.AddHours(9)), DataType.OctetString);
        string[] monthLoad = ["1.0.131.38.0.255", "1.0.131.6.128.255", "1.0.9.3.128.255", "1.0.9.6.128.255", "1.0.15.3.128.255",
            "1.0.15.6.128.255", "1.0.137.3.128.255", "1.0.137.6.128.255", "1.0.15.6.129.255", "1.0.15.6.130.255"];
        var monthly = objects.Add(ObjectType.ProfileGeneric, "1.0.98.1.0.255", 1);
        GXArray monthCaptures = [.. archive, .. monthLoad.Select(x => new GXStructure { (ushort)ObjectType.Register, Ln(x), (sbyte)2, (ushort)0 })];
        monthly.Set(3, monthCaptures);
        monthly.Buffer = p => Records(objects, p, Enumerable.Range(0, 24).Select(m => today.AddDays(1 - today.Day).AddMonths(m - 23)));

        // The quantities a profile configuration offers: the energies of the period (A+, A-, R+, R-, S+, S-) in total and by
        // phase; frequency; voltage and current by phase and neutral; power factor, active, reactive and apparent power in
        // total (L0), by phase and neutral (E 128), each as minimum, average, rms and maximum; powers of import and export
        // from the energies (D 5).
        int[] stats = [23, 27, 24, 26];
        foreach (var e in new[] { 1, 2, 3, 4, 9, 10 })
        {
            for (var p = 0; p <= 3; p++)
            {
                Register($"1.0.{e + 20 * p}.29.0.255", 50f + e + p, DataType.Float32, 0, (byte)(e <= 2 ? 30 : e <= 4 ? 32 : 31));
                Register($"1.0.{e + 20 * p}.5.0.255", 100f + e + p, DataType.Float32, 0, (byte)(e <= 2 ? 27 : e <= 4 ? 29 : 28));
            }
            Register($"1.0.{e}.5.128.255", 1f + e, DataType.Float32, 0, (byte)(e <= 2 ? 27 : e <= 4 ? 29 : 28));
        }
        foreach (var d in stats)
        {
            Register($"1.0.14.{d}.0.255", 50.01f, DataType.Float32, 0, 44);
            Register($"1.0.92.{d}.0.255", 0.4f, DataType.Float32, 0, 35);
            Register($"1.0.91.{d}.0.255", 0.02f, DataType.Float32, 0, 33);
            for (var p = 1; p <= 3; p++)
            {
                Register($"1.0.{12 + 20 * p}.{d}.0.255", 230.4f + p, DataType.Float32, 0, 35);
                Register($"1.0.{11 + 20 * p}.{d}.0.255", 5.01f + p, DataType.Float32, 0, 33);
            }
            foreach (var (q, value, unit) in new[] { (13, 0.95f, (byte)255), (16, 1000f, (byte)27), (3, 300f, (byte)29), (9, 1050f, (byte)28) })
            {
                for (var p = 0; p <= 3; p++)
                    Register($"1.0.{q + 20 * p}.{d}.0.255", value + p, DataType.Float32, 0, unit);
                Register($"1.0.{q}.{d}.128.255", value / 100, DataType.Float32, 0, unit);
            }
        }
        var profile = objects.Find("1.0.99.1.0.255");
        profile.Set(4, 1800u, DataType.UInt32);
        var slot = new DateTime(DateTime.Now.Ticks / TimeSpan.TicksPerHour * TimeSpan.TicksPerHour);
        profile.Buffer = p => Records(objects, p, Enumerable.Range(0, 35 * 48).Select(n => slot.AddMinutes(30 * (n - 35 * 48 + 1))));
    }

    /// <summary>
    /// A profile's records at the given times: the time, then each other captured attribute's value as it stood then
    /// (a cumulative energy, D 8, 10 less per hour into the past; any other value varied by the time of day, which leaves
    /// the status 1 as it is).
    /// </summary>
    private static GXArray Records(DlmsObjectTable objects, DlmsObject profile, IEnumerable<DateTime> times)
    {
        var captures = (profile.Get(3) as GXArray ?? new GXArray()).OfType<GXStructure>().ToArray();
        var rows = new GXArray();
        foreach (var time in times.Where(x => x <= DateTime.Now))
        {
            var row = new GXStructure();
            foreach (var capture in captures)
            {
                var ln = string.Join(".", (byte[])capture[1]);
                var value = (ObjectType)Convert.ToUInt16(capture[0]) == ObjectType.Clock ? null : objects.Find(ln)?.Get(Convert.ToInt32(capture[2]));
                if ((ObjectType)Convert.ToUInt16(capture[0]) == ObjectType.Clock)
                    row.Add(new GXDateTime(time));
                else if (value is IConvertible number and not string)
                {
                    var then = ln.Split('.')[3] == "8"
                        ? Convert.ToDouble(number) - 10 * (DateTime.Now - time).TotalHours
                        : Convert.ToDouble(number) * (0.9 + 0.2 * time.TimeOfDay.TotalHours / 24);
                    row.Add(Convert.ChangeType(Math.Max(0, value is float or double ? then : Math.Round(then)), number.GetType()));
                }
                else
                    row.Add(value);
            }
            rows.Add(row);
        }
        return rows;
    }
}
