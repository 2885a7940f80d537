/*
 * Kinds of device tree nodes: twelve real kinds from DateTime (0) to Favorite (11), then N, then
 * aliases. An alias compares equal to its real kind, so Journal == EventLogs is true.
 * Enum.ToString on an alias may print any name that shares its value. A switch can hold only one
 * case label per value.
 */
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
    /// N is 12, the count of kinds above it. The aliases below take explicit values, so they never
    /// change it.
    /// </summary>
    N,
    // Names callers use for the members above.
    TimePage = DateTime, bTiming = DateTime,
    /// <summary>
    /// Aliases of Information (1). Block and Show cannot be separate cases in a switch.
    /// </summary>
    INFORMATION = Information, Block = Information, Show = Information, bCard = Information,
    Model = Information, Section = Information,
    /// <summary>
    /// Aliases of Commands (2), continued on the next line.
    /// </summary>
    Command = Commands, Method = Commands, ButtonPage = Commands, ActionsPage = Commands,
    Management = Commands, Process = Commands, Operative = Commands, SpecOper = Commands,
    /// <summary>
    /// Configuration (3) has many aliases, continued down to Specialized. All of them equal 3.
    /// </summary>
    InstConfigurationNode = Configuration, DeviceConfiguration = Configuration,
    ConfigurationInterfaceNode = Configuration, Parameters = Configuration,
    ParameterPageNode = Configuration, ParameterGroup = Configuration, PageParameter = Configuration,
    ValuesPage = Configuration, SetupConfigVc = Configuration, bSetting = Configuration,
    LocalSettings = Configuration, Tech = Configuration, ServicePage = Configuration,
    bSecurity = Configuration, bFirmware = Configuration, Dlms = Configuration, Restrictions = Configuration,
    Specialized = Configuration,
    /// <summary>
    /// Aliases of States (4). bAlarm has no value of its own.
    /// </summary>
    State = States, DeviceState = States, bAlarm = States,
    /// <summary>
    /// Aliases of MeasData (5), continued down to Letograf.
    /// </summary>
    Data = MeasData, DataPage = MeasData, DataMacDataGroup = MeasData, Measurements = MeasData,
    MeasurementNode = MeasData, Registers = MeasData, Readouts = MeasData, Curve = MeasData,
    ScalePage = MeasData, EnergyNode = MeasData, DIN = MeasData, ActDemand = MeasData, React = MeasData,
    Letograf = MeasData,
    /// <summary>
    /// Aliases of EventLogs (6), continued on the next line.
    /// </summary>
    Journals = EventLogs, JournalsNode = EventLogs, JournalPage = EventLogs, Journal = EventLogs,
    EventLogNode = EventLogs, bLog = EventLogs,
    /// <summary>
    /// Aliases of TariffScheduler (8).
    /// </summary>
    TariffSchedulerActive = TariffScheduler, TariffPlan = TariffScheduler, FreebieCustomer = TariffScheduler,
    /// <summary>
    /// Aliases of CommunicationModule (10), continued on the next line. Favorite has no aliases.
    /// </summary>
    ExtensionNode = CommunicationModule, CE841_LIB_NODE_NETWORK = CommunicationModule,
    AT_NET_PAGE = CommunicationModule, Session = CommunicationModule,
    /// <summary>
    /// The only alias of Plugin (9).
    /// </summary>
    DevicesCategory = Plugin,
    /// <summary>
    /// Aliases of Custom (7), continued down to Folder. They all share 7, so Enum.Parse on any of
    /// these names gives Custom.
    /// </summary>
    Page = Custom, PAGE = Custom, PageNode = Custom, Table = Custom, Tables = Custom, TableList = Custom,
    TN_DeviceTableView = Custom, TopologyTablePage = Custom, bTable = Custom, Sub = Custom,
    SubPageNode = Custom, Leaf = Custom, Fixed = Custom, NewPage = Custom, OPTIONAL = Custom, True = Custom,
    Parent = Custom, OTHERS = Custom, Node = Custom, MENUITEM_TABPAGE = Custom, Items = Custom,
    Root = Custom, Folder = Custom
}
