/*
 * Decodes a reply of seven configuration sections of eight bytes each, giving 56 bytes in all.
 * Each section holds a 32-bit DTP32 change time followed by a 32-bit checksum, and is passed to
 * CONFIG_HASH for conversion. The sections come in the order the properties are declared.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.StateSCI;

public class CEAC_R_CONFIG_HASHES_Answer : CommandAbstract
{
    public CONFIG_HASH GeneralParameters { get; }
    public CONFIG_HASH Users { get; }
    public CONFIG_HASH Time { get; }
    public CONFIG_HASH Meters { get; }
    public CONFIG_HASH DataCollection { get; }
    public CONFIG_HASH TeleSignalisation { get; }
    public CONFIG_HASH Tariffication { get; }

    public CEAC_R_CONFIG_HASHES_Answer(Memory<byte> bytes)
    {
        // Section n starts at byte n×8; for example, Meters is section 3, with its time at bytes
        // 24–27 and its checksum at 28–31.
        GeneralParameters = new CONFIG_HASH(BitConverter.ToUInt32(bytes.Span.Slice(0, 4)),
            BitConverter.ToUInt32(bytes.Span.Slice(4, 4)));
        Users = new CONFIG_HASH(BitConverter.ToUInt32(bytes.Span.Slice(8, 4)),
            BitConverter.ToUInt32(bytes.Span.Slice(12, 4)));
        Time = new CONFIG_HASH(BitConverter.ToUInt32(bytes.Span.Slice(16, 4)),
            BitConverter.ToUInt32(bytes.Span.Slice(20, 4)));
        Meters = new CONFIG_HASH(BitConverter.ToUInt32(bytes.Span.Slice(24, 4)),
            BitConverter.ToUInt32(bytes.Span.Slice(28, 4)));
        DataCollection = new CONFIG_HASH(BitConverter.ToUInt32(bytes.Span.Slice(32, 4)),
            BitConverter.ToUInt32(bytes.Span.Slice(36, 4)));
        TeleSignalisation = new CONFIG_HASH(BitConverter.ToUInt32(bytes.Span.Slice(40, 4)),
            BitConverter.ToUInt32(bytes.Span.Slice(44, 4)));
        Tariffication = new CONFIG_HASH(BitConverter.ToUInt32(bytes.Span.Slice(48, 4)),
            BitConverter.ToUInt32(bytes.Span.Slice(52, 4)));
    }
}

public class CONFIG_HASH
{
    public CONFIG_HASH(uint dtP32, uint hasSum)
    {
        ChangeData = UspdTypeConverter.GetDTP32Date(dtP32);
        HashSum = hasSum;
        // Uppercase hex with no zero padding, so 0x0000AB12 is shown as "0xAB12".
        HasSumStr = $"0x{hasSum:X}";
    }

    public DateTime ChangeData { get; }
    public uint HashSum { get; }
    public string HasSumStr { get; }
}
