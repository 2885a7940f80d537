namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Устройство сети, как оно хранится в БД
/// </summary>
public class AdminToolsDevice
{
    /// <summary>
    /// Уникальный номер
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Дата создания
    /// </summary>
    public DateTime Created { get; set; }

    /// <summary>
    /// Порядковый индекс устройства в узле
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// Имя устройства
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Заводской номер
    /// </summary>
    public string? SerialNumber { get; set; }

    /// <summary>
    /// Символ версии устройства в его UI-библиотеке
    /// </summary>
    public string DeviceVersion { get; set; } = string.Empty;

    /// <summary>
    /// Узел сети, к которому относится устройство
    /// </summary>
    public Guid? NetNodeId { get; set; }
    public virtual NetNode? NetNode { get; set; }

    /// <summary>
    /// UI-библиотека устройства
    /// </summary>
    public Guid? UILibraryId { get; set; }
    public virtual RefLibrary? UILibrary { get; set; }

    /// <summary>
    /// Профиль настроек библиотеки устройства
    /// </summary>
    public Guid? DeviceLibrarySettingsId { get; set; }
    public virtual LibrarySettings? DeviceLibrarySettings { get; set; }

    /// <summary>
    /// Профиль настроек канала
    /// </summary>
    public Guid? ChannelLibrarySettingsId { get; set; }
    public virtual LibrarySettings? ChannelLibrarySettings { get; set; }

    /// <summary>
    /// Профиль настроек протокола
    /// </summary>
    public Guid? ProtocolLibrarySettingsId { get; set; }
    public virtual LibrarySettings? ProtocolLibrarySettings { get; set; }
}
