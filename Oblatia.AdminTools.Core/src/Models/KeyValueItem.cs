namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Элемент хранилища параметров приложения.
/// </summary>
/// <remarks>
/// Предназначен для того чтобы классы приложения и плагинов могли
/// сохранить в эти записи свои данные вместо сохранения на диск в виде файлов.
/// </remarks>
public class KeyValueItem
{
    /// <summary>
    /// Id записи.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Контекст (идентификатор сущности, которая хранит параметры).
    /// </summary>
    public string Context { get; set; } = string.Empty;

    /// <summary>
    /// Ключ записи
    /// </summary>
    public string Key { get; set; } = string.Empty;

    /// <summary>
    /// Значение записи, строковый тип.
    /// </summary>
    public string? Value { get; set; }
}
