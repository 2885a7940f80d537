/*
 * Provides the shared framing for reading-parameters uplink packets: a 20-bit header holding the
 * command number and a 9-bit setting number, followed by a payload that each subclass packs or
 * unpacks itself. CommonSerialize writes the header and returns the bit offset where the payload
 * starts. CommonDeserialise accepts a buffer only after its length and command id checks pass.
 * GetReadingParametersByParamNum picks the concrete packet type from the setting number.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters.Common
{
    /// <summary>
    /// Класс-обертка для всех команд конфигурации прибора
    /// </summary>
    public abstract class SmpmUl16bReadingParametersBase
    {
        /// <summary>
        /// Десериализация данных
        /// </summary>
        /// <param name="buf">буфер пакета</param>
        /// <param name="size">размер пакета</param>
        /// <param name="cmdNum">Номер команды</param>
        /// <param name="paramNum">Номер настроечного параметра</param>
        protected static bool CommonDeserialise(in byte[] buf, uint size, SmpmPacketsUlId cmdNum, SettingNumbers paramNum)
        {
            // Returns true once the length and id checks pass, without comparing the setting
            // number in the buffer with paramNum.
            if (size < 16u)
                return false;
            
            var isValid =  SmpmCommonBase.SmpmCheckId(buf, size, cmdNum, SmpmDffType.SmpmDff83);
            if (!isValid)
                return false;
            
            cmdNum = (SmpmPacketsUlId)(((buf[1] & 3) << 7) | (buf[0] & 127));
            paramNum = (SettingNumbers)(((buf[2] & 15) << 5) | ((buf[1] & 248) >> 3));

            return true;
        }
        
        /// <summary>
        /// Сериализация данных
        /// </summary>
        /// <param name="buf">Результирующий буфер</param>
        /// <param name="cmdNum">Номер команды</param>
        /// <param name="paramNum">Номер настроечного параметра</param>
        protected static uint CommonSerialize(ref byte[] buf, in SmpmPacketsUlId cmdNum, in SettingNumbers paramNum)
        {
            uint offsetBits = 0u;
            // The command number is split the same way as in the energy packets: its low 7 bits, a
            // fixed 1 bit, its bits 7 and 8, then a fixed 0 bit.
            offsetBits += SmpmCommonBase.SmpmPackField((ulong)cmdNum & 127, 7, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(1, 1, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField((ulong)cmdNum >> 7, 2, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(0, 1, ref buf, offsetBits);
            // The setting number lands in bits 11 to 19, where GetReadingParametersByParamNum
            // reads it back, and the returned total of 20 tells the caller where its payload
            // begins.
            offsetBits += SmpmCommonBase.SmpmPackField((ulong)paramNum, 9, ref buf, offsetBits);

            return offsetBits;
        }

        internal static ISmpmPacket<SmpmPacketsUlId> GetReadingParametersByParamNum(byte[] buf, uint length)
        {
            // buf must hold at least three bytes, because this read comes before any length or id
            // check. Setting numbers without a case below return null.
            var paramNum = (SettingNumbers)(((buf[2] & 15) << 5) | ((buf[1] & 248) >> 3));
            switch (paramNum)
            {
                case SettingNumbers.Rf1:
                    return SmpmUl16bRf1.Deserialise(buf, length);
                case SettingNumbers.Rf2:
                    return SmpmUl16bRf2.Deserialise(buf, length);
                case SettingNumbers.Rf3:
                    return SmpmUl16bRf3.Deserialise(buf, length);
                case SettingNumbers.RfStat:
                    return SmpmUl16bRfStat.Deserialise(buf, length);
                case SettingNumbers.ProfileIntervalTime:
                    return SmpmUl16bProfileIntervalTime.Deserialise(buf, length);
                default:
                    return null;
            }
        }
    }
}
