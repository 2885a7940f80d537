using System;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Мета информация о возможности запуска приложения
/// (две и более копий запущенного приложения одновременно будет
/// приводить к конфликту при сохранении состояния приложения)
/// </summary>
public class AppMeta
{
    /// <summary>
    /// Id записи о запущенном приложении
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Имя станции запуска
    /// </summary>
    public string MachineName { get; set; } = string.Empty;

    /// <summary>
    /// Версия приложения
    /// </summary>
    public string Version { get; set; } = string.Empty;

    /// <summary>
    /// Первый запуск.
    /// </summary>
    public bool FirstStartDone { get; set; }
}
