namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Crc32
{
    /// <summary>
    /// Shared models; they are public static fields, so assigning one changes it for every user.
    /// </summary>
    public class Crc32Database
    {
        /// <summary>
        /// DEFAULT
        /// </summary>
        public static Crc32Model CRC32_Iso_HDLC = new Crc32Model(polynomial: 0x04C11DB7,
                                                       initialVal:    0xFFFFFFFF,
                                                       finalXorVal:   0xFFFFFFFF,
                                                       inputReflected: true, resultReflected: true);


        /// <summary>
        /// For 2.5* SMD F 2.2 class, 2.5* SMD F 2.1 class, for 1127-AMDV (old 1127-AAA) class 1.0
        /// USED FOR 1121-SMD (НСФЗ: 115, 115 s, 232)
        /// Контрольная сумма несколько других технических принципов
        /// </summary>
        public static Crc32Model CRC32_Oblatia  = new Crc32Model(polynomial: 0x04C11DB7,
                                                       initialVal:    0xFFFFFFFF,
                                                       finalXorVal:   0x00000000,
                                                       inputReflected: true, resultReflected: true);
    }
}
