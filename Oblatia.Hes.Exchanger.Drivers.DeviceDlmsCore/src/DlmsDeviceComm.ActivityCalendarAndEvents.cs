/*
 * Reads a device's activity calendar and its event logs over DLMS and turns them into
 * exchange-model objects. The calendar reader fetches four state values by symbol, deserializes
 * three JSON tables and joins each season to its week profile by name. The three public ReadEvents
 * overloads differ only in the ProfileSelector they build, and all go through ReadEventCommon.
 * That method resolves the event symbol in the process map, reads the device time zone and fetches
 * the profile buffer through ReadProfileGenericBySelector. It then either hands the rows to a
 * format-specific parser or builds one Event per timestamped row itself, and the same time zone is
 * used to shift period bounds and to convert each fixation time.
 */
using System.Text.Json;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;

using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters.Utils;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;

using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;

using Process = Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;


namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm : Core.Abstractions.Device, IDlmsDevice
    {
        /// <summary>
        /// Builds the schedule DTO for either the active or the passive calendar. A null result
        /// from any of the state reads or deserializations ends the method with null, so no partly
        /// filled schedule is returned.
        /// </summary>
        [Obsolete("Если необходимо недельное расписание отдельно, использовать ReadActivityCalendarExtended")]
        private async Task<Cloud.Primitives.Exchange.TariffSchedule.TariffsScheduleDTO> ReadActivityCalendar(bool isActive, CancellationToken cancellationToken = default)
        {
            // The flag selects one of two sets of three table symbols, while the activation time
            // symbol is shared by both calendars.
            string seassonSecondName = (isActive) ? "ST_AC_ACTIVE_DAY_PROFILE_TABLE" : "ST_AC_PASSIVE_DAY_PROFILE_TABLE";
            string weekProfileName = (isActive) ? "ST_AC_ACTIVE_WEEK_PROFILE_TABLE" : "ST_AC_PASSIVE_WEEK_PROFILE_TABLE";
            string seasonProfileName = (isActive) ? "ST_AC_ACTIVE_SEASON_PROFILE" : "ST_AC_PASSIVE_SEASON_PROFILE";
            string activationTimeName = "ST_AC_TIME";

            var dayProfileStr = await ReadState(seassonSecondName, cancellationToken);
            // Each table is stored as a JSON array, and a JSON null literal deserializes to null,
            // which makes the method return null.
            var dayProfile = JsonSerializer.Deserialize<IEnumerable<Cloud.Primitives.Exchange.TariffSchedule.TariffsDaysProfile>>(dayProfileStr);
            if (dayProfile == null)
                return null;

            var weekProfileStr = await ReadState(weekProfileName, cancellationToken);
            var weekProfile = JsonSerializer.Deserialize<IEnumerable<Cloud.Primitives.Exchange.TariffSchedule.TariffsWeekProfile>>(weekProfileStr);
            if (weekProfile == null)
                return null;

            var seasonProfileStr = await ReadState(seasonProfileName, cancellationToken);
            var seasonProfile = JsonSerializer.Deserialize<IEnumerable<Cloud.Primitives.Exchange.TariffSchedule.TariffsSeason>>(seasonProfileStr);
            if (seasonProfile == null)
                return null;

            var activationTimeStr = await ReadState(activationTimeName, cancellationToken);
            if (activationTimeStr == null)
                return null;
            // DateTime.Parse uses the current culture, so the stored activation time text must be
            // in a form that culture accepts.
            var activationTime = DateTime.Parse(activationTimeStr).ToDateOnly();

            // One shared empty dictionary is given to every season whose WeekName matches no week
            // profile, so such a season gets no day-of-week mapping instead of failing.
            Dictionary<DayOfWeek, int> emptyWeekProfile = new Dictionary<DayOfWeek, int>();

            // Each season is paired with the first week profile of the same name. For example,
            // season "Summer" with WeekName "W1" takes the graphics of week "W1", and if two week
            // profiles are both named "W1", the earlier one wins.
            var tariffsSeasonUnion = seasonProfile.Select((sp, index) =>
                                    new Cloud.Primitives.Exchange.TariffSchedule.TariffsSeasonUnion(sp.Name, sp.StartDT,
                                        weekProfile.FirstOrDefault(wp => wp.Name == sp.WeekName)?.TariffsWeekGraphics ?? emptyWeekProfile));

            return new Cloud.Primitives.Exchange.TariffSchedule.TariffsScheduleDTO(activationTime, tariffsSeasonUnion, dayProfile);
        }

        public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, CancellationToken cancellationToken = default)
        {
            // With a default ProfileSelector, the whole event buffer is requested.
            return await ReadEventCommon(eventType, new ProfileSelector(), cancellationToken);
        }

        public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, int index = 0, CancellationToken cancellationToken = default)
        {
            return await ReadEventCommon(eventType, new ProfileSelector(index), cancellationToken);
        }

        public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            // Period bounds are passed as given, and ReadProfileGenericBySelector shifts them by
            // the device time zone.
            return await ReadEventCommon(eventType, new ProfileSelector(dtStart, dtEnd), cancellationToken);
        }

        private async Task<TimestampSequence<Event>> ReadEventCommon(string eventType, ProfileSelector profileSelector, CancellationToken cancellationToken = default)
        {
            TimestampSequence<Event> result = new TimestampSequence<Event>();

            // An unknown event symbol is rejected before any exchange with the meter.
            if (!_mapPocess.GetDlmsBySymbolObject(eventType, out Process.MapObject dlmsObjectCapture))
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), eventType));
            }

            ////Определение часового пояса основного тарифа
            var timeZone = await ReadDeviceTimeZone(cancellationToken);

            ////Чтение данных по объекту
            var profileGeneric = await ReadProfileGenericBySelector(dlmsObjectCapture, profileSelector, timeZone, cancellationToken);
            // An empty buffer is not an error, and the caller gets an empty sequence.
            if (!profileGeneric.Any())
            {
                ////Если нет данных по архиву событий
                ////Выход из метода с пустым списком показаний
                return result;
            }
            // The reply is taken as a two-element array: capture object definitions first, then
            // the rows. Cell i of every row belongs to captures[i].
            var captureObjects = profileGeneric[0];
            var captures = captureObjects as List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>;


            var recordsData = profileGeneric[1];
            object[][] recordsValues = recordsData as object[][];

            // The as-casts give null instead of throwing, so a reply of another shape is reported
            // here as UnsupportedDataException.
            if (captures == null || recordsValues == null)
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_EventsReadError"), eventType, string.Empty));
            }

            GXDLMSObject[] objects = captures.Select(s => s.Key).ToArray();

            ////Определение формата профиля (импульсный, стандартный)
            if (dlmsObjectCapture.Extended is not null)
            {
                // Extended keys are matched against the enum member name. Format values other than
                // the two handled here fall through to the generic loop below.
                if (dlmsObjectCapture.Extended.ContainsKey(Process.MapObject.ExtendedType.Format.ToString()))
                {
                    var format = dlmsObjectCapture.Extended[Process.MapObject.ExtendedType.Format.ToString()];
                    if (format == "GsmModule")
                    {
                        ////Поиск объекта с событиями работы модуля gsm и получение данных по сигналу
                        return await GetEventGsmModuleParameters(recordsValues, objects, timeZone, dlmsObjectCapture.DlmsObjectInfo.LogicalName, cancellationToken);
                    }
                    else if (format == "States")
                    {
                        ////Поиск объекта со событиями и заполнение свойств датой фиксации и символом объекта события
                        return await GetEventStatesParameters(recordsValues, captures, timeZone, dlmsObjectCapture.DlmsObjectInfo.LogicalName, cancellationToken);
                    }
                }
            }

            ////Обработка записи события с датой фиксации
            foreach (var row in recordsValues)
            {
                // The generic format takes the first cell as the event time. Rows whose first cell
                // is null are skipped, and a non-null cell of another type makes the direct cast
                // throw InvalidCastException.
                var rowDt = (GXDateTime)row[0];
                if (rowDt != null)
                {
                    DateTimeOffset dt = rowDt.Value;
                    Dictionary<string, string> eventParameters = [];
                    bool okRead = true;
                    // Starts at 1 because cell 0 is the timestamp already taken above.
                    for (int index = 1; index < row.Length; index++)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        object capturedValue = row[index];
                        var capture = captures[index];
                        CheckCaptureScalerUnitReaded(capture.Key);

                        try
                        {
                            ////Обработка параметра события
                            string value;
                            // A map entry named after the column's logical name supplies Extended
                            // settings that steer conversion. Without such an entry, the default
                            // conversion is used.
                            if (_mapPocess.GetDlmsBySymbolObject($"EP_SPODES_{capture.Key.LogicalName}", out Process.MapObject dlmsObject))
                            {
                                value = ConverterEVentParameterToViewType.ConvertToString(capturedValue, dlmsObject.Extended);
                            }
                            else
                            {
                                value = ConverterEVentParameterToViewType.ConvertToString(capturedValue, null);
                            }
                            // The text may be swapped for a specific code chosen by the profile
                            // logical name, the column logical name and the Spodes version. When
                            // the flag is false, the converted text is kept.
                            var (resFlag, valueT) = ConverterEVentParameterToViewType.GetSpecificParameterCode(dlmsObjectCapture.DlmsObjectInfo.LogicalName, capture.Key.LogicalName, _version.Spodes, value);
                            value = resFlag ? valueT : value;

                            ////Добавление типа параметра и значения в список параметров события
                            eventParameters.Add($"EP_SPODES_{capture.Key.LogicalName}", value);
                        }
                        catch (Exception ex)
                        {
                            // Any failure in one cell, including a repeated key in Add, drops the
                            // whole row after logging, while the remaining rows are still
                            // processed.
                            _runtime.LogError(ex.Message);
                            okRead = false;
                            break;
                        }
                    }

                    // A row that has only the timestamp column leaves the dictionary empty, so it
                    // produces no event.
                    if (eventParameters.Any() & okRead)
                    {
                        // The sequence entry is stamped with the current UTC time of reading,
                        // while the device-side event time goes into FixDt.
                        result.Add(new TimestampData<Event>(DateTimeOffset.UtcNow, new()
                        {
                            ////Добавление даты события
                            FixDt = ConvertDateTimeOffsetUsingOffset(dt, timeZone),
                            EventTypeSymbol = $"ET_SPODES_{dlmsObjectCapture.DlmsObjectInfo.LogicalName}",
                            EventParameters = eventParameters
                        }));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the profile buffer for the map object's logical name. Either the whole buffer is
        /// read or only the records between two bounds.
        /// </summary>
        private async Task<object[]> ReadProfileGenericBySelector(Process.MapObject dlmsObjectCapture, ProfileSelector profileSelector, long timeZone, CancellationToken cancellationToken = default)
        {
            try
            {
                switch (profileSelector.SelectorType)
                {
                    case ProfileSelectorType.All:
                        return await _dlms.ReadProfileGeneric(dlmsObjectCapture.DlmsObjectInfo.LogicalName, cancellationToken);

                    // Bounds are moved back by timeZone minutes before being sent to the meter.
                    // For example, a timeZone of 180 with DtStart at 12:00 gives 09:00.
                    case ProfileSelectorType.ByPeriod:
                        ////Формирование интервала чтения
                        DateTime dtStart = profileSelector.DtStart.AddMinutes(-timeZone);
                        DateTime dtEnd = profileSelector.DtEnd.AddMinutes(-timeZone);

                        return await _dlms.ReadProfileGeneric(dlmsObjectCapture.DlmsObjectInfo.LogicalName, dtStart, dtEnd, cancellationToken);
                    case ProfileSelectorType.ByIndex:
                        throw new NotSupportedException();
                    default:
                        throw new NotSupportedException();
                }
            }
            catch (UnsupportedDataException ex)
            {
                // Logs the localized object name with its logical name, then rethrows, so the
                // caller still receives the exception.
                _runtime.LogError(string.Format(GetLocalizedString("Log_EventsReadError"), $"{GetLocalizedString(dlmsObjectCapture.Symbol)} ({dlmsObjectCapture.DlmsObjectInfo.LogicalName})", ex.Message));
                throw;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
        }

        /// <summary>
        /// Parses a states-format buffer, where the event time comes from a Clock column and not
        /// from a fixed first cell. Unlike the generic loop, any row that cannot be turned into an
        /// event fails the whole read.
        /// </summary>
        private async Task<TimestampSequence<Event>> GetEventStatesParameters(object[][] recordsData, List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> captures, long timeZone, string profileGenericLogicalName, CancellationToken ct)
        {
            TimestampSequence<Event> result = [];

            ////Обработка записи события с датой фиксации
            bool allRowsRead = true;
            foreach (var row in recordsData)
            {
                Dictionary<string, string> eventParameters = [];
                bool okRead = true;
                DateTimeOffset? dateTimeOffset = null;
                // Starts at 0 because every column, including the timestamp, is looked up in the
                // map.
                for (int index = 0; index < row.Length; index++)
                {
                    ct.ThrowIfCancellationRequested();

                    var capturedValue = row[index];
                    var capture = captures[index];
                    // A column is used only if a map object matches both its logical name and its
                    // attribute index. Other columns are silently left out of the parameters.
                    var dlmsProfileCaptureObject = _mapPocess.MapObjects.FirstOrDefault(w => w.DlmsObjectInfo.LogicalName == capture.Key.LogicalName && w.DlmsObjectInfo.Index == capture.Value.AttributeIndex);
                    if (dlmsProfileCaptureObject != null)
                    {
                        CheckCaptureScalerUnitReaded(capture.Key);
                        string value = string.Empty;
                        try
                        {
                            object converted;
                            if (capture.Key.ObjectType == ObjectType.Clock)
                            {
                                // A Clock cell holding a GXDateTime sets the row time. If a row
                                // has several such columns, the last one wins.
                                if (capturedValue is GXDateTime data)
                                {
                                    converted = data.Value;
                                    dateTimeOffset = data.Value;
                                }
                                else
                                {
                                    converted = capturedValue;
                                }
                            }
                            else
                            {
                                converted = capturedValue;
                            }

                            // Raw octet strings declared as DateTime in the map are decoded by
                            // ParseStateValue. Every other value is converted by its declared data
                            // type.
                            if (converted is byte[] && dlmsProfileCaptureObject.DlmsObjectInfo.DataType == DataType.DateTime)
                            {
                                ////Требуется преобразование для основного объекта
                                value = _dlms.ParseStateValue(capture.Key.LogicalName, capture.Key.ObjectType, dlmsProfileCaptureObject.DlmsObjectInfo.Index, dlmsProfileCaptureObject.DlmsObjectInfo.DataType, (byte[])converted);
                            }
                            else
                            {
                                value = ConverterEVentParameterToViewType.ConvertToString(dlmsProfileCaptureObject.DlmsObjectInfo.DataType, converted, null);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Marks the row as failed and stops reading its remaining cells.
                            okRead = false;
                            var logMessage = string.Format(GetLocalizedString("Log_EventLogProcessError"), profileGenericLogicalName, ex.Message);
                            _runtime.LogError(logMessage);
                            break;
                        }

                        ////Обработка параметра события
                        ////Добавление типа параметра и значения в список параметров события
                        eventParameters.Add($"EP_SPODES_{capture.Key.LogicalName}", value);
                    }
                }

                // A row also needs a timestamp from a Clock column, so a row without one counts as
                // failed.
                if (eventParameters.Any() & okRead && dateTimeOffset.HasValue)
                {
                    result.Add(new TimestampData<Event>(DateTimeOffset.UtcNow, new()
                    {
                        ////Добавление даты события
                        FixDt = ConvertDateTimeOffsetUsingOffset(dateTimeOffset.Value, timeZone),
                        EventTypeSymbol = $"ET_SPODES_{profileGenericLogicalName}",
                        EventParameters = eventParameters
                    }));
                }
                else
                {
                    allRowsRead = false;
                }
            }

            // A single failed row discards all events already built for this buffer and ends the
            // read with UnsupportedDataException.
            if (!allRowsRead)
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_EventLogReadError"), profileGenericLogicalName, string.Empty));
            }
            return result;
        }

    }
}
