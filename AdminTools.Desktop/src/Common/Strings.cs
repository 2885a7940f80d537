using System.Globalization;

namespace AdminTools.Common;

/// <summary>
/// Texts of the main window in the languages it offers (English, Russian), chosen by the current UI
/// culture; the window rebuilds its views when the language changes.
/// </summary>
public static class Strings
{
    /// <summary>
    /// An enum value's display name (its Display attribute), else its name.
    /// </summary>
    public static string Display(object? value) =>
        value?.GetType().GetField(value.ToString() ?? "")?.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), false)
            .OfType<System.ComponentModel.DataAnnotations.DisplayAttribute>().FirstOrDefault()?.GetName() ?? value?.ToString() ?? "";

    /// <summary>
    /// Any culture whose language is Russian (ru-RU, ru-UA, ...) gets the Russian text, and every
    /// other culture gets English. The culture is read on every get, so text already placed in a
    /// control keeps the old language until the view is built again.
    /// </summary>
    private static string T(string en, string ru) => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? ru : en;

    /// <summary>
    /// Shown by OtherInstanceIsRunningApp when a second copy starts.
    /// </summary>
    public static string OtherInstanceIsRunning => T("AdminTools is already running. Switch to its window.", "AdminTools уже запущен. Перейдите в его окно.");
    public static string Starting => T("Starting...", "Запуск...");
    /// <summary>
    /// Ends with ": " because the reason is appended straight after it.
    /// </summary>
    public static string StartFailed => T("The program could not start: ", "Программа не смогла запуститься: ");
    public static string LongOperation => T("Operation", "Операция");
    public static string Error => T("Error", "Ошибка");
    public static string Warning => T("Warning", "Предупреждение");
    public static string Information => T("Information", "Информация");
    /// <summary>
    /// Has the same text in both languages, so it does not go through T.
    /// </summary>
    public static string Ok => "OK";
    public static string Cancel => T("Cancel", "Отмена");
    public static string Save => T("Save", "Сохранить");
    public static string Close => T("Close", "Закрыть");

    public static string File => T("File", "Файл");
    public static string Exit => T("Exit", "Выход");
    public static string Database => T("Database", "База данных");
    public static string BackupDatabase => T("Back up database", "Резервная копия базы");
    /// <summary>
    /// The trailing "..." follows the menu convention for an item that asks for more before it
    /// acts.
    /// </summary>
    public static string RestoreDatabase => T("Restore database...", "Восстановить базу...");
    public static string BackupDone => T("Database backed up", "Резервная копия базы создана");
    public static string NoBackups => T("No backups yet", "Резервных копий нет");
    /// <summary>
    /// The restored base is only used after a restart, and the text says so.
    /// </summary>
    public static string RestoreDone => T("Database restored. Restart the program to use it.", "База восстановлена. Перезапустите программу.");
    public static string Language => T("Language", "Язык");
    public static string Plugins => T("Plugins", "Плагины");
    public static string Utilities => T("Utilities", "Утилиты");
    public static string Help => T("Help", "Справка");
    public static string About => T("About", "О программе");

    public static string Net => T("Net", "Сеть");
    public static string AddObject => T("Add object", "Добавить объект");
    public static string AddDevice => T("Add device", "Добавить устройство");
    public static string Edit => T("Edit", "Изменить");
    public static string Delete => T("Delete", "Удалить");
    public static string NewObject => T("New object", "Новый объект");
    public static string NewDevice => T("New device", "Новое устройство");
    public static string Name => T("Name", "Имя");
    public static string SerialNumber => T("Serial number", "Заводской номер");
    public static string DeviceLibrary => T("Device library", "Библиотека устройства");
    public static string DeviceVersion => T("Version", "Версия");
    public static string Channel => T("Channel", "Канал");
    public static string Protocol => T("Protocol", "Протокол");
    public static string Settings => T("Settings", "Настройки");

    public static string Device => T("Device", "Устройство");
    public static string NoDevice => T("Select a device in the net", "Выберите устройство в сети");
    public static string OpenSession => T("Open session", "Открыть сеанс");
    public static string CloseSession => T("Close session", "Закрыть сеанс");
    public static string Read => T("Read", "Чтение");
    public static string Write => T("Write", "Запись");
    public static string Execute => T("Execute", "Выполнить");
    public static string Commands => T("Commands", "Команды");
    public static string SelectAll => T("Select all", "Выбрать всё");

    public static string Jobs => T("Jobs", "Задания");
    public static string Scenarios => T("Scenarios", "Сценарии");
    public static string AddScenario => T("Add scenario", "Добавить сценарий");
    public static string Import => T("Import...", "Импорт...");
    public static string Export => T("Export...", "Экспорт...");
    public static string Run => T("Run", "Запустить");
    public static string Script => T("C# script", "Скрипт C#");
    public static string Result => T("Result", "Результат");
    public static string Notifications => T("Notifications", "Уведомления");
    public static string MarkRead => T("Mark read", "Прочитано");

    public static string Time => T("Time", "Время");
    public static string NoData => T("No data", "Нет данных");
    /// <summary>
    /// "С" and "По" are the short Russian forms for a date range's bounds.
    /// </summary>
    public static string From => T("From", "С");
    public static string To => T("To", "По");
    public static string ReadAll => T("All", "Всё");
    public static string Depth => T("Depth", "Глубина");
    public static string Interval => T("Interval", "Интервал");
    /// <summary>
    /// Each unit has one form only, with no agreement to the number. The Russian words are the
    /// forms that follow numbers such as 5 or 10.
    /// </summary>
    public static string Minutes => T("minutes", "минут");
    public static string Hours => T("hours", "часов");
    public static string Days => T("days", "суток");
    public static string Weeks => T("weeks", "недель");
    public static string Months => T("months", "месяцев");
    public static string Years => T("years", "лет");
    public static string Decades => T("decades", "десятилетий");
    public static string DayProfiles => T("Day profiles", "Суточные профили");
    public static string WeekProfiles => T("Week profiles", "Недельные профили");
    public static string Seasons => T("Seasons", "Сезоны");
    public static string DateStart => T("Start", "Начало");
    public static string CalendarActivation => T("Calendar activation", "Активация календаря");
    public static string Date => T("Date", "Дата");
    /// <summary>
    /// The format hint keeps "Tn" as written in both languages, and only hh:mm becomes чч:мм.
    /// </summary>
    public static string TariffSwitches => T("Switches (hh:mm Tn, ...)", "Переключения (чч:мм Tn, ...)");
    public static string StatusTimeWrong => T("Time is wrong", "Время некорректно");
    public static string StatusDataWrong => T("Data is wrong", "Данные некорректны");
    public static string StatusWaiting => T("Waiting", "Ожидание");
    public static string StatusReadError => T("Read error", "Ошибка чтения");
    public static string FileVersion => T("File version", "Версия файла");
    public static string BuildDate => T("Built", "Сборка");
    public static string Running => T("running", "выполняется");
    public static string Progress => T("Progress", "Ход");
    public static string Status => T("Status", "Состояние");
    public static string RemoveFinished => T("Remove finished", "Убрать завершённые");
    public static string Remove => T("Remove", "Убрать");
    public static string Channels => T("Channels", "Каналы");
    public static string AddChannel => T("Add channel", "Добавить канал");
    /// <summary>
    /// Same words as Close, but kept as a separate key so the channel button can change on its own.
    /// </summary>
    public static string OpenChannel => T("Open", "Открыть");
    public static string CloseChannel => T("Close", "Закрыть");
    public static string Connected => T("connected", "подключен");
    public static string Disconnected => T("disconnected", "отключен");
    public static string Saved => T("saved", "сохранено");
    /// <summary>
    /// Long on purpose: it names both ways to choose devices, one selected device or the devices
    /// checked for the net exchange.
    /// </summary>
    public static string NoDevicesForExchange => T("No device is chosen: select a device or check devices for the net exchange.", "Устройства не выбраны: выберите устройство или отметьте устройства для обмена по сети.");
    public static string Address => T("Device address", "Адрес устройства");
    public static string UserName => T("User", "Пользователь");
    public static string Password => T("Password", "Пароль");
    /// <summary>
    /// The label states that the value is in seconds.
    /// </summary>
    public static string Timeout => T("Session timeout, s", "Таймаут сеанса, с");
}
