using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Профиль настроек устройства
/// </summary>
public class LibrarySettings
{
    /// <summary>
    /// Уникальный номер профиля
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Id библиотеки, к которой привязан профиль настроек устройства
    /// </summary>
    public Guid? RefLibraryId { get; set; }

    /// <summary>
    /// Библиотека, к которой привязан профиль настроек устройства
    /// </summary>
    public virtual RefLibrary? RefLibrary { get; set; }

    /// <summary>
    /// Профиль настроек устройства, их имя
    /// </summary>
    public required string Name { get; set; }

    /// <summary>
    /// Дата создания профиля
    /// </summary>
    public required DateTime Created { get; set; }

    /// <summary>
    /// Строка profile.json с настройками профиля.
    /// </summary>
    public string Settings { get; set; } = string.Empty;

    /// <summary>
    /// Список привязанных к профилю каналов.
    /// </summary>
    public virtual ICollection<AdminToolsDevice> LinkSettingsChannels { get; set; } = [];

    /// <summary>
    /// Список привязанных к профилю протоколов.
    /// </summary>
    public virtual ICollection<AdminToolsDevice> LinkSettingsProtocols { get; set; } = [];

    /// <summary>
    /// Список привязанных к профилю УСПД.
    /// </summary>
    public virtual ICollection<AdminToolsDevice> LinkSettingsDevices { get; set; } = [];

    /// <summary>
    /// Список привязанных к профилю устройств.
    /// </summary>
    public virtual ICollection<AdminToolsDevice> LinkSettingsDevicesUI { get; set; } = [];
}
