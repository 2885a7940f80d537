using System;

using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Информация о состоянии и ручных значениях параметров устройства
/// </summary>
public class DeviceParameterInfo
{
    /// <summary>
    /// Состояние экземпляра параметра TParameterState.
    /// </summary>
    public ParameterExecutionState ParameterExecutionState { get; set; }

    /// <summary>
    /// Дата и время последнего выполнения операции.
    /// </summary>
    public DateTime? ParameterExecDateTime { get; set; }

    /// <summary>
    /// Значения параметра, сериализованного в JSON.
    /// </summary>
    public string? Values { get; set; }
}
