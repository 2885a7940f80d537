using System.Linq;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;

/// <summary>
/// Структура версии встроенного ПО(Spodes, Firmware, DeviceType)
/// </summary>
internal class DeviceEmbeddedSoftwareVersion
{
    /// <summary>
    /// Маска для распознавания типов приборов
    /// <para>P1 - "^(CE)"</para>
    /// <para>P2 - "([0-9]{0,1})"</para>
    /// <para>P3 - "((207)|(208)|(307)|(308)|(401)|(210)|(310))([0-9]{0,1}).([0-9]*)$"</para>
    /// </summary>
    private const string _deviceTypeDlmsMask = @"^(CE)([0-9]{0,1})((207)|(208)|(307)|(308)|(401)|(210)|(310))([0-9]{0,1}).([0-9]*)$";

    /// <summary>
    /// Тип устройства
    /// </summary>
    internal string DeviceType { get; }

    /// <summary>
    /// Тип устройства
    /// </summary>
    internal string DeviceTypeFull { get; }

    /// <summary>
    /// Версия СПОДЭС
    /// </summary>
    internal string Spodes { get; }

    /// <summary>
    /// Версия ПО метролога СПОДЭС 2.0
    /// </summary>
    internal FirmwareVersion Firmware { get; }

    /// <summary>
    /// Конструктор инициализации по строке BASIC VERSION
    /// </summary>
    /// <param name="spodes">Версия СПОДЭС</param>
    /// <param name="selectedDeviceType">Выбранный тип устройства</param>
    /// <param name="firware">Версия ПО метролога СПОДЭС</param>
    /// <param name="deviceType">Тип устройства</param>
    internal DeviceEmbeddedSoftwareVersion(string spodes, string selectedDeviceType, string firware = null, string deviceType = null)
    {
        Spodes = spodes;
        Firmware = new FirmwareVersion(spodes, firware);
        if (deviceType == null)
        {
            if (firware == null)
            {
                // With neither firmware nor device type, the caller's selection is taken as is and
                // never checked against the meter.
                DeviceTypeFull = selectedDeviceType;
                DeviceType = selectedDeviceType;
            }
            else
            {
                // The type is derived from the firmware string only when no explicit device type
                // was passed. Otherwise the explicit string wins.
                DeviceTypeFull = GetDeviceTypeFull(Firmware);
                DeviceType = GetDeviceType(Firmware);
            }
        }
        else
        {
            DeviceTypeFull = deviceType;
            DeviceType = GetDeviceType(deviceType);
        }
    }

    internal DeviceEmbeddedSoftwareVersion(string selectedDeviceType)
    {
        // With no version strings, the object assumes the minimum supported SPODES version, so
        // CheckSpodes passes for it.
        Firmware = new FirmwareVersion();
        Spodes = Firmware.SpodesMin;
        DeviceTypeFull = selectedDeviceType;
        DeviceType = selectedDeviceType;
    }

    /// <summary>
    /// Получить тип прибора
    /// </summary>
    /// <param name="firmware">Версия ПО</param>
    private string GetDeviceType(FirmwareVersion firmware)
    {
        if (!string.IsNullOrWhiteSpace(firmware.V2))
        {
            // Drops the last character of V2 and prefixes "CE". For example, V2 "2085" gives
            // "CE208". A blank V2 gives an empty type, so CheckDevice can only match an empty
            // selection.
            return $"CE{firmware.V2[..(firmware.V2.Length - 1)]}";
        }
        return string.Empty;
    }

    /// <summary>
    /// Получить тип прибора
    /// </summary>
    /// <param name="firmware">Версия ПО</param>
    private string GetDeviceTypeFull(FirmwareVersion firmware)
    {
        if (!string.IsNullOrWhiteSpace(firmware.V2))
        {
            return $"CE{firmware.V2[..(firmware.V2.Length - 1)]}";
        }
        return string.Empty;
    }

    /// <summary>
    /// Получить тип прибора
    /// </summary>
    /// <param name="deviceType">Тип устройства</param>
    private string GetDeviceType(string deviceType)
    {
        // A non-matching string yields an empty type rather than an exception.
        var regexp = new System.Text.RegularExpressions.Regex(_deviceTypeDlmsMask);
        var match = regexp.Match(deviceType);
        if (match.Success == true)
        {
            // Keeps only "CE" and the model code, dropping the optional digits around it and the
            // suffix. For example, "CE3085.1" gives "CE308".
            return $"{match.Groups[1].Value}{match.Groups[3].Value}";
        }
        return string.Empty;
    }

    /// <summary>
    /// Проверка версии СПОДЕС
    /// </summary>
    internal bool CheckSpodes()
    {
        // Only the first character is compared. "10.0" reads as 1 and fails against a minimum of
        // "2.0". A null Spodes throws here.
        if (Spodes.Any() == true &&
            byte.TryParse(Spodes.Substring(0, 1), out var current) == true &&
            byte.TryParse(Firmware.SpodesMin.Substring(0, 1), out var expected) == true &&
            !(current < expected))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Проверить типа прибора
    /// </summary>
    /// <param name="selectedDeviceType">Тип выбранного ПУ</param>
    internal bool CheckDevice(string selectedDeviceType)
    {
        // This is a prefix test, so an empty selectedDeviceType always matches.
        if (DeviceType.StartsWith(selectedDeviceType))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Проверить типа прибора
    /// </summary>
    /// <param name="selectedDeviceType">Тип выбранного ПУ</param>
    /// <param name="realDeviceType">Реальный тип ПУ</param>
    internal bool CheckDevice(string selectedDeviceType, string realDeviceType)
    {
        if (string.IsNullOrWhiteSpace(realDeviceType))
        {
            return false;
        }
        // Any exception during parsing counts as a mismatch and is not rethrown.
        try
        {
            var deviceType = GetDeviceType(realDeviceType);
            // The comparison is ordinal and case-sensitive against the shortened type.
            if (string.Compare(selectedDeviceType, deviceType) == 0)
            {
                return true;
            }
        }
        catch
        {
        }
        return false;
    }
}

/// <summary>
/// Структура версии MAP
/// </summary>
internal class MapObjectVersion : FirmwareVersion
{
    /// <summary>
    /// Конструктор инициализации по строке VERSION MAP
    /// </summary>
    /// <param name="firware">Версия MAP</param>
    internal MapObjectVersion(string firware) : base(string.Empty, firware)
    {
    }
}
