/*
 * Encodes and decodes a downlink packet that carries a 32-bit time value, a 17-bit time zone
 * offset magnitude and a separate sign flag. Unlike the other downlink packets here, its header
 * has no phy id bit: the id's low part is followed by HeadTimeEmptyLength zero bits, and the
 * payload starts at byte 1. Sizes come from DlTimeSize.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink;

public class SmpmDl8bSetTime : ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl8bSetTime(uint time, uint timeZoneOffset, bool timeZoneOffsetIsNegative)
    {
        Time = time;
        TimeZoneOffset = timeZoneOffset;
        TimeZoneOffsetIsNegative = timeZoneOffsetIsNegative;
    }

    public uint Time { get; set; }
    public uint TimeZoneOffset { get; set; }
    public bool TimeZoneOffsetIsNegative { get; set; }

    public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl8bSetTimeId;

    public SmpmPacketsDlId GetSmpmPacketId()
        => CmdNum;

    /// <summary>
    /// 0x1FFFF, or 131071, is the largest 17-bit value; the sign has its own bit, so the offset is
    /// kept as a magnitude.
    /// </summary>
    private static bool SmpmValidateTimeZoneOffset(uint timeZoneOffset) 
    {
        return timeZoneOffset >= 0 && timeZoneOffset <= 0x1FFFF;
    }

    /// <summary>
    /// The time value itself has no range check, since all 32 bits are used.
    /// </summary>
    public bool Serialise(ref byte[] buf)
    {
        var result = false;

        if (!SmpmValidateTimeZoneOffset(TimeZoneOffset))
        {
            return result;
        }

        uint bitPos = 0;

        //Dl logic id
        bitPos += SmpmCommonBase.SmpmPackField((uint)CmdNum & 0x7F, SmpmCommonBase.CmdNumLowerPartLength, ref buf, bitPos);
        //empty bit
        bitPos += SmpmCommonBase.SmpmPackField(0, SmpmCommonBase.HeadTimeEmptyLength, ref buf, bitPos);

        //Time
        bitPos += SmpmCommonBase.SmpmPackField(Time, 32, ref buf, bitPos);

        //TimeZoneOffset
        bitPos += SmpmCommonBase.SmpmPackField(TimeZoneOffset, 17, ref buf, bitPos);

        //TimeZoneOffsetIsNegative
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(TimeZoneOffsetIsNegative), 1, ref buf, bitPos);

        // Deserialise reads Time from whole bytes 1 to 4, so the header fills byte 0 and the total
        // is 8 + 32 + 17 + 1 = 58 bits.
        result = bitPos == 58;

        return result;
    }

    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        if (size < SmpmCommonBase.DlTimeSize) return null;

        bool res = false;

        //check logic id
        res = SmpmCommonBase.SmpmCheckId(buf, size, SmpmPacketsDlId.SmpmDl8bSetTimeId, SmpmDffType.SmpmDff83);
        if (!res) return null;


        //Time
        uint time = ((uint)buf[4] << 24 |
                    (uint)buf[3] << 16 |
                    (uint)buf[2] << 8 |
                    (uint)buf[1]);

        //TimeZoneOffset
        uint timeZoneOffset = (uint)((buf[7] & 0x01) << 16 | buf[6] << 8 | buf[5]);

        //TimeZoneOffsetIsNegative
        bool timeZoneOffsetIsNegative = Convert.ToBoolean((((buf[7] & 0x02) >> 1)));


        // Time is little-endian, byte 1 least significant: bytes 0x78, 0x56, 0x34, 0x12 give
        // 0x12345678. The offset uses bytes 5 and 6 plus bit 0 of byte 7, and the sign is bit 1 of
        // byte 7. Bytes 5 to 7 = 0x10, 0x0E, 0x02 give offset 3600, negative.
        if (!SmpmValidateTimeZoneOffset(timeZoneOffset))
        {
            return null;
        }

        return new SmpmDl8bSetTime(time, timeZoneOffset, timeZoneOffsetIsNegative);
    }

    public int GetPacketSize()
    {
        return SmpmCommonBase.DlTimeSize;
    }
}
