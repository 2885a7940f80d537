namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils
{
    /// <summary>
    /// Результаты опроса модуля
    /// </summary>
    public enum RESIVE_RESULTS
    {
        /// <summary>
        /// Успешный результат завершения
        /// </summary>
        OK = 0,
        /// <summary>
        /// Проверка CRC не поддтвердилась
        /// </summary>
        NAK = 1,
        /// <summary>
        /// Ожидание откликов прибора
        /// </summary>
        WAITE = 2,
        /// <summary>
        /// Принятая посылка не соответствует контрольне суммме BCC
        /// </summary>
        INVALID_BCC = 3,
        /// <summary>
        /// Таймаут
        /// </summary>
        TIME_OUT = 4,
        /// <summary>
        /// Заершение с ошибкой
        /// </summary>
        ERROR = 5,
        /// <summary>
        /// Омененый
        /// </summary>
        STOP = 6,
        /// <summary>
        /// Счетчик не вернул ответ, указывающий на успешное выполнение
        /// </summary>
        METER_ERROR = 7,
        /// <summary>
        /// Ошибка уровня приема или качества каналаx
        /// </summary>
        ERR_RECOVER = 8,
        /// <summary>
        /// Ошибка введен неверный пароль
        /// </summary>
        INVALID_PASSWORD = 9,
        /// <summary>
        /// Подключённый счетчик не имеет встроенного модуля GSM
        /// </summary>
        METER_WITHOUT_GSM = 10,
        /// <summary>
        /// Подключённый счетчик не поддерживат режим GSM Direct
        /// </summary>
        METER_WITHOUT_DIRECT_MODE = 11
    }
}
