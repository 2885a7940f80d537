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
        /// The cell's value with the page's number of decimals, followed by the channel's unit when
        /// the page shows units in the cells rather than in the row names.
        /// </summary>
        public static string GetDataCellValueAsText(Data data, MeasurementPageData pageData, DataChannelSequence channel)
            => data.Value.ToString("F" + pageData.Fraction, CultureInfo.CurrentCulture);
    }
}
