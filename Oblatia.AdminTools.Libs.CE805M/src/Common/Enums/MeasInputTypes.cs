namespace Oblatia.AdminTools.Libs.CE805M.Common.Enums;

/// <summary>
/// Ways of choosing measurements for a request.
/// </summary>
public enum MeasInputTypes
{
    /// <summary>
    /// Считывается все запрограммированные
    /// МДИ (для одного JSON-запроса до 12 мест
    /// расчётного перечня) (Пример:
    /// «147";"057" ;"026"»)
    /// </summary>
    AllConfiguredMdi,

    /// <summary>
    /// (перечисление = первое_место_расчётного_перечня;
    /// номер_последнего_места_расчётного_перечня; ...).
    /// Для одного JSON-запроса до 12 номеров
    /// </summary>
    Enumeration,

    /// <summary>
    /// Values are implicit, so AllConfiguredMdi is 0 and TextInput is 3.
    /// </summary>
    SerialNumber,
    
    TextInput,
}
