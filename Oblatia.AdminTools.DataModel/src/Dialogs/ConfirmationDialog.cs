using Oblatia.AdminTools.SharedResources.Properties;

namespace Oblatia.AdminTools.DataModel.Dialogs;

/// <summary>
/// Класс для описания диалога подтверждения действия (обычные диалоги="да/нет")
/// 
/// Диалог подтверждения это объект добавлиямый в библиотеку, который имеет настройку "запрашивать подтверждение"
/// и запрашивает таковое при вызове, если эта настройка включена
/// </summary>
public class ConfirmationDialog
{
    /// <summary>
    /// Уровень записи в лог.
    /// <see cref="MessageType.none"/> - означает что запись в лог не требуется (по умолчанию)
    /// </summary>
    public MessageType Level { get; set; } = MessageType.none;

    /// <summary>
    /// Required, so every object initializer must set it; ToConfirmationDialog copies it from the
    /// descriptor.
    /// </summary>
    public required string Symbol { get; set; }

    /// <summary>
    /// English fallbacks used when the initializer sets no text; CreateDefault replaces both with
    /// localized resources.
    /// </summary>
    public string Title { get; set; } = "Confirm action";
    public string Message { get; set; } = "Are you sure?";

    /// <summary>
    /// Если True - вопрос необходимо задавать всегда
    /// Если  False - только при включённой соответсвующей настройке
    /// </summary>
    public bool AskAlways { get; set; } = false;

    /// <summary>
    /// Uses localized default texts. AskAlways false means it asks only when the matching setting
    /// is on.
    /// </summary>
    public static ConfirmationDialog CreateDefault(string symbol, MessageType level)
    {
        var result = new ConfirmationDialog()
        {
            Level = level,
            Symbol = symbol,
            Title = Resources.ConfirmDialogDefaultTitle,
            Message = Resources.ConfirmDialogDefaultMessage,
            AskAlways = false
        };
        return result;
    }
}
