using System.Globalization;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE901.Services;

namespace Oblatia.Hes.Exchanger.Drivers.CE901;

/// <summary>
///     Библиотека драйвера МЭК 61107 (по ГОСТ 31364).
/// </summary>
public class IecDeviceLib : IDeviceLibrary, IRuntimeRequiredLibrary
{
    /// <summary>
    ///     Окружение, в котором работает библиотека.
    /// </summary>
    public Runtime? Runtime { get; set; }

    /// <summary>
    ///     Возвращает фабрику создаватели драйверов.
    /// </summary>
    /// <returns>Фабрика создаватель драйверов.</returns>
    public DeviceFactory GetDeviceFactory()
    {
        // Runtime is nullable and set from outside, so it must be assigned before the factory is
        // requested, or each device receives null.
        return new IecDeviceFactory(Runtime);
    }

    /// <summary>
    /// Lookups go through a shared static localizer, so SetCulture changes strings for all devices
    /// in the process.
    /// </summary>
    public string GetString(string key)
    {
        return LocalizationHelper.Get(key);
    }

    public void SetCulture(CultureInfo cultureInfo)
    {
        LocalizationHelper.SetCulture(cultureInfo);
    }


    /// <summary>
    ///     Версия драйвера.
    /// </summary>
    public CeVersion Version => new(1, 0, 0);

    /// <summary>
    ///     Уникальное имя для использования в качестве параметра Param_Equipment_Driver.
    /// </summary>
    public string Symbol { get; } = "DL_CE_901";

    /// <summary>
    ///     Человекочитаемое имя, отображаемое в интерфейсе пользователя.
    /// </summary>
    public string Name => LocalizationHelper.Get("LibName");

    /// <summary>
    ///     Краткое описание библиотеки.
    /// </summary>
    public string Description => LocalizationHelper.Get("LibDescription");

    /// <summary>
    ///     Изображение, отображаемое в интерфейсе пользователя. Максимально допустимый размер — 128x128 пикселей.
    /// </summary>
    public byte[] LibraryIcon => null;

    /// <summary>
    /// This is a short display tag, kept separate from Symbol, which identifies the driver in
    /// configuration.
    /// </summary>
    public string TagDesc { get; } = "DL-901";

    /// <summary>
    ///     Настройки библиотеки.
    /// </summary>
    public IReadOnlyDictionary<string, Setting> Settings { get; } = new LibrarySettings();

    /// <summary>
    ///     Форма настроек. Описывает внешний вид формы настроек устройства на сервере обмена.
    /// </summary>
    public SettingsForm Form => new();

    /// <summary>
    /// The list is empty, so map detection goes through TryDetectMap instead of a fixed list.
    /// </summary>
    public string[] AvailableMaps { get; } = Array.Empty<string>();
}
