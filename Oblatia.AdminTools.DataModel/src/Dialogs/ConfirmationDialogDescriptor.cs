using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.DataModel.Dialogs;

// Описание диалога подтверждения действия над библиотекой
// хранит ключи текстовых строк для локализации
/// <param name="SettingsTitleTextKey">Ключ строки для отображения в настройке</param>
/// <param name="TitleText">Ключ заголовка в окне диалога</param>
/// <param name="BodyTextKey">
/// Ключ главного текста на окошке диалога, например
/// "Вы действительно хотите загрузить прошивку с файла '{0}', 
/// для модели '{1}', с версией аппаратного обеспечения '{2}'?
/// после загрузки устройство перезагружается. Скачать из сервера прошивку?"
/// </param>
/// <param name="AskAlways">
/// Если True - вопрос необходимо задавать всегда
/// Если  False - только при включённой соответсвующей настройке
/// </param>
public record ConfirmationDialogDescriptor(string Symbol, string SettingsTitleTextKey, string TitleText, string BodyTextKey, ICEStringLocalizer TextProvider, bool AskAlways) : IDialog
{
    /// <summary>
    /// Each read looks the key up again, so the text follows the localizer's current state.
    /// </summary>
    public string SettingsTitle
    {
        get
        {
            return TextProvider[SettingsTitleTextKey];
        }
    }
    public string Title
    {
        get
        {
            return TextProvider[TitleText];
        }
    }

    public string Message
    {
        get
        {
            return TextProvider[BodyTextKey];
        }
    }

    /// <summary>
    /// Title and Message are resolved here, so later language changes do not reach the returned
    /// dialog. Level stays MessageType.none, so nothing is logged.
    /// </summary>
    public ConfirmationDialog ToConfirmationDialog()
    {
        var dialog = new ConfirmationDialog()
        { Symbol = Symbol, AskAlways = AskAlways, Title = Title, Message = Message };
        return dialog;
    }
}
