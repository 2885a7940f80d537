/*
 * Writes and reads the downlink packet that inserts an entry into the special days table. The
 * entry has a slot index, a date split into year, month and day, and a day identifier. Serialise
 * validates all five fields, lets the base CommonSerialiseW write the header, then packs DayIndex
 * (6 bits), Year (12), Month (4), Day (6) and DayId (6) in that order. Deserialise must read them
 * in the same order: it gets a new instance from CommonDeserialiseW, fills its properties and
 * validates only after every field is read.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

public class SmpmDl16bSpecialDaysTableInsertW : SmpmDl16bSpecialDayTableBaseW, ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl16bSpecialDaysTableInsertW()
    {
    }

    /// <summary>
    /// The default is Insert, which tells this packet apart from the Remove variant that shares the
    /// same base class.
    /// </summary>
    public override SpecialDaysTableMethods Index { get; set; } = SpecialDaysTableMethods.Insert;

    public byte DayIndex { get; set; }
    public ushort Year { get; set; }
    public byte Month { get; set; }
    public byte Day { get; set; }
    public byte DayId { get; set; }

    private static bool SmpmValidateDayIndex(byte dayIndex)
    {
        // Each limit is the largest value its field width can hold: 63 for 6 bits, 4095 for 12 and
        // 15 for 4. A Month of 13 therefore passes even though it is not a calendar month.
        return dayIndex >= 0 && dayIndex <= 63;
    }

    private static bool SmpmValidateYear(ushort year)
    {
        return year >= 0 && year <= 4095;
    }

    private static bool SmpmValidateMonth(byte month)
    {
        return month >= 0 && month <= 15;
    }

    private static bool SmpmValidateDay(byte day)
    {
        return day >= 0 && day <= 63;
    }

    private static bool SmpmValidateDayId(byte dayId)
    {
        return dayId >= 0 && dayId <= 63;
    }

    public bool Serialise(ref byte[]? buf)
    {
        var res = false;
        uint index = 0;
        if (!SmpmValidateDayIndex(DayIndex) || !SmpmValidateYear(Year) || !SmpmValidateMonth(Month) ||
            !SmpmValidateDay(Day) || !SmpmValidateDayId(DayId)) return res;
        // A result of 0 means the base header writer failed; no field is packed and the method
        // returns false.
        index += CommonSerialiseW(ref buf);
        if (index == 0U)
            return res;

        index += SmpmCommonBase.SmpmPackField(DayIndex, 6U, ref buf, index); // DayIndex

        index += SmpmCommonBase.SmpmPackField(Year, 12U, ref buf, index); // Year

        index += SmpmCommonBase.SmpmPackField(Month, 4U, ref buf, index); // Month

        index += SmpmCommonBase.SmpmPackField(Day, 6U, ref buf, index); // Day
        index += SmpmCommonBase.SmpmPackField(DayId, 6U, ref buf, index); // DayId

        // 56 is the 22-bit header from CommonSerialiseW plus 34 bits of fields (6+12+4+6+6).
        res = index == 56U;

        return res;
    }

    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var index = CommonDeserialiseW<SmpmDl16bSpecialDaysTableInsertW>(buf, size, out var signal);
        if (index == 0)
            return null;

        // CommonDeserialiseW leaves index after the header; each ref read then moves it on by the
        // width of its field.
        signal.DayIndex = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref index, 6);

        signal.Year = (ushort)SmpmCommonBase.SmpmGetValFromField(in buf, ref index, 12);

        signal.Month = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref index, 4);
        signal.Day = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref index, 6);
        signal.DayId = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref index, 6);

        return !SmpmValidateDayIndex(signal.DayIndex) || !SmpmValidateYear(signal.Year) ||
               !SmpmValidateMonth(signal.Month) || !SmpmValidateDay(signal.Day) || !SmpmValidateDayId(signal.DayId)
            ? null
            : signal;
    }
}
