namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Библиотека устройства
/// </summary>
public class RefLibrary
{
    /// <summary>
    /// Уникальный номер библиотеки
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Необходимо для выбора версии для загрузки из каталога.
    /// Тип библиотеки
    /// </summary>
    public LibraryType Type { get; set; }

    /// <summary>
    /// Дата сборки библиотеки
    /// </summary>
    public DateTime BuildDt { get; set; }
    /// <summary>
    /// Права использования библиотеки.
    /// </summary>
    public string Copyright { get; set; } = string.Empty;

    /// <summary>
    /// Имя библиотеки
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Версия библиотеки
    /// </summary>
    public string Version { get; set; } = string.Empty;

    /// <summary>
    /// Хэш библиотеки (проверка на целостность)
    /// </summary>
    public string Hash { get; set; } = string.Empty;

    /// <summary>
    /// Профили библиотеки.
    /// </summary>
    public virtual ICollection<LibrarySettings> Settings { get; set; } = [];

    /// <summary>
    /// Устройства, связанные с библиотекой.
    /// </summary>
    public virtual ICollection<AdminToolsDevice> Devices { get; set; } = [];

    /// <summary>
    /// Избранные элементы из данной библиотеки
    /// </summary>
    public virtual ICollection<FavoriteItem> FavoriteItems { get; set; } = [];
}
