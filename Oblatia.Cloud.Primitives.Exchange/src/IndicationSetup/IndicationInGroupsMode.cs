namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

/// <summary>
/// This enum has no string converter, so unless the serializer options say otherwise it is written
/// to JSON as 0 or 1.
/// </summary>
public enum IndicationInGroupsMode : int
{
    /// <summary>
    /// Автоматический переход счетчика к индикации следующего параметра из отображаемой группы (каждые 10с или каждые 4с при отображении энергии и не нажатых кнопках).
    /// </summary>
    ModeAuto = 0x0000,

    /// <summary>
    /// Переход к следующему параметру отображаемой группы по нажатию кнопки ВВЕРХ/ВНИЗ на счетчике.
    /// </summary>
    ModeButton = 0x0001,
}
