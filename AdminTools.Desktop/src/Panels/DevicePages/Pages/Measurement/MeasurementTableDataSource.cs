using System.Globalization;
using AdminTools.ViewModels.DevicePages;
using Oblatia.AdminTools.DataModel;

namespace AdminTools.Panels.DevicePages.Pages.Measurement;

/// <summary>
/// Formats of the measurement table.
/// </summary>
public static class Consts
{
    public const string DateTimeColumnFormat = "dd.MM.yyyy HH:mm";
    public const string DateColumnFormat = "dd.MM.yyyy";
    public const string MonthColumnFormat = "MM.yyyy";
}

public static class MeasurementTableDataSource
{
    public static class MeasurementDataColumn
    {
        /// <summary>
        /// The cell's value in the units the row names (Scale) with the page's number of decimals.
        /// </summary>
        public static string GetDataCellValueAsText(Data data, MeasurementPageData pageData, DataChannelSequence channel)
            => (data.Value / Scale(pageData, channel.PhysType)).ToString("F" + pageData.Fraction, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// The values of a quantity that takes the page's metric prefix are shown in its units (of
    /// kilo: Wh read, kWh shown), and its unit caption gets the prefix, in the unit's own script.
    /// </summary>
    public static double Scale(MeasurementPageData pageData, MeasurementPhysType physType)
        => physType.AllowMetricPriffixUsage ? Math.Pow(10, (int)pageData.MetricPrefix) : 1;

    public static string UnitGet(MeasurementPageData pageData, MeasurementPhysType physType)
    {
        if (string.IsNullOrEmpty(physType.Unit) || Scale(pageData, physType) == 1)
            return physType.Unit ?? "";
        var cyrillic = physType.Unit.Any(c => c is >= '\u0400' and <= '\u04FF');
        return pageData.MetricPrefix switch
        {
            MetricPrefix.Kilo => cyrillic ? "к" : "k",
            MetricPrefix.Mega => cyrillic ? "М" : "M",
            MetricPrefix.Giga => cyrillic ? "Г" : "G",
            MetricPrefix.Milli => cyrillic ? "м" : "m",
            var other => $"10^{(int)other} "
        } + physType.Unit;
    }
}
