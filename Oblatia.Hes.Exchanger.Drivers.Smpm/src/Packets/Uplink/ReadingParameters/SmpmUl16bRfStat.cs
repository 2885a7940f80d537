using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters.Common;

// ReSharper disable once CheckNamespace
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters
{
    /// <summary>
    /// Статистика RF-канала
    /// </summary>
    public class SmpmUl16bRfStat : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
    {
        /// <summary>
        /// Новый экземпляр
        /// </summary>
        /// <param name="rssiLast">Уровень RSSI принимаемого пакета</param>
        /// <param name="rssiMiddle">Среднее значение RSSI принимаемых пакетов через RF-радиоинтерфейс</param>
        /// <param name="rxCnt">Количество принятых посылок RX</param>
        /// <param name="txCnt">Количество переданных посылок TX</param>
        /// <param name="cntFromSched">Количество RF-циклов с момента выполнения расписания</param>
        /// <param name="currSchedCnt">Счётчик значений, выполненных по расписанию</param>
        public SmpmUl16bRfStat(sbyte rssiLast, sbyte rssiMiddle, uint rxCnt, uint txCnt, ushort cntFromSched,
                               ushort currSchedCnt)
        {
            // The constructor does not check ranges. Counters are validated only in Serialise and
            // Deserialise.
            RssiLast = rssiLast;
            RssiMiddle = rssiMiddle;
            RxCnt = rxCnt;
            TxCnt = txCnt;
            CntFromSched = cntFromSched;
            CurrSchedCnt = currSchedCnt;
        }

        /// <summary>
        /// Уровень RSSI принимаемого пакета
        /// </summary>
        public sbyte RssiLast { get; set; }

        /// <summary>
        /// Среднее значение RSSI принимаемых пакетов через RF-радиоинтерфейс
        /// </summary>
        public sbyte RssiMiddle { get; set; }

        /// <summary>
        /// Количество принятых посылок RX
        /// </summary>
        public uint RxCnt { get; set; }

        /// <summary>
        /// Количество переданных посылок TX
        /// </summary>
        public uint TxCnt { get; set; }

        /// <summary>
        /// Количество RF-циклов с момента выполнения расписания
        /// </summary>
        public ushort CntFromSched { get; set; }

        /// <summary>
        /// Счётчик значений, выполненных по расписанию
        /// </summary>
        public ushort CurrSchedCnt { get; set; }
        
        /// <summary>
        /// Возвращает ID
        /// </summary>
        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }
        
        /// <summary>
        /// The 10-bit wire field holds 0..1023.
        /// </summary>
        private static bool SmpmValidateShedCnt(ushort cntFromSched)
        {
            return cntFromSched >= 0 && cntFromSched <= 1023;
        }

        /// <summary>
        /// The 24-bit wire field holds 0..16777215. Both RX and TX counters share this limit.
        /// </summary>
        private static bool SmpmValidateRxTxCnt(uint rxCnt)
        {
            return rxCnt >= 0 && rxCnt <= 16777215;
        }

        /// <summary>
        /// Сериализация данных
        /// </summary>
        /// <param name="buf">Результирующий буфер</param>
        public bool Serialise(ref byte[] buf)
        {
            var isSerialized = false;
            uint offsetBits = 0u;

            // Range checks run before anything is written, so an out-of-range counter leaves the
            // buffer untouched.
            if (!SmpmValidateRxTxCnt(RxCnt) || !SmpmValidateRxTxCnt(TxCnt) ||
                !SmpmValidateShedCnt(CntFromSched) ||
                !SmpmValidateShedCnt(CurrSchedCnt))
            {
                return isSerialized;
            }
            
            offsetBits += CommonSerialize(ref buf, CmdNum, ParamNum);
            if (offsetBits == 0u)
                return isSerialized;

            // RSSI is signed. Only its low 8 bits matter on the wire, and Deserialise recovers the
            // sign by casting back to sbyte.
            offsetBits += SmpmCommonBase.SmpmPackField((ulong)RssiLast, 8, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField((ulong)RssiMiddle, 8, ref buf, offsetBits);
            // Two reserved zero bytes sit between the RSSI values and the counters. Deserialise
            // skips them, so rxCnt starts at bit 52.
            offsetBits += SmpmCommonBase.SmpmPackField(0, 8, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(0, 8, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(RxCnt, 24, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(TxCnt, 24, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(CntFromSched, 10, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(CurrSchedCnt, 10, ref buf, offsetBits);

            // Header 20 + 8+8+8+8 + 24+24 + 10+10 = 120 bits expected.
            isSerialized = offsetBits == 120u;

            return isSerialized;
        }

        /// <summary>
        /// Команда с которой инициализируется канал связи
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;

        /// <summary>
        /// Номер настроечного параметра
        /// </summary>
        public static SettingNumbers ParamNum { get; } = SettingNumbers.RfStat;
        
        /// <summary>
        /// Десериализация данных
        /// </summary>
        /// <param name="buf">буфер пакета</param>
        /// <param name="size">размер пакета</param>
        /// <returns>сериализованный пакет</returns>
        public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, uint size)
        {
            var isDeserialized = CommonDeserialise(buf, size, CmdNum, ParamNum);

            if (!isDeserialized)
                return null;
            
            // The sbyte cast restores a negative level. For example, a raw byte of 0xB0 gives -80.
            var rssiLast = (sbyte)(((buf[3] & 15) << 4) | ((buf[2] & 240) >> 4));
            var rssiMiddle = (sbyte)(((buf[4] & 15) << 4) | ((buf[3] & 240) >> 4));
            var rxCnt = (uint)(((buf[9] & 15) << 20) | (buf[8] << 12) | (buf[7] << 4) |
                               ((buf[6] & 240) >> 4));
            var txCnt = (uint)(((buf[12] & 15) << 20) | (buf[11] << 12)| (buf[10] << 4) |
                               ((buf[9] & 240) >> 4));
            // Bits 100..109 are the 6 low bits of buf[13] above the high nibble of buf[12].
            // currSchedCnt then takes the 2 top bits of buf[13] and all of buf[14].
            var cntFromSched = (ushort)(((buf[13] & 63) << 4) | ((buf[12] & 240) >> 4));
            var currSchedCnt = (ushort)((buf[14] << 2) | ((buf[13] & 192) >> 6));
            
            // Decoded counters are checked again, so a packet with out-of-range values yields
            // null, not an object.
            if (!SmpmValidateRxTxCnt(rxCnt) || !SmpmValidateRxTxCnt(txCnt) ||
                !SmpmValidateShedCnt(cntFromSched) ||
                !SmpmValidateShedCnt(currSchedCnt))
            {
                return null;
            }
            
            return new SmpmUl16bRfStat(
                rssiLast,
                rssiMiddle,
                rxCnt,
                txCnt,
                cntFromSched,
                currSchedCnt
            );
        }

        static ISmpmPacket<SmpmPacketsUlId> ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, uint size) => Deserialise(in buf, size);
    }
}
