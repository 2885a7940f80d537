using System.Globalization;

using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

/// <summary>
/// Хелпер для работы с локализацией. Позволяет устанавливать и получать значения по ключу.
/// </summary>
public static class LocalizationHelper
{
    private static CultureInfo? _currentCulture;

    public const string ErrorDeviceResponse = "Error_DeviceResponse";
    public const string ErrorCommunicationMode = "Error_CommunicationMode";
    public const string ErrorRunningStatus = "Error_RunningStatus";
    public const string ErrorWorkingStatus = "Error_WorkingStatus";
    public const string ErrorFrequencyCalculate = "Error_FrequencyCalculate";
    public const string ErrorFrequencyValue = "Error_FrequencyValue";
    public const string ErrorResponseFn = "Error_ResponseFn";

    /// <summary>
    /// Устанавливает текущую культуру для локализации сообщений.
    /// </summary>
    /// <param name="culture">Культура.</param>
    public static void SetCulture(CultureInfo culture)
    {
        // Sets the culture both for this helper and as the default for new threads.
        _currentCulture = culture ?? throw new ArgumentNullException(nameof(culture));
        CultureInfo.DefaultThreadCurrentCulture = culture;
        CultureInfo.DefaultThreadCurrentUICulture = culture;
    }

    /// <summary>
    /// Возвращает локализованную строку по ключу из ресурса.
    /// </summary>
    /// <param name="resourceKey">Код сообщения.</param>
    /// <returns></returns>
    public static string Get(string resourceKey)
    {
        if (resourceKey == null)
            throw new ArgumentNullException(nameof(resourceKey));

        // When no culture has been set, the current UI culture of the calling thread is used.
        var culture = _currentCulture ?? CultureInfo.CurrentUICulture;

        var value = Resources.ResourceManager.GetString(resourceKey, culture);

        // Если строка не найдена, возвращаем сам ключ (полезно для отладки)
        return value ?? resourceKey;
    }
}
