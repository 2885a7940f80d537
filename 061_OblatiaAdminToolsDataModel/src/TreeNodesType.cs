namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// типы узлов дерева
/// </summary>
public enum TreeNodesType
{
    /// <summary>
    /// время
    /// </summary>
    DateTime,
    
    /// <summary>
    /// информация
    /// </summary>
    Information,
    
    /// <summary>
    /// команды
    /// </summary>
    Commands,
    
    /// <summary>
    /// параметризация
    /// </summary>
    Configuration,
    
    /// <summary>
    /// текущие состояния
    /// </summary>
    States,
    
    /// <summary>
    /// измерения
    /// </summary>
    MeasData, 
    
    /// <summary>
    /// журналы событий
    /// </summary>
    EventLogs,
    
    /// <summary>
    /// набор значений - листья таблицы
    /// </summary>
    Custom,


    /// <summary>
    /// Тарифное расписание
    /// </summary>
    TariffScheduler,

    /// <summary>
    /// Плагины
    /// </summary>
    Plugin,

    /// <summary>
    /// Модуль связи
    /// </summary>
    CommunicationModule,

    /// <summary>
    /// Избранное
    /// </summary>
    Favorite,

    /// <summary>
    /// N equals 12, one past Favorite. Members have implicit values, so inserting one renumbers
    /// every later member, including N.
    /// </summary>
    N
}
