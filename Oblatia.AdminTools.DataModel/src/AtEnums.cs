namespace Oblatia.AdminTools.DataModel
{
    /// <summary>
    /// Тип команды (для каждого компонента приложения будет своя расшифровка)
    /// </summary>
    public enum AtCommandType
    {
        /// <summary> Значение по умолчанию, обычный рабочий тип </summary>
        Default,
        /// <summary> Для корректировки времен</summary>
        DateTimeCorrection,
        /// <summary> Запись времени</summary>
        DateTimeWrite,
        /// <summary> Только для активации команды</summary>
        Activate,
        // Names callers use for the members above.
        Button = Activate, ButtonClick = Activate, Push = Activate, Applied = Activate,
        DateTimeInput = DateTimeWrite
    }

    /// <summary>
    /// Типы вершин дерева параметров устройства
    /// </summary>
    public enum NodesTypes
    {
        /// <summary>
        /// Nodes are grouped by this value; the order of members sets their numeric values, so new
        /// members go at the end before N.
        /// </summary>
        DateTime,
        /// <summary> Вершина дерева с параметрами только для отображения </summary>
        Information,
        /// <summary> Вершина дерева с параметрами для команд записи</summary>
        Commands,
        /// <summary> Вершина дерева с параметрами конфигурирования устройства </summary>
        Configuration,
        /// <summary> Вершина дерева с параметрами состояний</summary>
        States,
        /// <summary> Вершина дерева с параметрами измерений</summary>
        MeasData,
        /// <summary> Вершина дерева спецификации журналов событий </summary>
        EventLogs,
        /// <summary> Пользовательский код с помощью которого, содржит команды и обработку параметров пользовательской (кастомной) реализации протокола </summary>
        Custom,
        TariffScheduler,
        SpecialDays,
        Plugin,
        CommunicationModule,
        /// <summary>
        /// N marks the root and also equals the count of real groups, so it must stay last.
        /// </summary>
        N // корневой элемент не относится ни к какой группе
    }

    /// <summary>
    /// Тип поддерживаемого устройства
    /// </summary>
    public enum DeviceTypes
    {
        Meter,
        Concentrator,
        Other
    }

    /// <summary>
    /// Типы значений параметров устройств
    /// </summary>
    public enum ParStates
    {
        Unchecked,
        Checked,
        Executed
    };

    /// <summary>
    /// Коды результата выполнения команды
    /// </summary>
    public enum ParExecStates
    {
        Empty,
        Success,
        Error,
        Changed,
        /// <summary>
        /// N is a sentinel after the real codes and must stay last.
        /// </summary>
        N
    }

    /// <summary>
    /// Типы параметров
    /// </summary>
    public enum ParTypes
    {
        Show,
        Read,
        Write,
        ReadWrite,
        Execute
    };

    /// <summary>
    /// Тип значения параметра
    /// </summary>
    public enum ValueTypes
    {
        String,
        Int64,
        Double,
        DateTime,
        Image,
        TimeSpan,
        Boolean,
        Object
    };

    /// <summary>
    /// Секции раскрывающихся панелей
    /// </summary>
    public enum AtTabKind
    {
        /// <summary>
        /// Values are implicit starting at 0, so reordering changes stored or bound numbers.
        /// </summary>
        Default
        , Device
        , Net
    };

    public enum ChartType
    {
        None
        , Line
        , Bar
        , VectorDiagram
    };

    /// <summary>
    /// что делает библиотека/вершина
    /// </summary>
    public enum Actions
    {
        Read,
        Write,
        Execute,
        Cancel
    };

    /// <summary>
    /// Вид периода времени
    /// </summary>
    public enum DateTimePeriodKind
    {
        Default,
        Current,
        Seconds,
        Minutes,
        Hours,
        Days,
        Weeks,
        Months,
        Years,
        Decades
    };

    /// <summary>
    /// Коды ошибок библиотек
    /// </summary>
    public enum LibErrCodes
    {
        Ok,
        SessionClosed,
        OperationCancelled,
        Other
    };

    /// <summary>
    /// Типы библиотек
    /// </summary>
    public enum LibTypes
    {
        Device,
        CommChannel,
        Protocol,
        /// <summary>
        /// N stays last as a sentinel and equals the number of real library types.
        /// </summary>
        N
    };

    /// <summary>
    /// Ориентация панели
    /// </summary>
    public enum PanelOrientation
    {
        Horizontal = 0,
        Vertical = 1,
        /// <summary>
        /// Default is an alias, so it compares equal to Vertical and ToString may return either
        /// name.
        /// </summary>
        Default = Vertical,
        // Names callers use for the members above.
        Left = Horizontal, Row = Horizontal,
        Down = Vertical
    };
}
