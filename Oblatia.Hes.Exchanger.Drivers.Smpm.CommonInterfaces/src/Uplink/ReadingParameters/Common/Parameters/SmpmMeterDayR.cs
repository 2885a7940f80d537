namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters
{
    /// <summary>
    /// Класс точки тарификации.
    /// </summary>
    public class SmpmMeterDayR
    {
        /// <summary>
        /// The number of tariff switch points in one day-profile packet, each packed into 16 bits.
        /// </summary>
        public const int SmpmMeterDayCount = 6;

        /// <summary>
        /// Часы.
        /// </summary>
        public byte Hh { get; set; }

        /// <summary>
        /// Минуты.
        /// </summary>
        public byte Mm { get; set; }

        /// <summary>
        /// Номер тарифа.
        /// </summary>
        public byte Tar { get; set; }

        /// <summary>
        /// Параметрический конструктор класса.
        /// </summary>
        /// <param name="hh">Часы.</param>
        /// <param name="mm">Минуты.</param>
        /// <param name="tar">Номер тарифа.</param>
        public SmpmMeterDayR(byte hh, byte mm, byte tar)
        {
            Hh = hh;
            Mm = mm;
            Tar = tar;
        }

        /// <summary>
        /// Конструктор без параметров класса.
        /// </summary>
        public SmpmMeterDayR()
        {
        }


        /// <summary>
        /// Валидация точки тарификации.
        /// </summary>
        public static bool SmpmValidateMeterDay(SmpmMeterDayR smpmMeterDay)
        {
            // A point is valid only when the hour is 0–23, the minute is 0–59 and the tariff
            // number is 0–4. Because the fields are unsigned bytes, the lower bounds always hold.
            return SmpmValidateHh(smpmMeterDay.Hh) && SmpmValidateMm(smpmMeterDay.Mm) && SmpmValidateTar(smpmMeterDay.Tar);
        }

        /// <summary>
        /// Валидация часов.
        /// </summary>
        private static bool SmpmValidateHh(byte hh)
        {
            return hh >= 0 && hh < 24;
        }

        /// <summary>
        /// Валидация минут.
        /// </summary>
        private static bool SmpmValidateMm(byte mm)
        {
            return mm >= 0 && mm < 60;
        }

        /// <summary>
        ///  Валидация номера тарифа.
        /// </summary>
        private static bool SmpmValidateTar(byte tar)
        {
            // A tariff number of 0 is accepted, so the range has five values even though the field
            // on the wire is 5 bits wide.
            return tar >= 0 && tar <= 4;
        }
    }
}
