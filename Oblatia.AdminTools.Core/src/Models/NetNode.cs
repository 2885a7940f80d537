using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Узел сети
/// </summary>
public class NetNode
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
    /// Порядковый индекс узла в проекте
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// Имя узла
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Узел разворачивается в TreeView
    /// </summary>
    public bool Expanded { get; set; } = true;

    /// <summary>
    /// Описание узла
    /// </summary>
    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// Список устройств, относящихся к узлу
    /// </summary>
    public virtual List<AdminToolsDevice> Devices { get; set; } = [];
}
