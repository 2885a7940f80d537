using System;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO;

/// <summary>
/// Инициативные сообщения о событиях для ПУ со старыми версиями ПО
/// </summary>
[Flags]
public enum InitiativeOutputMessagesSto : uint
{
    /// <summary>
    /// Запись события «Срабатывание самодиагностики» в журнал событий о появлении/исчезновении события
    /// </summary>
    SELF_DIAGNOSTIC_LOG_EVENT = 0x00000001,
    /// <summary>
    /// Провал, выброс напряжения
    /// </summary>
    VOLTAGE_INTERRUPTION = 0x00000002,
    /// <summary>
    /// Запись события «Параметры сети нормализовались» или «отклонения параметров сети от нормированных» в журнал событий качества
    /// </summary>
    NETWORK_QUALITY_PARAMETERS_LOG_EVENT = 0x00000004,
    /// <summary>
    /// Воздействие магнитного поля
    /// </summary>
    MAGNETIC_FIELD_EFFECT = 0x00000008,
    /// <summary>
    /// Открытие крышки клеммника
    /// </summary>
    TERMINAL_COVER_OPEN = 0x00000010,
    /// <summary>
    /// Открытие корпуса прибора
    /// </summary>
    CASE_OPEN = 0x00000020,
    /// <summary>
    /// Превышение лимита активной мощности
    /// </summary>
    ACTIVE_POWER_LIMIT_EXCEED = 0x00000040,
    /// <summary>
    /// Срабатывание реле по максимальному току
    /// </summary>
    RELAY_OPERATION_AT_MAXIMUM_CURRENT = 0x00000080,
    /// <summary>
    /// Срабатывание реле воздействием магнитного поля
    /// </summary>
    RELAY_OPERATION_AT_MAGNETIC_FIELD = 0x00000100,
    /// <summary>
    /// Срабатывание реле по максимальному напряжению
    /// </summary>
    RELAY_OPERATION_AT_MAXIMUM_VOLTAGE = 0x00000200,
    /// <summary>
    /// Срабатывание реле по дисбалансу тока
    /// </summary>
    RELAY_OPERATION_BY_CURRENT_IMBALANCE = 0x00000400,
    /// <summary>
    /// Срабатывание реле по превышению температуры
    /// </summary>
    RELAY_OPERATION_AT_TEMPERATURE_EXCEEDED = 0x00000800,
    /// <summary>
    /// Изменение состояния цифровых входов
    /// </summary>
    CHANGE_STATE_DIGITAL_INPUTS = 0x00001000,
    /// <summary>
    /// Запись события «Программирование» в журнал событий
    /// </summary>
    THE_PROGRAMMING_LOG_EVENT = 0x00002000,
    /// <summary>
    /// Превышение лимита небаланса тока
    /// </summary>
    CURRENT_IMBALANCE_LIMIT_EXCEED = 0x00004000,
    /// <summary>
    /// Срабатывание реле по Матрице Событий
    /// </summary>
    RELAY_OPERATION_BY_EVENT_MATRIX = 0x00008000,
    /// <summary>
    /// Перевод реле в состояние разомкнуто
    /// </summary>
    RELAY_TO_CLOSED_STATE = 0x00010000,
    /// <summary>
    /// Аварийная ситуация «Обрыв, КЗ слоев ВН с землей»
    /// </summary>
    ABNORMAL_SITUATION_BREAKAGE_LOW_VOLTAGE_GROUND = 0x00020000,
    /// <summary>
    /// Аварийная ситуация «Обрыв, КЗ сетевых выводов»
    /// </summary>
    ABNORMAL_SITUATION_BREAKAGE_OR_SC_GROUND = 0x00040000,
    /// <summary>
    /// Аварийная ситуация «Обрыв фазного провода ВН»
    /// </summary>
    ABNORMAL_SITUATION_PHASE_WIRES_MEDIUM_VOLTAGE = 0x00080000,
    /// <summary>
    /// Длительное (более 10 часов) отсутствие напряжения
    /// </summary>
    VOLTAGE_INTERRUPTION_MORE_10_HOURS = 0x00100000,
    /// <summary>
    /// Открытие крышки отсека СОМ
    /// </summary>
    OPENING_CM_COMPARTMENT_COVER = 0x00200000
}
