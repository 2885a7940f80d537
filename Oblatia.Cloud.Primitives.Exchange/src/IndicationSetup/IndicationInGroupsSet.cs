namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

// Группы параметров исплользуемые в настройках `Что отображать`
public enum IndicationInGroupsSet : byte
{
    # region DataIndex = cx-000

    /// <summary>
    /// Энергия от сброса
    /// </summary>
    Group1 = 0,

    /// <summary>
    /// Энергия последний
    /// </summary>
    Group2 = 1,

    /// <summary>
    /// Мгновенные-1
    /// </summary>
    Group3 = 2,

    /// <summary>
    /// Мгновенные-2
    /// </summary>
    Group4 = 3,

    /// <summary>
    /// Сигнальные реле
    /// </summary>
    Group5 = 4,

    /// <summary>
    /// Состояние модуля связи на COM1/COM2
    /// </summary>
    Group6 = 5,

    #endregion
}
