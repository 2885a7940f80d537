/*
 * Packs and unpacks a 126-bit uplink energy record that the daily and monthly packets share. The
 * record holds a command header, a 9-bit reading index, a 4-bit tariff number and a 2-bit energy
 * type, followed by four validity-bit-plus-value pairs for tariffs 0 to 3. Energies travel as
 * hundredths, so 1234.56 goes on the wire as 123456. CommonSerialise writes the instance
 * properties into the caller's buffer through SmpmCommonBase.SmpmPackField, and CommonDeserialise
 * reads the same layout back into ref arguments. Both apply the same range checks, and subclasses
 * wrap them with their own index checks.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.Energy.Common
{
    /// <summary>
    /// Базовый класс энергии
    /// </summary>
    public abstract class SmpmUl16bEnergyBase
    {
        /// <summary>
        /// Индекс запрашиваемых показаний
        /// </summary>
        public ushort Idx { get; set; }

        /// <summary>
        /// Номер тарифа для отображения показаний
        /// </summary>
        public byte TarNum { get; set; }

        /// <summary>
        /// Тип энергии
        /// </summary>
        public SmpmEneType EneType { get; set; }
        
        /// <summary>
        /// Достоверность тарифа 0
        /// </summary>
        public bool Valid0 { get; set; }

        /// <summary>
        /// Энергия тарифа 0
        /// </summary>
        public double Energy0 { get; set; }

        /// <summary>
        /// Достоверность тарифа 1
        /// </summary>
        public bool Valid1 { get; set; }

        /// <summary>
        /// Энергия тарифа 1
        /// </summary>
        public double Energy1 { get; set; }

        /// <summary>
        /// Достоверность тарифа 2
        /// </summary>
        public bool Valid2 { get; set; }

        /// <summary>
        /// Энергия тарифа 2
        /// </summary>
        public double Energy2 { get; set; }

        /// <summary>
        /// Достоверность тарифа 3
        /// </summary>
        public bool Valid3 { get; set; }

        /// <summary>
        /// Энергия тарифа 3
        /// </summary>
        public double Energy3 { get; set; }

        /// <summary>
        /// Сериализация данных
        /// </summary>
        /// <param name="buf">Буфер данных</param>
        /// <param name="cmdNum">Номер команды</param>
        public bool CommonSerialise( ref byte[] buf, SmpmPacketsUlId cmdNum)
        {
            var isSerialized = false;

           // Every range is checked before any bit is written, so a rejected instance leaves buf
           // untouched. The limits match the field widths: 999999.99 scales to 99999999, under the
           // 27-bit maximum of 134217727, and 83886.07 scales to 8388607, the 23-bit maximum.
           if (!SmpmValidateTarNum(TarNum) || !SmpmValidateEnergyPeriodOn(Energy0) 
               || !SmpmValidateEnergyPeriodFor(Energy1) || !SmpmValidateEnergyPeriodFor(Energy2)
               || !SmpmValidateEnergyPeriodFor(Energy3))
            {
                return isSerialized;
            }
            
            uint offsetBits = 0u;
            // The 11-bit header is the low 7 bits of the command number, a fixed 1 bit, the two
            // bits above those, then a fixed 0 bit; for command 300 that gives 44, 1, 2, 0.
            // CommonDeserialise expects the index to start right after it, at bit 11.
            offsetBits += SmpmCommonBase.SmpmPackField((ulong)cmdNum & 127, 7, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(1, 1, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField((ulong)cmdNum >> 7, 2, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(0, 1, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(Idx, 9, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(TarNum, 4, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(EneType), 2, ref buf, offsetBits);
            
            offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid0), 1, ref buf, offsetBits);
            // Convert.ToUInt64 rounds to the nearest integer, with ties to even, instead of
            // truncating, so a reading such as 0.29, whose product with 100 is slightly below 29
            // in binary, is still sent as 29.
            offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Energy0 * 100), 27, ref buf, offsetBits);
            
            offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid1), 1, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Energy1 * 100), 23, ref buf, offsetBits);
            
            offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid2), 1, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Energy2 * 100), 23, ref buf, offsetBits);
            
            offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid3), 1, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Energy3 * 100), 23, ref buf, offsetBits);

            // The field widths add up to 11 + 9 + 4 + 2 + 4×1 + 27 + 3×23 = 126.
            isSerialized = offsetBits == 126u;

            return isSerialized;
        }
        
        /// <summary>
        /// Десериализация данных
        /// </summary>
        /// <param name="buf">Буфер данных</param>
        /// <param name="size">Размер буфера</param>
        /// <param name="cmdNum">Номер команды</param>
        /// <param name="idx">Индекс запрашиваемых показаний</param>
        /// <param name="tarNum">Номер тарифа</param>
        /// <param name="eneType">Тип энергии</param>
        /// <param name="valid0">Достоверность тарифа 0</param>
        /// <param name="energy0">Энергия тарифа 0</param>
        /// <param name="valid1">Достоверность тарифа 1</param>
        /// <param name="energy1">Энергия тарифа 1</param>
        /// <param name="valid2">Достоверность тарифа 2</param>
        /// <param name="energy2">Энергия тарифа 2</param>
        /// <param name="valid3">Достоверность тарифа 3</param>
        /// <param name="energy3">Энергия тарифа 3</param>
        public static bool CommonDeserialise(
            in byte[] buf, uint size, SmpmPacketsUlId cmdNum, ref ushort idx, 
            ref byte tarNum, ref SmpmEneType eneType, 
            ref bool valid0, ref double energy0, 
            ref bool valid1, ref double energy1,  
            ref bool valid2, ref double energy2,
            ref bool valid3, ref double energy3
        )
        {
            // The 126 bits need 16 bytes and the reads below go up to buf[15], so shorter buffers
            // are rejected before any indexing.
            if (size < 16u)
                return false;
            
            var isValid = SmpmCommonBase.SmpmCheckId(buf, size, cmdNum, SmpmDffType.SmpmDff83);
            if (!isValid)
                return false;

            // Fields are read LSB-first across bytes: the index occupies bits 11 to 19, that is,
            // the top five bits of buf[1] and the low nibble of buf[2].
            idx = (ushort)(((buf[2] & 0xf) << 5) | ((buf[1] & 248) >> 3));
            tarNum = (byte)((buf[2] & 0xf0) >> 4);
            eneType = (SmpmEneType)(buf[3] & 0x3);
            valid0 = Convert.ToBoolean((buf[3] & 4) >> 2);
            // Energy 0 spans bits 27 to 53. It is built from the top five bits of buf[3], all of
            // buf[4] and buf[5], and the low six bits of buf[6], then divided by 100 to restore
            // two decimals.
            energy0 = ((uint)((buf[6] & 63) << 21 | buf[5] << 13 | buf[4]  << 5 | (buf[3] & 248) >>> 3)) / 100d;
            valid1 = Convert.ToBoolean((buf[6] & 64) >> 6 );
            // Each later tariff block is a 1-bit flag plus 23 bits, so each value starts at bit 7
            // of a byte and the blocks repeat every three bytes (buf[6], buf[9], buf[12]).
            energy1 = ((uint)((buf[9] & 63) << 17 | buf[8] << 9 | buf[7] << 1 | (buf[6] & 128) >>> 7)) / 100d;
            valid2 =  Convert.ToBoolean((buf[9] & 64) >> 6 );
            energy2 = ((uint)((buf[12] & 63) << 17 | buf[11] << 9 | buf[10] << 1 | (buf[9] & 128) >>> 7)) / 100d;
            valid3 = Convert.ToBoolean((buf[12] & 64) >> 6);
            energy3 = ((uint)((buf[15] & 63) << 17 | buf[14] << 9 | buf[13] << 1 | (buf[12] & 128) >>> 7)) / 100d;

            // A 27-bit energy 0 can decode as high as 1342177.27, so this check rejects anything
            // above 999999.99. The ref arguments have already been overwritten when false is
            // returned here.
            if (!SmpmValidateTarNum(tarNum) || !SmpmValidateEnergyPeriodOn(energy0) 
                                            || !SmpmValidateEnergyPeriodFor(energy1) 
                                            || !SmpmValidateEnergyPeriodFor(energy2)
                                            || !SmpmValidateEnergyPeriodFor(energy3))
            {
                return false;
            }
            
            return true;
        }
        
        private static bool SmpmValidateEnergyPeriodFor(double energy)
        {
            return energy >= 0 && energy <=  83886.07;
        }
        
        private static bool SmpmValidateEnergyPeriodOn(double energy)
        {
            return energy >= 0 && energy <=  999999.99;
        }
        
        private static bool SmpmValidateTarNum(byte tarNum)
        {
           // Accepts tariff numbers 0 to 8, although the 4-bit field could carry up to 15.
           return tarNum >= 0 && tarNum <= 8;
        }
    }
}
