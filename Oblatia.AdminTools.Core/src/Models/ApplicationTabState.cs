using System;

using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Состояние вкладки приложения на момент закрытия.
/// </summary>
/// <remarks>
/// Класс позволяет сохранить как на диск информацию о 
/// состоянии вкладки приложения на момент его закрытия, так и
/// загрузить эту информацию при старте.
/// </remarks>
public class ApplicationTabState
{
    /// <summary>
    /// Id записи вкладки приложения.
    /// </summary>
    public Guid Id { get; set; }
    
    /// <summary>
    /// Id выбранного экземпляра устройства
    /// </summary>
    public Guid? SelectedDeviceId { get; set; }

    /// <summary>
    /// Экземпляр выбранного устройства.
    /// </summary>
    public virtual AdminToolsDevice? SelectedDevice { get; set; }
}
