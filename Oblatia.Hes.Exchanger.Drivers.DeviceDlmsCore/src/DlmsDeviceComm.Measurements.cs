/*
 * Reads measurement data from a DLMS/COSEM device for a time window, grouping the requested
 * descriptors by data type and passing each group to an interval, integral or instant reader. The
 * device time zone is read first, shifts the requested window and is also handed to each reader.
 * Results from all readers are joined into one array. An unsupported data type logs an error and
 * throws, so results gathered before it are lost.
 */
using Oblatia.Cloud.Primitives.Common.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;

// Файл с реализацией функций чтения измерительных данных по протоколу DLMS/COSEM
public partial class DlmsDeviceComm : Device, IDlmsDevice
{
    public override async Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]>
        ReadMeasurements
        (IEnumerable<MeasurementDescriptor> measurementDescriptor,
            DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
    {
        var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();

        #region Считываем данные сервера,  сдвигаем дату на таймзону

        // The offset is applied with AddMinutes, so it is in minutes: with 180, a start of 10:00
        // becomes 13:00 local.
        var timeZone = await ReadDeviceTimeZone(cancellationToken);
        DateTime dtStartLocal = dtStart.AddMinutes(timeZone);
        DateTime dtEndLocal = dtEnd.AddMinutes(timeZone);

        #endregion

        #region распределяем по типам интерфейсов

        // Each distinct data type is handled once, and the input sequence is enumerated again for
        // every type.
        var dataTypeList = measurementDescriptor.Select(s => s.DataType).Distinct().ToList();

        foreach (var dt in dataTypeList)
        {
            var descriptorByDataType = measurementDescriptor.Where(w => w.DataType == dt).ToList();

            switch (dt)
            {
                #region Профили

                case "DT_INTERVAL":
                {
                    // Only minute periods with a period value and no tags are read; other interval
                    // descriptors are dropped without notice.
                    var descriptorByPeriods = descriptorByDataType
                        .Where(w => w.Period == PeriodType.Minutes && w.PeriodValue.HasValue && !w.Tags.Any());

                    // Each distinct minute length gets one read. For example, descriptors for 30
                    // and 60 minutes give two ReadMeasInterval calls.
                    var periodValueList = descriptorByPeriods
                        .Select(s => new { s.Period, s.PeriodValue }).Distinct().ToList();

                    foreach (var periodValue in periodValueList)
                    {
                        // PeriodValue.Value cannot throw here because the filter above requires
                        // HasValue.
                        var res = await ReadMeasInterval(
                            descriptorByPeriods.Where(w =>
                                w.Period == periodValue.Period && w.PeriodValue == periodValue.PeriodValue),
                            periodValue.Period, periodValue.PeriodValue.Value, dtStartLocal, dtEndLocal,
                            timeZone, cancellationToken);

                        if (res != null && res.Any())
                        {
                            result.AddRange(res);
                        }
                    }

                    break;
                }

                #endregion

                #region Интегральные данные

                case "DT_INTEGRAL":
                {
                    // Only daily or monthly periods with a value of 1 are kept; any other integral
                    // descriptor is ignored.
                    var descriptorByPeriods = descriptorByDataType
                        .Where(w => (w.Period == PeriodType.Days || w.Period == PeriodType.Month) &&
                                    w.PeriodValue == 1).ToList();

                    var periodList = descriptorByPeriods.Select(s => s.Period).Distinct().ToList();

                    foreach (var period in periodList)
                    {
                        var res = await ReadMeasIntegral(
                            descriptorByPeriods.Where(w => w.Period == period),
                            period, dtStartLocal, dtEndLocal,
                            timeZone, cancellationToken);

                        if (res != null && res.Any())
                        {
                            result.AddRange(res);
                        }
                    }

                    break;
                }

                #endregion

                #region Мгновенные значения

                // Both types share one reader and are passed every descriptor of their type, with
                // no period filtering.
                case "DT_CURRENT":
                case "DT_PARAMETERS":
                {
                    try
                    {
                        var res = await ReadMeasInstants(descriptorByDataType, timeZone, cancellationToken);

                        if (res != null)
                        {
                            result.AddRange(res);
                        }
                    }
                    catch
                    {
                        throw;
                    }

                    break;
                }
                #endregion

                default:
                {
                    // The localized template receives the unsupported data type name.
                    var message = string.Format(GetLocalizedString("Log_MeasTypeNotSupport"), dt);
                    _runtime.LogError(message);
                    throw new NotImplementedException(message);
                } 
            }
        }

        #endregion

        // Entries follow the order in which each data type first appears, then the order of its
        // period groups.
        return result.ToArray();
    }
}
