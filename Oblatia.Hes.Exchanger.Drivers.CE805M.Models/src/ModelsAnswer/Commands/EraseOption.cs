namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Commands
{
    /// <summary>
    /// Параметр Option
    /// </summary>
    public enum EraseOption : sbyte
    {
        /// <summary>
        /// Удалить данные накоплений на конец месяца за указанную Дату или Период
        /// </summary>
        DeleteTotalsEndMonth = -1,
        /// <summary>
        /// Удалить данные потреблений за месяц за указанную Дату или Период
        /// </summary>
        DeleteConsumptionForMonth = -2,
        /// <summary>
        /// Удалить данные накоплений на конец суток за указанную Дату или Период
        /// </summary>
        DeleteTotalsEndDay = -3,
        /// <summary>
        /// Удалить данные потреблений за сутки за указанную Дату или Период
        /// </summary>
        DeleteConsumptionForDay = -4,
        /// <summary>
        /// Удалить значения накоплений на текущие сутки
        /// </summary>
        DeleteCurrentTotals = -5,
        /// <summary>
        /// Удалить данные коммерческого профиля нагрузки
        /// </summary>
        DeleteCommercialLoadProfile = -6,
        /// <summary>
        /// Удалить данные профилей контролируемых параметров цепей
        /// </summary>
        DeleteCircuitParameters = -7,
        /// <summary>
        /// Удалить данные технического профиля нагрузки
        /// </summary>
        DeleteTechnicalLoadProfile = -8,
        /// <summary>
        /// Обнулить значения глубин максимальных значений мощности на текущие сутки за указанную Дату или Период
        /// </summary>
        DeleteMaximumPower = -9,
        /// <summary>
        /// Удалить данные снимков измерительной информации
        /// </summary>
        DeleteFreezeFrame = -10,



        /// <summary>
        /// Удалить данные
        /// </summary>
        DeleteData = 0,
        /// <summary>
        /// Удалить все профили нагрузки
        /// </summary>
        DeleteAllProfiles = 1,
        /// <summary>
        ///  Удалить собственный журнал прибора
        /// </summary>
        DeleteOwnJournal = 12,
        /// <summary>
        /// Удалить суммарный журнал прибора
        /// </summary>
        DeleteSummaryLogData = 13,
        /// <summary>
        /// Удалить журнал подключения устройства
        /// </summary>
        DeleteJournalConnectDevice = 14,
        /// <summary>
        /// Удалить данные замены прибора
        /// </summary>
        DeleteDataReplaceMeter = 15,
        /// <summary>
        /// Удалить номера созданных маршрутов
        /// </summary>
        DeleteNumbersCreatedRoutes = 16,
        /// <summary>
        /// Удалить все маршруты прибора
        /// </summary>
        DeleteAllRoutesMeter = 17,
        /// <summary>
        /// Удалить журнал событий прибора
        /// </summary>
        DeleteJournalEventMeters = 18,
        /// <summary>
        /// Удаление данных по Plug&Play
        /// </summary>
        DeleteDataPlugPlay = 19
    }
}
