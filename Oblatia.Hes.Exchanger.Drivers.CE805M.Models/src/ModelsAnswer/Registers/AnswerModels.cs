/*
 * Decodes register-read replies: each class takes the raw reply bytes in its constructor and
 * exposes the decoded value as a read-only Answer. Flag registers read only the first byte.
 * Multi-byte integers are read little-endian at fixed offsets. Composite settings objects are
 * built by slicing fixed field positions out of the buffer. The buffer length is never checked, so
 * a reply shorter than the layout needs throws from the indexer or Slice rather than yielding
 * partial data.
 */
using System.Buffers.Binary;
using System.Net;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;

public class CEAR_ADDR_ORIGIN_CONTROL_ANSWER
{
    public bool Answer { get; }

    public CEAR_ADDR_ORIGIN_CONTROL_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // Any nonzero value counts as true, and bytes after the first are ignored; the other
        // single-flag answers below follow the same rule.
        Answer = span[0] != 0;
    }
}

public class CEAR_BATT_EVENTS_FILT_ANSWER
{
    public bool Answer { get; }

    public CEAR_BATT_EVENTS_FILT_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        Answer = span[0] != 0;
    }
}

public class CEAR_CHANGE_DATE_PERM_ANSWER
{
    public bool Answer { get; }

    public CEAR_CHANGE_DATE_PERM_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        Answer = span[0] != 0;
    }
}

public class CEAR_DIMS_RTC_SYNC_PARS_ANSWER
{
    public MeterTimeSyncParameters Answer { get; }

    public CEAR_DIMS_RTC_SYNC_PARS_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // Only bits 0 and 1 of the first byte are used, so 0x03 sets both flags and 0x04 sets
        // neither.
        Answer = new MeterTimeSyncParameters
        {
            NoNtpSync = (span[0] & 0x01) != 0,
            LowRtcBattery = (span[0] & 0x02) != 0
        };
    }
}

public class CEAR_DLMS_PARAMETERS_ANSWER
{
    public DlmsSettings Answer { get; }

    public CEAR_DLMS_PARAMETERS_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // Layout is byte 0 security policy, byte 1 GMAC flag, bytes 2–17 authentication key and
        // bytes 18–33 encryption key, so at least 34 bytes are required; both 16-byte keys are
        // turned into strings through the UTF-8 converter.
        Answer = new DlmsSettings
        {
            SecurityPolicy = (SecurityPolicy)span[0],
            UseGmac = span[1] != 0,
            AuthenticationKey = UspdTypeConverter.GetStringUTF8(span.Slice(2, 16)),
            EncryptionKey = UspdTypeConverter.GetStringUTF8(span.Slice(18, 16))
        };
    }
}

public class CEAR_ETHERNET_PARAMETERS_ANSWER
{
    public NetworkSettings Answer { get; }

    public CEAR_ETHERNET_PARAMETERS_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // Byte 0 is the addressing mode, followed by five IPv4 addresses of 4 bytes each at
        // offsets 1, 5, 9, 13 and 17, so 21 bytes are required; each 4-byte array is taken with
        // its first byte as the first octet.
        Answer = new NetworkSettings
        {
            IpParameters = (IpParameters)span[0],
            IpAddress = new IPAddress(span.Slice(1, 4).ToArray()),
            SubnetMask = new IPAddress(span.Slice(5, 4).ToArray()),
            Gateway = new IPAddress(span.Slice(9, 4).ToArray()),
            PrimaryDns = new IPAddress(span.Slice(13, 4).ToArray()),
            SecondaryDns = new IPAddress(span.Slice(17, 4).ToArray())
        };
    }
}

public class CEAR_INTERFACES_LOCKING_ANSWER
{
    public LockingParameters Answer { get; }

    public CEAR_INTERFACES_LOCKING_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // Byte 0 is the enable flag and byte 1 the attempt limit, followed by two little-endian
        // ushorts at offsets 2 and 4; for example, bytes 0x2C 0x01 at offset 2 give a period of
        // 300.
        Answer = new LockingParameters
        {
            IsBlockingEnabled = span[0] != 0,
            MaxFailedAttempts = span[1],
            FailedAttemptsPeriod = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(2, 2)),
            BlockingInterval = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(4, 2))
        };
    }
}

