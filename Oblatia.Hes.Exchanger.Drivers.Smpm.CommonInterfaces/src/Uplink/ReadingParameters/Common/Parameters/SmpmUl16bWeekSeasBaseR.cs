
/*
 * Base for 16-byte uplink replies that carry a date and time plus a 6-bit error code. Serialise
 * checks that each date and time part fits its bit width. It then writes the 20-bit header,
 * followed by year, month, day, hour, minute and second in that order, and places the error code
 * at the fixed bit 122. CommonDeserialise reads the same layout from where the base header reader
 * stops and applies the same width checks to the date and time parts.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters
{
    /// <summary>
    /// <para>
    /// Ответ пакета 16bit на запрос чтения атрибутов WeekSeas.
    /// </para>
    /// </summary>
    public abstract class SmpmUl16bWeekSeasBaseR : SmpmUl16bReadingParametersBase
    {
        public abstract ReadSettingNumbers ReadParamNum { get; }

        /// <summary>
        /// ID пакета.
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;

        /// <summary>
        /// Параметрический конструктор класса.
        /// </summary>
        /// <param name="year">Год.</param>
        /// <param name="mon">Месяц.</param>
        /// <param name="day">День.</param>
        /// <param name="hh">Часы.</param>
        /// <param name="mm">Минуты.</param>
        /// <param name="ss">Секунды.</param>
        public SmpmUl16bWeekSeasBaseR(ushort year, byte mon, byte day, byte hh, byte mm, byte ss)
        {
            // Values are stored without checks; they are tested only when Serialise runs.
            Year = year;
            Mon = mon;
            Day = day;
            Hh = hh;
            Mm = mm;
            Ss = ss;
        }

        /// <summary>
        /// Конструктор без параметров класса.
        /// </summary>
        public SmpmUl16bWeekSeasBaseR()
        {
        }

        /// <summary>
        /// Год.
        /// </summary>
        public ushort Year { get; set; }

        /// <summary>
        /// Месяц.
        /// </summary>
        public byte Mon { get; set; }

        /// <summary>
        /// День.
        /// </summary>
        public byte Day { get; set; }

        /// <summary>
        /// Часы.
        /// </summary>
        public byte Hh { get; set; }

        /// <summary>
        /// Минуты.
        /// </summary>
        public byte Mm { get; set; }

        /// <summary>
        /// Секунды.
        /// </summary>
        public byte Ss { get; set; }

        /// <summary>
        /// Код ошибки.
        /// </summary>
        public byte ErrCode { get; set; }

        /// <inheritdoc cref="ISmpmPacket{TEnum}.GetSmpmPacketId" />
        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        /// <summary>
        /// Валидация года.
        /// </summary>
        private static bool SmpmValidateYear(ushort year)
        {
            // These limits follow the field widths, not the calendar: year up to 4095, month up to
            // 15, day, minute and second up to 63, hour up to 31. So month 13 or hour 25 passes.
            return year >= 0 && year <= 0b111111111111;
        }

        /// <summary>
        /// Валидация месяца.
        /// </summary>
        private static bool SmpmValidateMon(byte mon)
        {
            return mon >= 0 && mon <= 0b1111;
        }

        /// <summary>
        /// Валидация дня.
        /// </summary>
        private static bool SmpmValidateDay(byte day)
        {
            return day >= 0 && day <= 0b111111;
        }

        /// <summary>
        /// Валидация часов.
        /// </summary>
        private static bool SmpmValidateHour(byte hh)
        {
            return hh >= 0 && hh <= 0b11111;
        }

        /// <summary>
        /// Валидация минут.
        /// </summary>
        private static bool SmpmValidateMinutes(byte mm)
        {
            return mm >= 0 && mm <= 0b111111;
        }

        /// <summary>
        /// Валидация секунд.
        /// </summary>
        private static bool SmpmValidateSeconds(byte ss)
        {
            return ss >= 0 && ss <= 0b111111;
        }

        public bool Serialise(ref byte[] buf)
        {
            bool result = false;
            uint bitNumber = 0;

            // All six checks run before any write, so a rejected value leaves the buffer
            // untouched.
            result = SmpmValidateYear(Year) && SmpmValidateMon(Mon) && SmpmValidateDay(Day)
                     && SmpmValidateHour(Hh) && SmpmValidateMinutes(Mm) && SmpmValidateSeconds(Ss);
            if (!result)
                return result;

            bitNumber += CommonSerialize(ref buf, CmdNum, ReadParamNum);

            if (bitNumber == 0)
                return result;

            // The field widths 12+4+6+5+6+6 add up to 39 bits after the header, ending at bit 59.
            bitNumber += SmpmCommonBase.SmpmPackField(Year, 12, ref buf, bitNumber);
            bitNumber += SmpmCommonBase.SmpmPackField(Mon, 4, ref buf, bitNumber);
            bitNumber += SmpmCommonBase.SmpmPackField(Day, 6, ref buf, bitNumber);
            bitNumber += SmpmCommonBase.SmpmPackField(Hh, 5, ref buf, bitNumber);
            bitNumber += SmpmCommonBase.SmpmPackField(Mm, 6, ref buf, bitNumber);
            bitNumber += SmpmCommonBase.SmpmPackField(Ss, 6, ref buf, bitNumber);
            // The error code is pinned to bits 122 to 127; this method does not write bits 59 to
            // 121.
            bitNumber = 0b1111010; // 122
            bitNumber += SmpmCommonBase.SmpmPackField(ErrCode, 6, ref buf, bitNumber);

            // 122 + 6 = 128, the full 16-byte packet.
            result = (bitNumber == 128);
            return result;
        }

        public static bool CommonDeserialise<T>(in byte[] buf, int size, out T weekSeas)
            where T : SmpmUl16bWeekSeasBaseR, new()
        {
            weekSeas = new T();
            bool result = false;

            // Zero signals a short buffer or a failed ID check; a good header returns 20, the bit
            // where the year field begins.
            int bitNumber = CommonDeserialise(in buf, size, CmdNum, weekSeas.ReadParamNum);

            if (bitNumber == 0)
                return result;

            weekSeas.Year = (ushort)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 12);
            weekSeas.Mon = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 4);
            weekSeas.Day = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 6);
            weekSeas.Hh = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 5);
            weekSeas.Mm = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 6);
            weekSeas.Ss = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 6);

            // The jump skips bits 59 to 121, which are not decoded.
            bitNumber = 0b1111010; // 122
            weekSeas.ErrCode = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 6);

            result = SmpmValidateYear(weekSeas.Year) && SmpmValidateMon(weekSeas.Mon) && SmpmValidateDay(weekSeas.Day)
                                    && SmpmValidateHour(weekSeas.Hh) && SmpmValidateMinutes(weekSeas.Mm) &&
                                    SmpmValidateSeconds(weekSeas.Ss);
            // On a false result the out object is still the new T, holding whatever was decoded.
            if (!result)
                return result;

            result = true;
            return result;
        }

        public int GetPacketSize()
        {
            // Size in bytes, whatever the content.
            return 16;
        }
    }
}
