using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Избранный элемент устройства
/// </summary>
public class FavoriteItem
{
    /// <summary>
    /// Id записи
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Id библиотеки, к которой привязан элемент
    /// </summary>
    public virtual Guid LibraryId { get; set; }

    /// <summary>
    /// Библиотека, к которой привязан элемент
    /// </summary>
    public virtual required RefLibrary Library { get; set; }

    /// <summary>
    /// Id узла, на котором находится элемент
    /// </summary>
    public required string NodeSymbol { get; set; }

    /// <summary>
    /// Id группы, в которой находится элемент
    /// </summary>
    public required string GroupSymbol { get; set; }
}
