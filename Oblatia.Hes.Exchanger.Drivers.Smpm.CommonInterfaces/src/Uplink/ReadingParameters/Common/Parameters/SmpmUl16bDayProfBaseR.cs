
/*
 * Base for 16-byte uplink replies that carry a day tariff profile: six switching points and two
 * 6-bit IDs. Serialise checks every point and both IDs before it writes anything. It then has the
 * shared base write the 20-bit header and packs each point as hour, minute and tariff.
 * CommonDeserialise mirrors it: a subclass instance made through new T() supplies the parameter
 * code, the header is read, and the fields are decoded in the same order before they are
 * validated. Both methods place the two IDs at the fixed bit 116 and expect the packet to end at
 * bit 128.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters
{
    /// <summary>
    /// <para>
    /// Ответ пакета 16bit на запрос чтения атрибутов DayProf.
    /// </para>
    /// </summary>
    public abstract class SmpmUl16bDayProfBaseR : SmpmUl16bReadingParametersBase
    {
        /// <summary>
        /// ID пакета.
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;

        /// <summary>
        /// Each subclass supplies this code; Serialise writes it into the header's 9-bit parameter
        /// field.
        /// </summary>
        public abstract ReadSettingNumbers ReadParamNum { get; }

        /// <summary>
        /// Профили для суток.
        /// </summary>
        public SmpmMeterDayR[] SmpmMeterDays { get; set; } = new SmpmMeterDayR[SmpmMeterDayR.SmpmMeterDayCount];

        /// <summary>
        /// Параметрический конструктор класса.
        /// </summary>
        /// <param name="smpmMeterDays">Профили для суток.</param>
        /// <param name="dayId1">ID_доп1.</param>
        /// <param name="dayId2">ID_доп2.</param>
        public SmpmUl16bDayProfBaseR(SmpmMeterDayR[] smpmMeterDays, byte dayId1, byte dayId2)
        {
            // The caller's array is kept as it is, not copied; Serialise reads every element
            // during validation, so each slot must hold an object.
            SmpmMeterDays = smpmMeterDays;
            DayId1 = dayId1;
            DayId2 = dayId2;
        }

        /// <summary>
        /// Конструктор без параметров класса.
        /// </summary>
        public SmpmUl16bDayProfBaseR()
        {
            // Six fresh points are created so that CommonDeserialise can write into each element,
            // because the property initializer alone leaves six null slots.
            SmpmMeterDays = new SmpmMeterDayR[]
            {
                new SmpmMeterDayR(),
                new SmpmMeterDayR(),
                new SmpmMeterDayR(),
                new SmpmMeterDayR(),
                new SmpmMeterDayR(),
                new SmpmMeterDayR()
            };
        }

        /// <summary>
        /// ID_доп1.
        /// </summary>
        public byte DayId1 { get; set; }

        /// <summary>
        /// ID_доп2.
        /// </summary>
        public byte DayId2 { get; set; }

        /// <inheritdoc cref="ISmpmPacket{TEnum}.GetSmpmPacketId" />
        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        /// <summary>
        /// Валидация ID_доп.
        /// </summary>
        private static bool SmpmValidateDayId(byte dayId)
        {
            // The ID has six bits on the wire, so 0 to 63 is accepted.
            return dayId >= 0 && dayId <= 0b111111;
        }


        public bool Serialise(ref byte[] buf)
        {
            bool result = false;
            uint bitNumber = 0;

            foreach (SmpmMeterDayR smpmMeterDay in SmpmMeterDays)
            {
                // All checks run before the header is written, so a rejected point or ID leaves
                // the buffer untouched by this method.
                if (!SmpmMeterDayR.SmpmValidateMeterDay(smpmMeterDay))
                {
                    return result;
                }
            }

            if (!SmpmValidateDayId(DayId1) || !SmpmValidateDayId(DayId2))
                return result;

            bitNumber += CommonSerialize(ref buf, CmdNum, ReadParamNum);

            if (bitNumber == 0)
                return result;

            foreach (SmpmMeterDayR smpmMeterDay in SmpmMeterDays)
            {
                // Each point takes 16 bits: 5 for the hour, 6 for the minute and 5 for the tariff.
                // For example, 07:30 on tariff 2 packs 7, 30 and 2.
                bitNumber += SmpmCommonBase.SmpmPackField(smpmMeterDay.Hh, 5, ref buf, bitNumber);
                bitNumber += SmpmCommonBase.SmpmPackField(smpmMeterDay.Mm, 6, ref buf, bitNumber);
                bitNumber += SmpmCommonBase.SmpmPackField(smpmMeterDay.Tar, 5, ref buf, bitNumber);
            }

            // The 20 header bits plus six 16-bit points come to 116, so this reset matches the
            // running count. The two IDs then fill bits 116 to 127, and the check below needs
            // exactly 128.
            bitNumber = 0b1110100; // 116
            bitNumber += SmpmCommonBase.SmpmPackField(DayId1, 6, ref buf, bitNumber);
            bitNumber += SmpmCommonBase.SmpmPackField(DayId2, 6, ref buf, bitNumber);

            result = (bitNumber == 128);
            return result;
        }

        public static bool CommonDeserialise<T>(in byte[] buf, int size, out T dayProf)
            where T : SmpmUl16bDayProfBaseR, new()
        {
            bool result = false;
            dayProf = new T();

            // Zero means the buffer was shorter than 16 bytes or failed the ID check; otherwise
            // decoding starts at bit 20.
            int bitNumber = CommonDeserialise(in buf, size, CmdNum, dayProf.ReadParamNum);

            if (bitNumber == 0)
                return result;

            foreach (SmpmMeterDayR smpmMeterDay in dayProf.SmpmMeterDays)
            {
                // A 5-bit hour field can hold 24 to 31 and a 6-bit minute field 60 to 63; such
                // values decode here and are rejected by the validation below.
                smpmMeterDay.Hh = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 5);
                smpmMeterDay.Mm = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 6);
                smpmMeterDay.Tar = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 5);
            }

            bitNumber = 0b1110100; // 116
            dayProf.DayId1 = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 6);
            dayProf.DayId2 = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 6);

            // On any false return the out object is still the new T, possibly filled in part.
            foreach (SmpmMeterDayR smpmMeterDay in dayProf.SmpmMeterDays)
            {
                result = SmpmMeterDayR.SmpmValidateMeterDay(smpmMeterDay);
                if (!result)
                {
                    return result;
                }
            }

            result = SmpmValidateDayId(dayProf.DayId1) && SmpmValidateDayId(dayProf.DayId2);
            if (!result)
                return result;

            result = true;
            return result;
        }

        public int GetPacketSize()
        {
            // Size in bytes, 128 bits, whatever the content.
            return 16;
        }
    }
}
