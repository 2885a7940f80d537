namespace Oblatia.AdminTools.Libs.CEDevice;

/// <summary>
/// Контекст загрузки UI-библиотеки устройства.
/// Содержит информацию о версии устройства,
/// для которой создаётся загрузчик ресурсов (параметры, дерево и прочее).
/// </summary>
public class UILibraryLoadContext
{
    /// <summary>
    /// Версия устройства, для которой требуется загрузка UI-библиотеки.
    /// Используется для фильтрации доступных параметров, элементов дерева.
    /// </summary>
    public required Oblatia.AdminTools.DataModel.DeviceVersion Version { get; set; }
}
