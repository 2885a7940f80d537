namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.OnOff
{
    /// <summary>
    /// Класс, описывающий запись OFF-события журнала
    /// </summary>
    public class OLP_OFF_ANSWER(Memory<byte> flags) : LogRecord(flags)
    {
        /// <summary>
        /// Фаза VPO-обновления
        /// <br>true - USPD находиться в фазе VPO-обновления</br>
        /// <br>false - USPD не находиться в фазе VPO-обновления</br>
        /// </summary>
        public bool VPOUpdating
        {
            // Shift binds tighter than &, so this reads bit 1. Bit 0 is the OFF marker that
            // OLP_ON_OFF_ANSWER checks.
            get { return (Flags >> 1 & 1) > 0; }
        }

        /// <summary>
        /// Старший номер версии программы
        /// </summary>
        public byte MajorVersionNumber
        {
            // Bits 15 to 11 keep their order, so the result equals (Flags >> 11) & 0x1F and ranges
            // 0 to 31. For example, bits 11 and 12 set gives 3.
            get { return (byte)((((Flags >> 15) & 0x01) << 4) | (((Flags >> 14) & 0x01) << 3) | (((Flags >> 13) & 0x01) << 2) | (((Flags >> 12) & 0x01) << 1) | (Flags >> 11 & 0x01)); }
        }

        /// <summary>
        /// Младший номер версии программы
        /// </summary>
        public byte MinorVersionNumber
        {
            // Bits 23 to 20 become the high four bits and bits 10 to 8 the low three, giving a
            // range of 0 to 127. For example, bit 20 and bit 8 set gives 8 + 1 = 9.
            get { return (byte)((((Flags >> 23) & 0x01) << 6) | (((Flags >> 22) & 0x01) << 5) | (((Flags >> 21) & 0x01) << 4) | (((Flags >> 20) & 0x01) << 3) | (((Flags >> 10) & 0x01) << 2) | (((Flags >> 9) & 0x01) << 1) | (Flags >> 8 & 0x01)); }
        }

        /// <summary>
        /// Буква подверсии
        /// </summary>
        public char SubversionLetter
        {
            // Bits 19 to 16 give 0 to 15, and adding 97 maps that to 'a' through 'p'. For example,
            // bit 17 set gives 2, which becomes 'c'.
            get { return (char)(((((Flags >> 19) & 0x01) << 3) | (((Flags >> 18) & 0x01) << 2) | (((Flags >> 17) & 0x01) << 1) | (Flags >> 16 & 0x01)) + 97); }
        }

        /// <summary>
        /// Номер подверсии
        /// </summary>
        public string SubversionNumber
        {
            get
            {
                // The top byte of Flags, bits 24 to 31, holds the subversion number.
                byte number = (byte)((Flags & 0xFF000000) >> 24);
                // A zero number yields an empty string, so callers can append it to the version
                // text without a trailing "0".
                return number != 0 ? number.ToString() : "";
            }
        }
    }
}
