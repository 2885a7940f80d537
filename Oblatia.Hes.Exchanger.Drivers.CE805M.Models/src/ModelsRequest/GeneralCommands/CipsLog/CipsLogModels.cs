/*
 * Builds the log-read command with id 104. Its payload is the log type byte, a 4-byte
 * little-endian last record id, DT32 start and end times, and a 2-byte little-endian maximum
 * record count. CipsLogRequest is a mutable holder that is read only when ToBytes runs.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CipsLog;

public class CEAC_R_CIPS_LOG : CommandAbstract
{
    /// <summary>
    /// Holds the caller's request object, so changes made to it after construction appear in later
    /// payloads.
    /// </summary>
    private CipsLogRequest RequestParameter { get; }

    public CEAC_R_CIPS_LOG(CipsLogRequest parameter)
    {
        Id = 104;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        // Explicit shifts give little-endian order regardless of the host; for example, 0x01020304
        // becomes 04 03 02 01.
        var idBytes = new byte[]
        {
            (byte)(RequestParameter.LastRecordId >> 0x00 & 0xFF),
            (byte)(RequestParameter.LastRecordId >> 0x08 & 0xFF),
            (byte)(RequestParameter.LastRecordId >> 0x10 & 0xFF),
            (byte)(RequestParameter.LastRecordId >> 0x18 & 0xFF)
        };
        // For example, 300 becomes 2C 01.
        var maxAnswerRecordsBytes = new byte[]
        {
            (byte)(RequestParameter.MaxAnswerRecords >> 0x00 & 0xFF),
            (byte)(RequestParameter.MaxAnswerRecords >> 0x08 & 0xFF)
        };
        // The order of fields below sets the wire layout: type, last id, start time, end time,
        // record limit.
        var buildList = new List<byte>() { (byte)RequestParameter.CipsLogType };
        buildList.AddRange(idBytes);
        buildList.AddRange(ToUspdTypeConverter.GetDT32Byte(RequestParameter.StartTime));
        buildList.AddRange(ToUspdTypeConverter.GetDT32Byte(RequestParameter.EndTime));
        buildList.AddRange(maxAnswerRecordsBytes);
        return buildList.ToArray();
    }
}

public class CipsLogRequest
{
    public CipsLogType CipsLogType { set; get; }
    public uint LastRecordId { set; get; }
    public DateTime StartTime { set; get; }
    public DateTime EndTime { set; get; }
    public ushort MaxAnswerRecords { set; get; }
}
