namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

/// <summary>
/// Формат отображения параметров состояния и режимов работы счетчика в группах.
/// Соответствует CEx000.dispFormat в DLMS-объекте UT IndicationInGroups (class 6012, cx-000).
/// </summary>
public enum IndicationInGroupDisplayFormat : int
{
    /// <summary>
    /// По кнопке - все параметры группы не мигают длительное время.
    /// </summary>
    InButton = 0x0000,

    /// <summary>
    /// На батарее - мигание параметров группы только при работе счетчика от батареи, также по кнопке.
    /// </summary>
    InBattery = 0x0007,

    /// <summary>
    /// Автоматически - мигание параметров группы при работе счетчика от батареи и при исчезновении входных сигналов, также по кнопке.
    /// </summary>
    InAuto = 0x0006,
    // names the driver uses for the same three modes; the value is the mode bit in each group byte
    Button = InButton,
    AnsweringButtonPress = InButton,
    ButtonMode = InButton,
    ReadoutButton = InButton,
    Battery = InBattery,
    Aversive = InBattery,
    InputOutputInBatteryMode = InBattery,
    PreviousButtonNextButton = InBattery,
    AutoScroll = InAuto,
    Auto = InAuto,
    AnsweringButtonPressAversive = InAuto,
    InputOutput = InAuto,
}
