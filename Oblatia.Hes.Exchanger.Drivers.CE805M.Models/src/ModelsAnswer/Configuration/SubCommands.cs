namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Configuration
{
    /// <summary>
    /// Допустимые значения подкоманд команды "Записать конфигурацию счётчиков", присылаемые в ответе УСПД - "Состояние связи со вторичным оборудованием"
    /// </summary>
    public enum SubCommands : byte
    {
        /// <summary>
        /// Применить заводскую конфигурацию
        /// </summary>
        ApplyManufactoryConfiguration,
        /// <summary>
        /// Применить изменения
        /// </summary>
        ApplyChanges,
        /// <summary>
        /// Отменить изменения
        /// </summary>
        CancelChanges,
        /// <summary>
        /// Удалить счётчики
        /// </summary>
        DeleteMeters = 4,
        /// <summary>
        /// Импортировать конфигурацию
        /// </summary>
        ImportConfiguration,
        /// <summary>
        /// Подгрузить заводскую конфигурацию для тестирования
        /// </summary>
        LoadManufactoryConfigurationForTesting
    }
}
