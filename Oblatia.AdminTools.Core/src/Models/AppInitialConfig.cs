namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Начальная конфигурации приложения.
/// Доступна при его первом запуске.
/// </summary>
public class AppInitialConfig
{
    /// <summary>
    /// Плагины
    /// </summary>
    public string[] Plugins { get; set; } = [];
}
