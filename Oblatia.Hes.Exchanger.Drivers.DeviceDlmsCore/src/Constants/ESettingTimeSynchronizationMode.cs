namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants
{
    /// <summary>
    /// Режимы синхронизации
    /// </summary>
    public enum ESettingTimeSynchronizationMode : byte
    {
        /// <summary>
        /// Без заморозки
        /// </summary>
        NoFreeze = 0,

        /// <summary>
        /// Заморозка по тарифу для синхронизации по часам
        /// </summary>
        TariffFreeze = 1,

        /// <summary>
        /// Заморозка по признаку установки времени
        /// </summary>
        TimeStampFreeze = 2
    }
}
