using AdminTools.Common;
using Oblatia.Cloud.Primitives.Common.Enums;

namespace AdminTools.ViewModels.DevicePages;

/// <summary>
/// The measurement page's legend: the cell statuses that have a colour, with their texts.
/// </summary>
public static class MeasurementDataPageViewModel
{
    public record StatusItem(MeasurementStatus Status, string Text);

    public static List<StatusItem> StatusesGet() =>
    [
        new(MeasurementStatus.VS_DATAOK_TIMEERR, Strings.StatusTimeWrong),
        new(MeasurementStatus.VS_DATANO_TIMEOK, Strings.StatusDataWrong),
        new(MeasurementStatus.VS_DATAWAIT, Strings.StatusWaiting),
        new(MeasurementStatus.VS_DATAERR, Strings.StatusReadError),
    ];
}
