/*
 * Builds payloads for reading a device log page. Both formats derive from an abstract base whose
 * default ToBytes returns empty memory. Format 1 sends the page code and a record offset, and
 * format 2 also sends a record count. Each setter changes the bytes produced by the next ToBytes
 * call.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class USPD_LOG_RequestFormat1 : USPD_LOG_RequestFormatAbstract
{
    public CMD_R_USPD_LOG_.LogPage LogType { get; set; }
    public byte OffsetRecord { get; set; }

    public USPD_LOG_RequestFormat1(CMD_R_USPD_LOG_.LogPage logType, byte offsetRecord)
    {
        LogType = logType;
        OffsetRecord = offsetRecord;
    }

    public override Memory<byte> ToBytes()
    {
        // Two bytes: the page code, then the record offset.
        return new Memory<byte>([ (byte)LogType, OffsetRecord ]);
    }
}

public class USPD_LOG_RequestFormat2 : USPD_LOG_RequestFormatAbstract
{
    public CMD_R_USPD_LOG_.LogPage LogType { get; set; }
    public byte OffsetRecord { get; set; }
    public byte RecordsCount { get; }

    public USPD_LOG_RequestFormat2(CMD_R_USPD_LOG_.LogPage logType, byte offsetRecord, byte recCount)
    {
        LogType = logType;
        OffsetRecord = offsetRecord;
        RecordsCount = recCount;
    }

    public override Memory<byte> ToBytes()
    {
        return new Memory<byte>([ (byte)LogType, OffsetRecord, RecordsCount ]);
    }
}

public abstract class USPD_LOG_RequestFormatAbstract : IToBytesConverterAbility
{
    /// <summary>
    /// Gives an empty payload unless a subclass overrides it.
    /// </summary>
    public virtual Memory<byte> ToBytes() => new();
}
