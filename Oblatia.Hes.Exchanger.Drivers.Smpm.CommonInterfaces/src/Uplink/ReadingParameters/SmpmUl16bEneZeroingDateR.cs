/*
 * Encodes and decodes the reading-parameters reply that holds the energy-zeroing date and time as
 * six packed bit fields: year 12, month 4, day 6, hour 5, minute 6 and second 6. Both directions
 * run the same range validators, Serialise before any packing and Deserialise after unpacking.
 * Each returns failure, as false or null, when a field is out of range. Field order and widths
 * must match between the two methods.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters
{
    public class SmpmUl16bEneZeroingDateR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
        public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.EneZeroingDate;
        public UInt16 Year { get; set; } = 0;
        public byte Mon { get; set; } = 0;
        public byte Day { get; set; } = 0;
        public byte Hh { get; set; } = 0;
        public byte Mm { get; set; } = 0;
        public byte Ss { get; set; } = 0;


        public SmpmUl16bEneZeroingDateR(ushort year, byte mon, byte day, byte hh, byte mm, byte ss)
        {
            Year = year;
            Mon = mon;
            Day = day;
            Hh = hh;
            Mm = mm;
            Ss = ss;
        }

        public SmpmUl16bEneZeroingDateR()
        {
        }

        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        /// <summary>
        /// Like the validators below, this checks only that the value fits its field width; 4095 is
        /// 2^12 − 1 for the 12-bit year.
        /// </summary>
        private static bool SmpmValidateYear(UInt16 year)
        {
            if (year < 0 || year > 4095)
                return false;

            return true;
        }

        /// <summary>
        /// Only the 4-bit limit of 15 is checked, so a month of 13 passes and 16 fails.
        /// </summary>
        private static bool SmpmValidateMon(byte mon)
        {
            if (mon < 0 || mon > 15)
                return false;

            return true;
        }

        private static bool SmpmValidateDay(byte day)
        {
            if (day is < 0 or > 63)
                return false;

            return true;
        }

        /// <summary>
        /// The 5-bit hour allows values up to 31, so 24 through 31 pass.
        /// </summary>
        private static bool SmpmValidateHour(byte hh)
        {
            if (hh < 0 || hh > 31)
                return false;

            return true;
        }

        private static bool SmpmValidateMinutes(byte mm)
        {
            if (mm < 0 || mm > 63)
                return false;

            return true;
        }

        private static bool SmpmValidateSeconds(byte ss)
        {
            if (ss < 0 || ss > 63)
                return false;

            return true;
        }

        public bool Serialise(ref byte[] buf)
        {
            bool res = false;
            uint offset = 0;

            // Validation runs before CommonSerialize, so an out-of-range value fails before any
            // header or field is written into buf.
            res = SmpmValidateYear(Year) && SmpmValidateMon(Mon) && SmpmValidateDay(Day) &&
                  SmpmValidateHour(Hh) && SmpmValidateMinutes(Mm) && SmpmValidateSeconds(Ss);

            if (!res)
                return res;

            offset += CommonSerialize(ref buf, CmdNum, ReadParamNum);
            if (offset == 0) return res;

            offset += Convert.ToUInt32(SmpmPackField(Year, 12, ref buf, offset));
            offset += Convert.ToUInt32(SmpmPackField(Mon, 4, ref buf, offset));
            offset += Convert.ToUInt32(SmpmPackField(Day, 6, ref buf, offset));
            offset += Convert.ToUInt32(SmpmPackField(Hh, 5, ref buf, offset));
            offset += Convert.ToUInt32(SmpmPackField(Mm, 6, ref buf, offset));
            offset += Convert.ToUInt32(SmpmPackField(Ss, 6, ref buf, offset));

            // The six widths sum to 39, so this check expects the header to advance offset by 20
            // (59 − 39). That is the same header share as 52 − 32 in the packets with a single
            // 32-bit field.
            res = offset == 59;

            return res;
        }
        public static new ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            var readOffset = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
            if (readOffset == 0) return null;

            // Initializer members run in the order written, so each read moves readOffset through
            // year, month, day, hour, minute and second in the order Serialise packed them.
            var packet = new SmpmUl16bEneZeroingDateR()
            {
                Year = (ushort)SmpmGetValFromField(in buf, ref readOffset, 12),
                Mon = (byte)SmpmGetValFromField(in buf, ref readOffset, 4),
                Day = (byte)SmpmGetValFromField(in buf, ref readOffset, 6),
                Hh = (byte)SmpmGetValFromField(in buf, ref readOffset, 5),
                Mm = (byte)SmpmGetValFromField(in buf, ref readOffset, 6),
                Ss = (byte)SmpmGetValFromField(in buf, ref readOffset, 6)
            };

            // A packet whose fields fail the width checks is dropped instead of returned.
            var os = SmpmValidateYear(packet.Year) && SmpmValidateMon(packet.Mon) && SmpmValidateDay(packet.Day)
                && SmpmValidateHour(packet.Hh) && SmpmValidateMinutes(packet.Mm) && SmpmValidateSeconds(packet.Ss);

            if (!os) return null;

            return packet;
        }

        public int GetPacketSize()
        {
            return 16;
        }
    }
}
