/*
 * Shared header handling and dispatch for 16-byte uplink replies to parameter-read requests.
 * CommonSerialize writes the 20-bit header that subclasses follow with their own fields.
 * CommonDeserialise checks the size and packet ID and returns 20 so a subclass knows where its
 * fields begin, or 0 on failure. GetReadingParametersByParamNum picks the reply type from the
 * 9-bit parameter code in bits 11 to 19 and hands the whole buffer to that type's Deserialise.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common
{
    /// <summary>
    /// <para>
    /// Базовый класс для ответов на запросы чтения параметров.
    /// </para>
    /// </summary>
    public abstract class SmpmUl16bReadingParametersBase
    {
        /// <summary>
        /// <para>
        /// Общее чтение атрибутов параметра из буфера.
        /// </para>
        /// </summary>
        /// <param name="buf">Буфер для чтения.</param>
        /// <param name="size">Размер буфера для чтения.</param>
        /// <param name="cmdNum">ID пакета.</param>
        /// <param name="paramNum">Код читаемого параметра.</param>
        protected static int CommonDeserialise(
            in byte[] buf,
            int size,
            SmpmPacketsUlId cmdNum,
            ReadSettingNumbers paramNum)
        {
            // Zero doubles as the failure result; the success path always returns 11 + 9 = 20.
            int bitNumber = 0;

            // Every reply here is 16 bytes, so shorter input fails before any byte is read.
            if (size < 16)
            {
                return bitNumber;
            }

            // SmpmCheckId checks the expected ID together with the SmpmDff83 format tag; a
            // mismatch returns 0.
            bool checkIdSuccess = SmpmCommonBase.SmpmCheckId(in buf, size, cmdNum, SmpmDffType.SmpmDff83);
            if (!checkIdSuccess)
            {
                return bitNumber;
            }

            // The 9-bit packet ID is split in two: its low 7 bits are bits 0 to 6 of byte 0 and
            // its high 2 bits are bits 0 to 1 of byte 1. Bit 7 of byte 0 and bit 2 of byte 1 are
            // skipped; they line up with the 1 and 0 that CommonSerialize writes. With those two
            // bits the ID part spans 11 bits.
            cmdNum = (SmpmPacketsUlId)(((buf[1] & 0b11) << 7) | (buf[0] & 0b1111111));
            bitNumber += 11;

            // The parameter code's low five bits are bits 3 to 7 of byte 1 and its high four bits
            // are bits 0 to 3 of byte 2. Example: byte 1 = 0xF8 and byte 2 = 0x01 give (1 << 5) |
            // 31 = 63.
            paramNum = (ReadSettingNumbers)(((buf[2] & 0b1111) << 5) | ((buf[1] & 0b11111000) >> 3));
            bitNumber += 9;

            return bitNumber;
        }

        /// <summary>
        /// <para>
        /// Общая загрузка атрибутов пакета с ответами
        /// </para>
        /// </summary>
        /// <param name="buf">Буфер для записи.</param>
        /// <param name="cmdNum">ID пакета.</param>
        /// <param name="paramNum">Код запроса.</param>
        protected static uint CommonSerialize(
            ref byte[] buf,
            in SmpmPacketsUlId cmdNum,
            in ReadSettingNumbers paramNum)
        {
            uint bitNumber = 0;

            // Field order is 7 low ID bits, a 1 bit, 2 high ID bits, a 0 bit, then the 9-bit
            // parameter code, 20 bits in all. This is the layout CommonDeserialise reads back.
            bitNumber += SmpmCommonBase.SmpmPackField((ulong)cmdNum & 0b1111111, 7, ref buf, bitNumber);
            bitNumber += SmpmCommonBase.SmpmPackField(0b1, 1, ref buf, bitNumber);
            // The shift drops the seven bits already written, leaving the ID's upper part for the
            // 2-bit field.
            bitNumber += SmpmCommonBase.SmpmPackField((ulong)cmdNum >> 7, 2, ref buf, bitNumber);
            bitNumber += SmpmCommonBase.SmpmPackField(0b0, 1, ref buf, bitNumber);
            bitNumber += SmpmCommonBase.SmpmPackField((ulong)paramNum, 9, ref buf, bitNumber);

            return bitNumber;
        }

        /// <summary>
        /// Получение пакета ответа на запрос чтения параметра по коду.
        /// </summary>
        /// <param name="buf">Буфер для формирования пакета.</param>
        /// <param name="length">Размер буфера.</param>
        public static ISmpmPacket<SmpmPacketsUlId> GetReadingParametersByParamNum(byte[] buf, int length)
        {
            // The code comes from the same bits CommonDeserialise reads. Bytes 1 and 2 are indexed
            // before any length is consulted, so the buffer must hold at least three bytes. The
            // length is then passed on unchanged to the chosen Deserialise.
            ReadSettingNumbers numParam = (ReadSettingNumbers)(((buf[2] & 0b1111) << 5) | ((buf[1] & 0b11111000) >> 3));

            // Unknown codes yield null.
            return numParam switch
            {
                ReadSettingNumbers.Rf1 => SmpmUl16bRf1R.Deserialise(in buf, length),
                ReadSettingNumbers.Rf2 => SmpmUl16bRf2R.Deserialise(in buf, length),
                ReadSettingNumbers.Rf3 => SmpmUl16bRf3R.Deserialise(in buf, length),
                ReadSettingNumbers.RfStat => SmpmUl16bRfStatR.Deserialise(in buf, length),
                ReadSettingNumbers.ProfileIntervalTime => SmpmUl16bProfileIntervalTimeR.Deserialise(in buf, length),
                ReadSettingNumbers.NetTopology => SmpmUl16bNetTopologyR.Deserialise(in buf, length),
                ReadSettingNumbers.MeshChnlNum => SmpmUl16bMeshChnlNumR.Deserialise(in buf, length),
                ReadSettingNumbers.TcxoCalibVal => SmpmUl16bTcxoCalibValR.Deserialise(in buf, length),
                ReadSettingNumbers.LimPVal => SmpmUl16bLimPValR.Deserialise(in buf, length),
                ReadSettingNumbers.LimPTime => SmpmUl16bLimPTimeR.Deserialise(in buf, length),
                ReadSettingNumbers.LimIVal => SmpmUl16bLimIValR.Deserialise(in buf, length),
                ReadSettingNumbers.LimITime => SmpmUl16bLimITimeR.Deserialise(in buf, length),
                ReadSettingNumbers.LimUVal => SmpmUl16bLimUValR.Deserialise(in buf, length),
                ReadSettingNumbers.LimUTime => SmpmUl16bLimUTimeR.Deserialise(in buf, length),
                ReadSettingNumbers.LimMagTime => SmpmUl16bLimMagTimeR.Deserialise(in buf, length),
                ReadSettingNumbers.LimDiffVal => SmpmUl16bLimDiffValR.Deserialise(in buf, length),
                ReadSettingNumbers.LimDiffTime => SmpmUl16bLimDiffTimeR.Deserialise(in buf, length),
                ReadSettingNumbers.LimTemVal => SmpmUl16bLimTemValR.Deserialise(in buf, length),
                ReadSettingNumbers.LimTemTime => SmpmUl16bLimTemTimeR.Deserialise(in buf, length),
                ReadSettingNumbers.TransKI => SmpmUl16bTransKIR.Deserialise(in buf, length),
                ReadSettingNumbers.RelayLoadState => SmpmUl16bRelayLoadStateR.Deserialise(in buf, length),
                ReadSettingNumbers.RelayLoadStatus => SmpmUl16bRelayLoadStatusR.Deserialise(in buf, length),
                ReadSettingNumbers.RelayLoadMode => SmpmUl16bRelayLoadModeR.Deserialise(in buf, length),
                ReadSettingNumbers.PayDay => SmpmUl16bPayDayR.Deserialise(in buf, length),
                ReadSettingNumbers.DayProfPassiv => SmpmUl16bDayProfPassivR.Deserialise(in buf, length),
                ReadSettingNumbers.DayProfActive => SmpmUl16bDayProfActiveR.Deserialise(in buf, length),
                ReadSettingNumbers.WeekProfPassiv => SmpmUl16bWeekProfPassivR.Deserialise(in buf, length),
                ReadSettingNumbers.WeekProfActive => SmpmUl16bWeekProfActiveR.Deserialise(in buf, length),
                ReadSettingNumbers.WeekSeasPassiv => SmpmUl16bWeekSeasPassivR.Deserialise(in buf, length),
                ReadSettingNumbers.WeekSeasActive => SmpmUl16bWeekSeasActiveR.Deserialise(in buf, length),
                ReadSettingNumbers.NameProfPassiv => SmpmUl16bNameProfPassivR.Deserialise(in buf, length),
                ReadSettingNumbers.NameProfActive => SmpmUl16bNameProfActiveR.Deserialise(in buf, length),
                ReadSettingNumbers.DataPassivActivation => SmpmUl16bDataPassivActivationR.Deserialise(in buf, length),
                ReadSettingNumbers.EneZeroingCnt => SmpmUl16bEneZeroingCntR.Deserialise(in buf, length),
                ReadSettingNumbers.EneZeroingDate => SmpmUl16bEneZeroingDateR.Deserialise(in buf, length),
                ReadSettingNumbers.AgreeVoltage => SmpmUl16bAgreedVoltageR.Deserialise(in buf, length),
                ReadSettingNumbers.ProfileParams => SmpmUl16bProfileParamsR.Deserialise(in buf, length),
                ReadSettingNumbers.EneDirCnt => SmpmUl16bEneDirCntR.Deserialise(in buf, length),
                ReadSettingNumbers.HdlcAddrOpto => SmpmUl16bHdlcAddrOptoR.Deserialise(in buf, length),
                ReadSettingNumbers.HdlcAddrRs485 => SmpmUl16bHdlcAddrRs485R.Deserialise(in buf, length),
                ReadSettingNumbers.MeterPointId => SmpmUl16bMeterPointIdR.Deserialise(in buf, length),
                ReadSettingNumbers.RelayMonitorFilter => SmpmUl16bRelayMonitorFilterR.Deserialise(in buf, length),
                ReadSettingNumbers.SpecialDaysTable => SmpmUl16bSpecialDaysTableR.Deserialise(in buf, length),
                _ => null,
            };
        }
    }
}
