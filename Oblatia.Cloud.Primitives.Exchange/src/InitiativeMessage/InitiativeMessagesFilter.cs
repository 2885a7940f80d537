using System;

namespace Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

/// <summary>
/// Фильтр событий от имени которых вышел ИЗ
/// </summary>
[Flags]
public enum InitiativeMessagesFilter : uint
{
    /// <summary>
    /// зафиксировано событие в журнале системной диагностики
    /// </summary>
    EventInSelfDiagnosticLog = 0x00000001,
    /// <summary>
    /// зафиксировано событие в журнале пропадания/появления напряжения фаз.
    /// </summary>
    VoltageInterruption = 0x00000002,

    /// <summary>
    /// зафиксировано событие в журнале качества электрической энергии
    /// (включая события 3-х фазной мультиметрии в журнале МПР).
    /// </summary>
    EventInNetworkQualityParametersLog = 0x00000004,

    /// <summary>
    /// обнаружено магнитное воздействие
    /// </summary>
    MagneticFieldEffect = 0x00000008,

    /// <summary>
    /// выявлено просаживание напряжения ниже порогового значения (LowVoltageWarning) после крышки клемм
    /// </summary>
    TerminalCoverOpening = 0x00000010,

    /// <summary>
    /// выявлено просаживание напряжения ниже порогового значения (LowVoltageWarning) после крышки СИ
    /// </summary>
    CaseOpening = 0x00000020,

    /// <summary>
    /// выявлено превышение активной мощности выше порогового значения.
    /// Срабатывание данного параметризируется.
    /// </summary>
    ActivePowerLimitExceeded = 0x00000040,

    /// <summary>
    /// ключ сработал по максимальному току
    /// </summary>
    RelayTrippedByMaximumCurrent = 0x00000080,

    /// <summary>
    /// ключ сработал по внешнему магнитному полю.
    /// </summary>
    RelayTrippedByMagneticField = 0x00000100,

    /// <summary>
    /// ключ сработал по максимальному напряжению.
    /// </summary>
    RelayTrippedByMaximumVoltage = 0x00000200,

    /// <summary>
    /// ключ сработал по небалансу тока
    /// </summary>
    RelayTrippedByCurrentImbalance = 0x00000400,

    /// <summary>
    /// ключ сработал по превышению температуры;
    /// </summary>
    RelayTrippedByExcessTemperature = 0x00000800,

    /// <summary>
    /// изменилось состояние одного из каналов дискретных входов.
    /// </summary>
    ChangeInStateOfDiscreteInputs = 0x00001000,

    /// <summary>
    /// зафиксировано событие в журнале программирования.
    /// </summary>
    EventInProgrammingLog = 0x00002000,

    /// <summary>
    /// выявлено превышение дисбаланса тока выше порогового значения.
    /// Срабатывание данного события параметризируется.
    /// </summary>
    CurrentImbalanceLimitExceeded = 0x00004000,

    /// <summary>
    /// ключ сработал по любому событию
    /// </summary>
    RelayTrippedByAnyEvent = 0x00008000,

    /// <summary>
    /// ключ вернулся в "Замкнуто"
    /// </summary>
    RelayReturnedToClosedState = 0x00010000,

    /// <summary>
    /// просадка напряжения более 10 часов
    /// </summary>
    VoltageInterruptionForMoreThan10Hours = 0x00100000,
}
