namespace Oblatia.AdminTools.DataModel.Dialogs;

/// <summary>
/// Интерфейс обеспечивает способность библиотеки отображать настройки подтверждения операции
/// </summary>
public interface IDialog
{
    /// <summary>
    /// DialogsRegistry treats Symbol as the unique key for descriptors.
    /// </summary>
    string Symbol { get; }
    bool AskAlways { get; }
    string SettingsTitle { get; }
}
