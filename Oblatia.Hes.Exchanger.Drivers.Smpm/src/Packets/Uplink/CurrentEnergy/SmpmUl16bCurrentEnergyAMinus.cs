using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.CurrentEnergy.Common;

// ReSharper disable once CheckNamespace
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.CurrentEnergy
{
    /// <summary>
    /// Пакет, содержащий показания электрической энергии  «Активная «-»»
    /// Может быть как запросом параметра, так и ответом
    /// </summary>
    public class SmpmUl16bCurrentEnergyAMinus : SmpmUl16bCurrentEnergyBase, ISmpmPacket<SmpmPacketsUlId>
    {
        /// <summary>
        /// Задать значения полей
        /// </summary>
        /// <param name="errState">Признак состояния П4</param>
        /// <param name="tarField">Поле состояния тарифов</param>
        /// <param name="eneSumm">Активная отданная действующая суммарная энергия</param>
        /// <param name="eneField1">Активная отданная действующая энергия тарифа 1</param>
        /// <param name="eneField2">Активная отданная действующая энергия тарифа 2</param>
        /// <param name="eneField3">Активная отданная действующая энергия тарифа 3</param>
        public SmpmUl16bCurrentEnergyAMinus(bool errState, bool[] tarField, double eneSumm, double eneField1,
                                            double eneField2, double eneField3)
            : base(errState, tarField, eneSumm, eneField1, eneField2, eneField3)
        {
        }

        /// <summary>
        /// Десериализация данных
        /// </summary>
        /// <param name="buf">буфер пакета</param>
        /// <param name="size">размер пакета</param>
        /// <returns>сериализованный пакет</returns>
        public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, uint size)
        {
            // tarField is sized for 8 tariff flags. It is passed as an array, so the base decoder
            // can fill it in place.
            var errState = false;
            var tarField = new bool[8];
            double eneSumm = 0;
            double eneField1 = 0;
            double eneField2 = 0;
            double eneField3 = 0;

            // All layout parsing and range checks happen in the base. This class only supplies its
            // command id.
            var isDeserialized = CommonDeserialise(buf, size, CmdNum,
                ref errState, tarField,
                ref eneSumm, ref eneField1, ref eneField2, ref eneField3);
            
            // Null means a short buffer, a wrong id or out-of-range values. The caller gets no
            // partial object.
            if (!isDeserialized)
                return null;
            
            return new SmpmUl16bCurrentEnergyAMinus(errState, tarField, eneSumm, eneField1, eneField2, eneField3);
        }

        /// <summary>
        /// Возвращает ID
        /// </summary>
        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        /// <summary>
        /// Сериализация данных
        /// </summary>
        /// <param name="buf">Результирующий буфер</param>
        public bool Serialise(ref byte[] buf)
        {
            return CommonSerialise(ref buf, CmdNum);
        }

        /// <summary>
        /// This id both selects this class when decoding and is written into the header when
        /// serialising.
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bCurrentEnergyAMinusId;

        static ISmpmPacket<SmpmPacketsUlId> ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, uint size) => Deserialise(in buf, size);
    }
}
