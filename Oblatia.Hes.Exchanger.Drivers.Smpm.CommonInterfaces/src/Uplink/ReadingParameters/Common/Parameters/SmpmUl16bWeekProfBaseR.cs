
/*
 * Base for 16-byte uplink replies that carry a week profile: seven 5-bit day-profile numbers and a
 * 6-bit error code. SmpmWeekProfR holds the seven numbers and their range check, which both
 * directions use. Serialise validates everything, writes the 20-bit header, then the seven numbers
 * from bit 20, and puts the error code at the fixed bit 122. CommonDeserialise reads the same
 * layout and validates afterwards.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters
{
    /// <summary>
    /// Класс для профаилей недели.
    /// </summary>
    public class SmpmWeekProfR
    {
        /// <summary>
        /// Профили для дней.
        /// </summary>
        public byte[] DayProfs { get; set; } = new byte[7];

        /// <summary>
        /// Конструктор без параметров класса.
        /// </summary>
        public SmpmWeekProfR()
        {
            DayProfs = new byte[7];
        }

        /// <summary>
        /// Валидация профаил недели.
        /// </summary>
        /// <returns>True -сообщение прошло валидацию, false - сообщение не прошло валидацию.</returns>
        public bool SmpmValidateWeekProf()
        {
            foreach (byte dayProf in DayProfs)
            {
                // Each number must fit in 5 bits, 0 to 31. An empty array passes.
                bool result = dayProf >= 0 && dayProf <= 0b11111;
                if (!result)
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// <para>
    /// Ответ пакета 16bit на запрос чтения атрибутов WeekProf.
    /// </para>
    /// </summary>
    public abstract class SmpmUl16bWeekProfBaseR : SmpmUl16bReadingParametersBase
    {
        /// <summary>
        /// Each subclass supplies the 9-bit parameter code that goes into the header.
        /// </summary>
        public abstract ReadSettingNumbers ReadParamNum { get; }

        /// <summary>
        /// ID пакета.
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;

        /// <summary>
        /// Профили для недель месяца.
        /// </summary>
        public SmpmWeekProfR SmpmWeekProf { get; set; } = new SmpmWeekProfR();

        /// <summary>
        /// Параметрический конструктор класса.
        /// </summary>
        /// <param name="smpmWeekProf">Профили для недель месяца.</param>
        public SmpmUl16bWeekProfBaseR(SmpmWeekProfR smpmWeekProf)
        {
            SmpmWeekProf = smpmWeekProf;
        }

        /// <summary>
        /// Конструктор без параметров класса.
        /// </summary>
        public SmpmUl16bWeekProfBaseR()
        {
            SmpmWeekProf = new SmpmWeekProfR();
        }

        /// <summary>
        /// Код ошибки.
        /// </summary>
        public byte ErrCode { get; set; }

        /// <inheritdoc cref="ISmpmPacket{TEnum}.GetSmpmPacketId" />
        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        public bool Serialise(ref byte[] buf)
        {
            bool result = false;
            uint bitNumber = 0;

            // Both checks come before any write, so on a false result this method has left the
            // buffer unchanged.
            if (!SmpmWeekProf.SmpmValidateWeekProf())
            {
                return result;
            }

            if (!SmpmValidateErrCode(ErrCode))
            {
                return result;
            }

            bitNumber += CommonSerialize(ref buf, CmdNum, ReadParamNum);

            if (bitNumber == 0)
                return result;

            foreach (byte dayProf in SmpmWeekProf.DayProfs)
            {
                // Seven 5-bit fields take 35 bits, ending at bit 55; this method does not write
                // bits 55 to 121.
                bitNumber += SmpmCommonBase.SmpmPackField(dayProf, 5, ref buf, bitNumber);
            }

            // The error code takes the last six bits, 122 to 127, whatever the day fields
            // consumed; 122 + 6 gives the 128 checked below.
            bitNumber = 0b1111010; // 122
            bitNumber += SmpmCommonBase.SmpmPackField(ErrCode, 6, ref buf, bitNumber);

            result = (bitNumber == 128);
            return result;
        }

        /// <summary>
        /// Валидация кода ошибки.
        /// </summary>
        private static bool SmpmValidateErrCode(byte errCode)
        {
            // 63 is the only 6-bit value above 0b111110, so it is the one value rejected.
            return errCode >= 0 && errCode <= 0b111110;
        }

        public static bool CommonDeserialise<T>(in byte[] buf, int size, out T weekProf)
            where T : SmpmUl16bWeekProfBaseR, new()
        {
            weekProf = new T();
            bool result = false;

            // Zero means the buffer was shorter than 16 bytes or failed the ID check; otherwise
            // decoding starts at bit 20.
            int bitNumber = CommonDeserialise(in buf, size, CmdNum, weekProf.ReadParamNum);

            if (bitNumber == 0)
                return result;

            // The array has seven slots because new T() built a fresh SmpmWeekProfR.
            for (int i = 0; i < weekProf.SmpmWeekProf.DayProfs.Length; i++)
            {
                weekProf.SmpmWeekProf.DayProfs[i] = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 5);
            }

            bitNumber = 0b1111010; // 122
            weekProf.ErrCode = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 6);

            if (!weekProf.SmpmWeekProf.SmpmValidateWeekProf())
            {
                return result;
            }

            // An error field of 63 on the wire makes the decode fail, though the out object is
            // still returned with its fields filled.
            if (!SmpmValidateErrCode(weekProf.ErrCode))
            {
                return result;
            }

            result = true;
            return result;
        }

        public int GetPacketSize()
        {
            return 16;
        }
    }
}
