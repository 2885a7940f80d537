// Stand-in for the Gurux DLMS library (not served here): the enums the callers use, with the standard DLMS numbers.
namespace Gurux.DLMS.Enums
{
    /// <summary>COSEM interface class ids.</summary>
    public enum ObjectType
    {
        None = 0, Data = 1, Register = 3, ExtendedRegister = 4, DemandRegister = 5, ProfileGeneric = 7, Clock = 8,
        ScriptTable = 9, SpecialDaysTable = 11, AssociationLogicalName = 15, ImageTransfer = 18, IecLocalPortSetup = 19,
        ActivityCalendar = 20, RegisterMonitor = 21, ActionSchedule = 22, IecHdlcSetup = 23, HdlcSetup = 23, PushSetup = 40,
        TcpUdpSetup = 41, SecuritySetup = 64, Arbitrator = 68, DisconnectControl = 70, Limiter = 71
    }

    /// <summary>A-XDR data type tags.</summary>
    public enum DataType
    {
        None = 0, Array = 1, Structure = 2, Boolean = 3, BitString = 4, Int32 = 5, UInt32 = 6, OctetString = 9, String = 10,
        StringUTF8 = 12, Bcd = 13, Int8 = 15, Int16 = 16, UInt8 = 17, UInt16 = 18, CompactArray = 19, Int64 = 20, UInt64 = 21,
        Enum = 22, Float32 = 23, Float64 = 24, DateTime = 25, Date = 26, Time = 27
    }

    /// <summary>Authentication mechanism ids.</summary>
    public enum Authentication { None = 0, Low = 1, High = 2, HighMD5 = 3, HighSHA1 = 4, HighGMAC = 5, HighSHA256 = 6 }

    /// <summary>
    /// Only HDLC and WRAPPER exist in this stub; Gurux's InterfaceType also lists other media, such
    /// as PLC.
    /// </summary>
    public enum InterfaceType { HDLC = 0, WRAPPER = 1 }

    /// <summary>Security control bits of a ciphered APDU.</summary>
    [Flags]
    public enum Security { None = 0, Authentication = 0x10, Encryption = 0x20, AuthenticationEncryption = 0x30 }

    public enum Signing { None = 0 }

    /// <summary>The conformance block: bit n of the 24-bit string is 1 &lt;&lt; (23 - n).</summary>
    [Flags]
    public enum Conformance
    {
        None = 0, GeneralProtection = 1 << 22, GeneralBlockTransfer = 1 << 21, DeltaValueEncoding = 1 << 17,
        Attribute0SupportedWithSet = 1 << 15, PriorityMgmtSupported = 1 << 14, Attribute0SupportedWithGet = 1 << 13,
        BlockTransferWithGetOrRead = 1 << 12, BlockTransferWithSetOrWrite = 1 << 11, BlockTransferWithAction = 1 << 10,
        MultipleReferences = 1 << 9, DataNotification = 1 << 7, Access = 1 << 6, Get = 1 << 4, Set = 1 << 3,
        SelectiveAccess = 1 << 2, EventNotification = 1 << 1, Action = 1
    }

    /// <summary>Data-access results (0..250); the negative values are link states of this stand-in.</summary>
    public enum ErrorCode
    {
        Rejected = -1, ReceiveNotReady = -2, UnacceptableFrame = -3, DisconnectMode = -4,
        Ok = 0, HardwareFault = 1, TemporaryFailure = 2, ReadWriteDenied = 3, UndefinedObject = 4, InconsistentClass = 9,
        UnavailableObject = 11, UnmatchedType = 12, AccessViolated = 13, DataBlockUnavailable = 14, LongGetOrReadAborted = 15,
        NoLongGetOrReadInProgress = 16, LongSetOrWriteAborted = 17, NoLongSetOrWriteInProgress = 18, DataBlockNumberInvalid = 19,
        OtherReason = 250
    }

    public enum ExceptionServiceError
    {
        OperationNotPossible = 1, ServiceNotSupported = 2, OtherReason = 3, PduTooLong = 4, DecipheringError = 5, InvocationCounterError = 6
    }

    [Flags]
    public enum DateTimeSkips
    {
        None = 0, Year = 0x1, Month = 0x2, Day = 0x4, DayOfWeek = 0x8, Hour = 0x10, Minute = 0x20, Second = 0x40, Ms = 0x80,
        Deviation = 0x100, Status = 0x200
    }

    [Flags]
    public enum DateTimeExtraInfo { None = 0, DstBegin = 1, DstEnd = 2, LastDay = 4, LastDay2 = 8 }

    /// <summary>Clock status byte.</summary>
    [Flags]
    public enum ClockStatus
    {
        Ok = 0, Invalid = 0x1, DoubtfulValue = 0x2, DifferentClockBase = 0x4, InvalidClockStatus = 0x8,
        DaylightSavingActive = 0x80, Skipped = 0xFF
    }

    /// <summary>Physical unit codes of scaler_unit.</summary>
    public enum Unit
    {
        None = 0, ActivePower = 27, ApparentPower = 28, ReactivePower = 29, ActiveEnergy = 30, ApparentEnergy = 31,
        ReactiveEnergy = 32, Current = 33, Voltage = 35, Frequency = 44, NoUnit = 255
    }

    public enum AccessMode { NoAccess = 0, Read = 1, Write = 2, ReadWrite = 3 }

    public enum MethodAccessMode { NoAccess = 0, Access = 1 }

    public enum TranslatorOutputType { SimpleXml = 0, StandardXml = 1 }

    [Flags]
    public enum CryptoKeyType { Authentication = 1, BlockCipher = 2 }

    /// <summary>
    /// Only DLMS exists here; Gurux's Standard also has country and companion standards, such as
    /// India and Italy.
    /// </summary>
    public enum Standard { DLMS = 0 }
}

namespace Gurux.DLMS.Objects.Enums
{
    public enum ClockBase { None = 0, Crystal = 1, Frequency50 = 2, Frequency60 = 3, GPS = 4, Radio = 5 }

    /// <summary>key_id of security setup's global_key_transfer.</summary>
    public enum GlobalKeyType { UnicastEncryption = 0, BroadcastEncryption = 1, Authentication = 2, Kek = 3 }

    public enum OpticalProtocolMode { Default = 0, Net = 1, Unknown = 2 }

    public enum BaudRate
    {
        Baudrate300 = 0, Baudrate600 = 1, Baudrate1200 = 2, Baudrate2400 = 3, Baudrate4800 = 4, Baudrate9600 = 5,
        Baudrate19200 = 6, Baudrate38400 = 7, Baudrate57600 = 8, Baudrate115200 = 9
    }

    public enum ControlState { Disconnected = 0, Connected = 1, ReadyForReconnection = 2 }

    public enum ControlMode { None = 0, Mode1 = 1, Mode2 = 2, Mode3 = 3, Mode4 = 4, Mode5 = 5, Mode6 = 6 }

    public enum SingleActionScheduleType { SingleActionScheduleType1 = 1, SingleActionScheduleType2 = 2, SingleActionScheduleType3 = 3, SingleActionScheduleType4 = 4, SingleActionScheduleType5 = 5 }

    public enum ServiceType { Tcp = 0, Udp = 1, Ftp = 2, Smtp = 3, Sms = 4, Hdlc = 5, MBus = 6, ZigBee = 7 }
}
