using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters.Common;

// ReSharper disable once CheckNamespace
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters
{
    /// <summary>
    /// Канальные и сервисные параметры - настройки радиоинтерфейса
    /// </summary>
    public class SmpmUl16bRf3 : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
    {
        /// <summary>
        /// Новый инстанс
        /// </summary>
        /// <param name="ulChCnt">Номер частотного канала UL прибора</param>
        /// <param name="ulRegu">Регламент радиоинтерфейса UL прибора</param>
        /// <param name="ulFrCode">Кодирование UL кадра</param>
        /// <param name="dlChCnt">Номер частотного канала TL прибора</param>
        /// <param name="dlRegu">Регламент радиоинтерфейса DL прибора</param>
        /// <param name="dlFrCode">Кодирование DL кадра</param>
        /// <param name="crystCal">Коэффициент калибровки DCXO</param>
        public SmpmUl16bRf3(ushort ulChCnt, byte ulRegu, byte ulFrCode, ushort dlChCnt, byte dlRegu, byte dlFrCode, uint crystCal)
        {
            // The constructor stores values without range checks. A value wider than its wire
            // field is only caught or truncated when the packet is serialised.
            UlChCnt = ulChCnt;
            UlRegu = ulRegu;
            UlFrCode = ulFrCode;
            DlChCnt = dlChCnt;
            DlRegu = dlRegu;
            DlFrCode = dlFrCode;
            CrystCal = crystCal;
        }

        /// <summary>
        /// Номер частотного канала UL прибора
        /// </summary>
        public ushort UlChCnt { get; set; }

        /// <summary>
        /// Регламент радиоинтерфейса UL прибора
        /// </summary>
        public byte UlRegu { get; set; }

        /// <summary>
        /// Кодирование UL кадра
        /// </summary>
        public byte UlFrCode { get; set; }

        /// <summary>
        /// Номер частотного канала TL прибора
        /// </summary>
        public ushort DlChCnt { get; set; }

        /// <summary>
        /// Регламент радиоинтерфейса DL прибора
        /// </summary>
        public byte DlRegu { get; set; }

        /// <summary>
        /// Кодирование DL кадра
        /// </summary>
        public byte DlFrCode { get; set; }

        /// <summary>
        /// Коэффициент калибровки DCXO
        /// </summary>
        public uint CrystCal { get; set; }
 
        /// <summary>
        /// Сериализация данных
        /// </summary>
        /// <param name="buf">Результирующий буфер</param>
        public bool Serialise(ref byte[] buf)
        {
            // Layout: a 20-bit common header, then 16+8+8+16+8+8+32 = 96 bits of fields, which
            // gives 116 bits in total.
            var isSerialized = false;
            uint offsetBits = 0u;

            // A zero-length header means the common part failed, so nothing after it is written.
            offsetBits += CommonSerialize(ref buf, CmdNum, ParamNum);
            if (offsetBits == 0u)
                return isSerialized;

            // Field order here must mirror the bit offsets read back in Deserialise. Reordering
            // one side breaks the round trip.
            offsetBits += SmpmCommonBase.SmpmPackField(UlChCnt, 16, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(UlRegu, 8, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(UlFrCode, 8, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(DlChCnt, 16, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(DlRegu, 8, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(DlFrCode, 8, ref buf, offsetBits);
            offsetBits += SmpmCommonBase.SmpmPackField(CrystCal, 32, ref buf, offsetBits);

            // The packet counts as written only if every field advanced the offset to exactly 116
            // bits.
            isSerialized = offsetBits == 116u;

            return isSerialized;
        }

        /// <summary>
        /// Возвращает ID
        /// </summary>
        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        /// <summary>
        /// Команда с которой инициализируется канал связи
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
        
        /// <summary>
        /// Номер настроечного параметра
        /// </summary>
        public static SettingNumbers ParamNum { get; } = SettingNumbers.Rf3;

        /// <summary>
        /// Десериализация данных
        /// </summary>
        /// <param name="buf">буфер пакета</param>
        /// <param name="size">размер пакета</param>
        /// <returns>сериализованный пакет</returns>
        public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, uint size)
        {
            // This checks the minimum 16-byte length and the command id before any byte index
            // below is read.
            var isDeserialized = CommonDeserialise(buf, size, CmdNum, ParamNum);

            if (!isDeserialized)
                return null;
            
            // Fields start at bit 20, right after the header, so each value straddles a nibble
            // boundary. Here bits 20..35 come from the high nibble of buf[2], all of buf[3] and
            // the low nibble of buf[4].
            var ulChCnt = (ushort)(((buf[4] & 0xf) << 12) | (buf[3] << 4) | ((buf[2] & 0xf0) >> 4));
            var ulRegu = (byte)(((buf[5] & 0xf) << 4) | ((buf[4] & 0xf0) >> 4));
            var ulFrCode = (byte)(((buf[6] & 0xf) << 4) | ((buf[5] & 0xf0) >> 4));
            var dlChCnt = (ushort)(((buf[8] & 0xf) << 12) | (buf[7] << 4) | ((buf[6] & 0xf0) >> 4));
            var dlRegu = (byte)(((buf[9] & 0xf) << 4) | ((buf[8] & 0xf0) >> 4));
            var dlFrCode = (byte)(((buf[10] & 0xf) << 4) | ((buf[9] & 0xf0) >> 4));
            // Bits 84..115 are the 32-bit calibration value. The top 4 bits come from the low
            // nibble of buf[14].
            var crystCal = (uint)((buf[14] & 0xf) << 28 | buf[13] << 20 | buf[12] << 12 | buf[11] << 4 | 
                                  (buf[10] & 0xf0) >> 4);

            return new SmpmUl16bRf3(
                ulChCnt,
                ulRegu,
                ulFrCode,
                dlChCnt,
                dlRegu,
                dlFrCode,
                crystCal
            );
        }

        static ISmpmPacket<SmpmPacketsUlId> ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, uint size) => Deserialise(in buf, size);
    }
}
