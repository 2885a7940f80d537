using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.Energy.Common;

// ReSharper disable once CheckNamespace
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.Energy
{
    /// <summary>
    /// Пакет, содержащий показания электрической энергии на начало суток
    /// Может быть как запросом показаний за сутки, так и ответом
    /// Содержит показания энергии - Активная «+», Активная «-», Реактивная «+», Реактивная «-»
    /// </summary>
    public class SmpmUl16bDailyEnergy: SmpmUl16bEnergyBase, ISmpmPacket<SmpmPacketsUlId>
    {
        /// <summary>
        /// Задать значения полей
        /// </summary>
        /// <param name="idx">Индекс запрашиваемых показаний</param>
        /// <param name="tarNum">Номер тарифа для отображения показаний</param>
        /// <param name="eneType">Тип энергии</param>
        /// <param name="valid0">Достоверность тарифа 0</param>
        /// <param name="energy0">Энергия тарифа 0</param>
        /// <param name="valid1">Достоверность тарифа 1</param>
        /// <param name="energy1">Энергия тарифа 1</param>
        /// <param name="valid2">Достоверность тарифа 2</param>
        /// <param name="energy2">Энергия тарифа 2</param>
        /// <param name="valid3">Достоверность тарифа 3</param>
        /// <param name="energy3">Энергия тарифа 3</param>
        public SmpmUl16bDailyEnergy(
            ushort idx, byte tarNum, SmpmEneType eneType, bool valid0, double energy0, 
            bool valid1, double energy1,  
            bool valid2, double energy2,
            bool valid3, double energy3)
        {
            // The constructor does not check ranges. Idx is checked in Serialise and Deserialise,
            // and the other fields in the base class.
            Idx = idx;
            TarNum = tarNum;
            EneType = eneType;
            Valid0 = valid0;
            Energy0 = energy0;
            Valid1 = valid1;
            Energy1 = energy1;
            Valid2 = valid2;
            Energy2 = energy2;
            Valid3 = valid3;
            Energy3 = energy3;
        }
        /// <summary>
        /// Десериализация данных
        /// </summary>
        /// <param name="buf">буфер пакета</param>
        /// <param name="size">размер пакета</param>
        /// <returns>сериализованный пакет</returns>
        public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, uint size)
        {
            // These locals are placeholders that CommonDeserialise overwrites through ref. They
            // only matter if it fails, and then null is returned.
            ushort idx = 0;
            byte tarNum = 0;
            var eneType = SmpmEneType.APlus;

            var valid0 = false;
            var valid1 = false;
            var valid2 = false;
            var valid3 = false;
            
            double energy0 = 0;
            double energy1 = 0;
            double energy2 = 0;
            double energy3 = 0;

            var isDeserialized = false;
            
            isDeserialized = CommonDeserialise(buf, size, CmdNum,
                ref idx, ref tarNum, ref eneType,
                ref valid0, ref energy0,
                ref valid1, ref energy1,
                ref valid2, ref energy2,
                ref valid3, ref energy3);
            if (!isDeserialized)
            {
                return null;
            }
            
            // The shared decoder does not know which period type it has. The daily range 0..366 is
            // enforced here.
            if (!SmpmValidateDailyIdx(idx))
            {
                return null;
            }
            
            return new SmpmUl16bDailyEnergy(idx, tarNum, eneType,
                valid0, energy0,
                valid1, energy1,
                valid2, energy2,
                valid3, energy3);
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
            var isSerialized = false;

            // An out-of-range index is rejected before any byte of the buffer is written.
            if (!SmpmValidateDailyIdx(Idx))
            {
                return isSerialized;
            }

            isSerialized = CommonSerialise(ref buf, CmdNum);
            return isSerialized;
        }
        
        private static bool SmpmValidateDailyIdx(ushort idx)
        {
            // The 9-bit Idx field could hold up to 511, but a daily index is limited to 0..366.
            return idx >= 0 && idx <= 366;
        }
        
        /// <summary>
        ///  Команда, которая предназначена для передачи архивных показаний - на начало суток
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bDailyEnergyId;
        
        static ISmpmPacket<SmpmPacketsUlId> ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, uint size) => Deserialise(in buf, size);
    }
}