public class CEAR_INTERFACES_PRIORITY_ANSWER
{
    public InterfacesPriorityEnum Answer { get; }

    public CEAR_INTERFACES_PRIORITY_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // The raw byte is cast directly, so a value with no named enum member is kept as a bare
        // number instead of being rejected.
        Answer = (InterfacesPriorityEnum)span[0];
    }
}

public class CEAR_LOAD_PROF_INTER_CTRL_ANSWER
{
    public byte Answer { get; }

    public CEAR_LOAD_PROF_INTER_CTRL_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        Answer = span[0];
    }
}

public class CEAR_LOGGING_OFF_DATE_TIME_ANSWER
{
    public DateTime Answer { get; }

    public CEAR_LOGGING_OFF_DATE_TIME_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // The first 4 bytes are read as a DT32 timestamp with a zero offset.
        Answer = UspdTypeConverter.GetDT32Date(span.Slice(0, 4), TimeSpan.Zero);
    }
}

public class CEAR_LOGGING_PARAMETERS_ANSWER
{
    public LoggingSettings Answer { get; }

    public CEAR_LOGGING_PARAMETERS_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // Bit 0 of the first byte sets the router logging flag and bit 1 sets the upper-level
        // exchange flag; all other bits are ignored.
        Answer = new LoggingSettings
        {
            Nero3Router = (span[0] & 0x01) != 0,
            UpperLevelExchange = (span[0] & 0x02) != 0
        };
    }
}

public class CEAR_MAX_METERS_NUMBER_ANSWER
{
    public ushort Answer { get; }

    public CEAR_MAX_METERS_NUMBER_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // Little-endian, so the bytes 0x10 0x00 give 16.
        Answer = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(0, 2));
    }
}

public class CEAR_MAX_PACKET_S_ANSWER
{
    public ushort Answer { get; }

    public CEAR_MAX_PACKET_S_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        Answer = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(0, 2));
    }
}

public class CEAR_METERS_EXCHANGE_BAN_ANSWER
{
    public ushort Answer { get; }

    public CEAR_METERS_EXCHANGE_BAN_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        Answer = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(0, 2));
    }
}

public class CEAR_MODEMS_TIMEOUTS_ANSWER
{
    public MdiWaitingTime Answer { get; }

    public CEAR_MODEMS_TIMEOUTS_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // Fields sit at fixed even offsets up to byte 33, and the pairs at 0–1, 4–5, 14–15 and
        // 28–29 are skipped, so the reply must be at least 34 bytes long.
        Answer = new MdiWaitingTime
        {
            DirectConnection = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(2, 2)),
            Ce831 = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(6, 2)),
            Ce832C4 = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(8, 2)),
            Ce833 = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(10, 2)),
            Ce834 = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(12, 2)),
            Ce832C5 = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(16, 2)),
            Ce836C1 = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(18, 2)),
            Ce831C1_03 = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(20, 2)),
            Nero3 = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(22, 2)),
            Ce838 = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(24, 2)),
            Ce850 = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(26, 2)),
            Wisun = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(30, 2)),
            Ce860 = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(32, 2))
        };
    }
}

public class CEAR_MWDIS_SNS_CONTROL_ANSWER
{
    public bool Answer { get; }

    public CEAR_MWDIS_SNS_CONTROL_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        Answer = span[0] != 0;
    }
}

public class CEAR_MWDIS_SNS_TRUNCATE_ANSWER
{
    public SerialNumberShortener Answer { get; }

    public CEAR_MWDIS_SNS_TRUNCATE_ANSWER(Memory<byte> bytes)
    {
        var span = bytes.Span;
        // Byte 0 is the enable flag; bytes 1 and 2 are each passed whole to YearMonth to form the
        // start and end of the range.
        Answer = new SerialNumberShortener
        {
            IsEnabled = span[0] != 0,
            Start = new YearMonth(span[1]),
            End = new YearMonth(span[2])
        };
    }
}
