using System.Globalization;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE208.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.CE208;

/// <summary>
/// Интерфейсная библиотека DLMS-устройств.
/// </summary>
public class DlmsDeviceLib : IDeviceLibrary, IRuntimeRequiredLibrary
{
    /// <summary>
    /// The localizer is static, so SetCulture on any instance changes the strings returned by every
    /// instance, including Name and Description.
    /// </summary>
    internal static readonly StringLocalizer StringLocalizer = new(Resources.ResourceManager, null);

    /// <summary>
    /// Имя библиотеки.
    /// </summary>
    public string TagDesc { get; } = "DL-208";

    public string Symbol { get; } = "DL_CE_208";

    /// <summary>
    /// Runtime starts as null.
    /// </summary>
    public DlmsDeviceLib()
    {
        // The only protocol map this library offers.
        AvailableMaps = new[] { "PROTO_MAP_SPODES_CE208_V1" };
    }

    /// <summary>
    /// Read each time GetDeviceFactory is called, so it should be set first; a factory created
    /// earlier keeps whatever value it received.
    /// </summary>
    public Runtime? Runtime { get; set; }

    /// <summary>
    /// Версия библиотеки.
    /// </summary>
    public CeVersion Version => new(1, 0, 0);

    /// <summary>
    /// Параметры библиотеки.
    /// </summary>
    public IReadOnlyDictionary<string, Setting> Settings => new Dictionary<string, Setting>();

    public SettingsForm? Form { get; }
    public string[] AvailableMaps { get; }

    /// <summary>
    /// Получает фабрику драйверов DLMS-устройств.
    /// </summary>
    public DeviceFactory GetDeviceFactory() => new DlmsDeviceFactory(Runtime);

    public string GetString(string key) => StringLocalizer[key];

    public void SetCulture(CultureInfo cultureInfo)
    {
        // Affects every later lookup through the shared localizer, not just this instance.
        StringLocalizer.SetCulture(cultureInfo);
    }

    /// <summary>
    /// Имя библиотеки.
    /// </summary>
    public string? Name => StringLocalizer["LibName"];

    /// <summary>
    /// Описание библиотеки.
    /// </summary>
    public string? Description => StringLocalizer["LibDescription"];

    /// <summary>
    /// Иконка библиотеки.
    /// </summary>
    public byte[]? LibraryIcon => null;
}
