using System.Threading;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// Состояние приложения на момент закрытия.
/// </summary>
/// <remarks>
/// Класс позволяет сохранить как на диск информацию о 
/// состоянии приложения на момент его закрытия, так и
/// загрузить эту информацию при старте.
/// </remarks>
public class ApplicationRootState
{
    /// <summary>
    /// Id записи состояния приложения.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Id активной вкладки.
    /// </summary>
    public Guid? ActiveTabId { get; set; }

    /// <summary>
    /// Экземпляр активной вкладки приложения.
    /// </summary>
    public virtual ApplicationTabState? ActiveTab { get; set; }

    /// <summary>
    /// Культура, выбранная для локализации приложения.
    /// </summary>
    public string Culture { get; set; } = Thread.CurrentThread.CurrentUICulture.Name;
}
