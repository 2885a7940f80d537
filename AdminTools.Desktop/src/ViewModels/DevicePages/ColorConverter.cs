using Oblatia.Cloud.Primitives.Common.Enums;

namespace AdminTools.ViewModels.DevicePages;

/// <summary>
/// Colours ("#RRGGBB") of measurement cells by status and of tariffs by number; "" means no colour.
/// </summary>
public static class ColorConverter
{
    private static readonly string[] TariffColors = ["#FFF2CC", "#DDEBF7", "#E2EFDA", "#FCE4D6", "#EDE2F6", "#D9D9D9", "#FFD7D7", "#D0F0F0"];

    public static string MeasurementCellStatusColorsCodesGet(MeasurementStatus status) => status switch
    {
        MeasurementStatus.VS_DATANO_TIMEOK or MeasurementStatus.VS_DATANO_TIMEERR or MeasurementStatus.VS_DATAERR
            or MeasurementStatus.Erroneous or MeasurementStatus.Missed => "#FFC7CE",
        MeasurementStatus.VS_DATAOK_TIMEERR or MeasurementStatus.Unreliable => "#FFEB9C",
        MeasurementStatus.VS_DATAWAIT or MeasurementStatus.Recovered or MeasurementStatus.Sustenance => "#DDEBF7",
        _ => ""
    };

    /// <summary>
    /// Tariff "T3" or "3" gets the third colour; text without a number gets the last one.
    /// </summary>
    public static string TariffColorCodeGet(string tariff)
    {
        var digits = new string(tariff.Where(char.IsDigit).ToArray());
        return int.TryParse(digits, out var n) && n > 0 ? TariffColors[(n - 1) % (TariffColors.Length - 1)] : TariffColors[^1];
    }
}
