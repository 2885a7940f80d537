/*
 * Reads the current (instantaneous) values that a DLMS meter holds for the requested measurement
 * descriptors. The descriptors are resolved through the map to capture objects. Where a
 * profile-generic object can supply values, it is triggered and read first; each object it fills
 * is removed from the pending set. Objects still pending are then read one at a time according to
 * their COSEM class. All values carry the device clock as their timestamp, except extended and
 * demand registers, which use their own capture time. Finally each object is matched back to a
 * descriptor and turned into a timestamped measurement sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;

using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Common.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm
    {
        /// <summary>
        /// Запросить мгновенные
        /// </summary>
        /// <param name="descriptors">Измерения</param>
        /// <param name="timeZone">Часовой пояс адаптера HES</param>
        /// <param name="cancellationToken">Токен отмены операции</param>
        /// <returns>Результат операции:
        /// пара: дескриптор измерения (encoding = pipe + enumMask)
        /// и список измерений (дата/время в формате прибора и его же часовой пояс)</returns>
        /// <exception cref="UnsupportedDataException">Не поддерживаемый дескриптор измерений</exception>
        private async Task<List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> ReadMeasInstants(IEnumerable<MeasurementDescriptor> descriptors,
            long timeZone, CancellationToken cancellationToken)
        {
            // Entries are added only in the final loop, so an empty list is returned when no value
            // could be read or matched, rather than an exception.
            var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();

            //расшифровка запрашиваемых измерений
            string measDecr = GetMeasDescr(descriptors);
            // The same decoded text is reused in every log message and exception below, so a
            // failure can be traced to the request that caused it.
            _runtime.LogDebug("Запрос измерений: " + measDecr);

            //Выбор запрашиваемых измерений мгновенных (and the current values the pages of the current day send with Days)
            var descriptorsInstants = descriptors.Where(w => w.Period is PeriodType.Instant or PeriodType.Days && !w.PeriodValue.HasValue).ToList();

            //список запрашиваемых объектов (мест для захвата) согласно карте
            if (!_mapPocess.GetDlmsObjectsByHesObject(descriptorsInstants, out List<MapObject>? dlmsObjectCaptureMeasures))
            {
                // Raised when the map cannot resolve the filtered descriptors to DLMS objects; the
                // localized message is formatted with the decoded request.
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), measDecr));
            }

            //список объектов (регистров) запрашиваемых измерений
            var objRegisters = _mapPocess.MapObjectsCaptures
                    .Where(w => w.SymbolObject is MapObject.MeasTag 
                    && descriptorsInstants.Select(s => s.PhysType)
                    .Contains(((MapObject.MeasTag)w.SymbolObject).PhysType))
                .ToList();

            // Besides capture objects keyed by their measurement tag, map objects whose Symbol
            // equals a requested PhysType are also added as candidates.
            objRegisters.AddRange(_mapPocess.MapObjects
                .Where(w => descriptorsInstants.Select(s => s.PhysType)
                    .Contains(w.Symbol)));

            //перечень выбранных объектов для захвата по запрашиваемым измерениям
            //из карты shm
            var selectedDlmsCaptures = new List<MapObject>();

            // A descriptor with tags selects, for each tag, one object matching both PhysType and
            // tag value. A descriptor without tags selects every object of its PhysType whose tag
            // value is empty.
            foreach (var descriptor in descriptorsInstants)
            {
                if (descriptor.Tags != null && descriptor.Tags.Any())
                {
                    foreach (var tag in descriptor.Tags)
                    {
                        // Only the first candidate per tag is taken, so further map entries with
                        // the same PhysType and tag are ignored.
                        var mapObject = objRegisters.FirstOrDefault(w => ((MapObject.MeasTag)w.SymbolObject).PhysType == descriptor.PhysType
                            && ((MapObject.MeasTag)w.SymbolObject).TagValue == tag.Value);

                        if(mapObject != null)
                        {
                            selectedDlmsCaptures.Add(mapObject);
                        }
                    }
                    // Skipping the untagged search means a tagged descriptor never pulls in
                    // untagged objects of the same PhysType.
                    continue;
                }

                var mapObjectNoTag = objRegisters.Where(f =>
                    f.SymbolObject is MapObject.MeasTag mTag
                    && mTag.PhysType == descriptor.PhysType
                    && string.IsNullOrEmpty(mTag.TagValue));

                if (mapObjectNoTag != null && mapObjectNoTag.Any())
                {
                    selectedDlmsCaptures.AddRange(mapObjectNoTag);
                }
            }

            // An empty selection means no map entry matched the requested types and tags, so the
            // request is rejected as unsupported before any device traffic.
            if (!selectedDlmsCaptures.Any())
            {
                var err = "Некорректный набор дескрипторов: " + string.Join(", ", selectedDlmsCaptures.Select(s => s.Symbol));
                _runtime.LogDebug(err);
                throw new UnsupportedDataException(err);
            }

            // Per selected map object, maps a timestamp to the value read and a count. The count
            // starts at 1 on insert and is carried over unchanged when a value at the same
            // timestamp is overwritten.
            var meas = new Dictionary<MapObject, Dictionary<DateTimeOffset, (double Value, uint ValueCount)>>();

            // The clock is read once per call, and this single moment becomes the timestamp for
            // every value, except where a register's own capture time replaces it.
            var deviceCurrentTime = await ReadCurrentDeviceClock(cancellationToken);

            var t = deviceCurrentTime.DateTime;
            // Rebuilding from ticks yields a DateTime of kind Unspecified, which the
            // DateTimeOffset constructor accepts with any offset. With a Utc or Local kind it
            // could reject a non-matching offset.
            var dateTimeDate = new DateTime(t.Ticks);
            // The offset is the negated HES time zone in minutes; for example, timeZone = -180
            // gives an offset of +03:00 on the device's wall-clock time.
            var deviceCurrentTimeOffset = new DateTimeOffset(dateTimeDate, TimeSpan.FromMinutes(-timeZone));

            //регистры из профилей захвата, у которых необходимо получить значения из самих регистров
            var registersNotReeded = new HashSet<string>();

            //обработка объектов для захвата
            var dlmsObjectCaptures = new List<MapObject>();
                

            // The profile pass runs only if at least one selected object's Symbol is not a name of
            // the PhysTypesForCallAsRegisters enum. When every object is such a type, all of them
            // go straight to the direct reads below.
            if (selectedDlmsCaptures.Count(w => Enum.GetValues<LibConstants.PhysTypesForCallAsRegisters>()
                    .Select(s => s.ToString())
                    .Contains(w.Symbol)) != selectedDlmsCaptures.Count)
            {
                // Only profile-generic objects with a non-blank Standart value qualify, and they
                // are ordered by that value, which fixes the order in which profiles are tried.
                dlmsObjectCaptures = dlmsObjectCaptureMeasures
                    .Where(w => w.DlmsObjectInfo.ObjectClass == ObjectType.ProfileGeneric
                    && w.Extended.ContainsKey(MapObject.ExtendedType.Standart.ToString())
                    && !string.IsNullOrWhiteSpace(w.Extended[MapObject.ExtendedType.Standart.ToString()]))
                    .OrderBy(o => o.Extended[MapObject.ExtendedType.Standart.ToString()])
                    .ToList();

                foreach (var dlmsObject in dlmsObjectCaptures)
                {
                    // Cancellation is checked before each profile, so a cancelled request does not
                    // start another device exchange.
                    cancellationToken.ThrowIfCancellationRequested();

                    //выполнение метода captureObject для объекта для захвата
                    if (dlmsObject.Extended[MapObject.ExtendedType.Standart.ToString()] == MapObject.Standart.Sto.ToString())
                    {
                        try
                        {
                            // For the Sto standard the capture method is invoked first, so that
                            // the profile buffer holds a fresh row before it is read.
                            await _dlms.DlmsMethodProfileGenericCapture(dlmsObject.DlmsObjectInfo.LogicalName);
                        }
                        catch (CommandCantBeExecutedException cce)
                        {
                            _runtime.LogError($"При запросе измерений {measDecr} " +
                                $"и выполнении метода захвата объекта {dlmsObject.DlmsObjectInfo.LogicalName} " +
                                $"возникла ошибка: {cce.Message}");
                            _runtime.HandleException(cce);
                            // A failed capture is logged, passed to the runtime handler and
                            // rethrown, which aborts the whole request instead of reading a stale
                            // buffer.
                            throw;
                        }
                    }

                    //запрос объекта DLMS (загрузка полностью)
                    object[] res;
                    //запрос загружаемого объекта
                    try
                    {
                        // The result is expected as a two-element array: element 0 is the list of
                        // capture objects, and element 1 holds the rows, each an array of values
                        // aligned with that list.
                        res = await _dlms.ReadProfileGeneric(
                            dlmsObject.DlmsObjectInfo.LogicalName,
                            selectedDlmsCaptures,
                            cancellationToken);
                    }
                    catch (UnsupportedDataException ud)
                    {
                        _runtime.LogError($"Не удалось запросить мгновенные измерения " +
                            $"из объекта {dlmsObject.DlmsObjectInfo.LogicalName}: {ud.Message}");
                        // A profile the device cannot supply is skipped; its objects stay pending
                        // and can still be filled by a later profile or by the direct reads.
                        continue;
                    }
                    catch (OperationCanceledException)
                    {
                        // Cancellation is rethrown before the general handler below could log and
                        // swallow it.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        _runtime.LogError($"Не удалось запросить мгновенные измерения " +
                            $"из объекта {dlmsObject.DlmsObjectInfo.LogicalName}: {ex}");
                        continue;
                    }

                    // The casts use 'as', so an array of the wrong shape yields null here and is
                    // handled by the check below instead of throwing.
                    var dlmsCaptures = res[0] as List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>;
                    var dlmColumns = res[1] as object[][];

                    if(dlmsCaptures == null || dlmColumns == null)
                    {
                        _runtime.LogError($"При обработке записей измерений обьекта {dlmsObject.DlmsObjectInfo.LogicalName} " +
                            $"возникла ошибка: объекты захвата = {dlmsCaptures}, записи = {dlmColumns}");
                        continue;
                    }

                    //Запись в словарь значений по выбранным DLMS объектам для захвата
                    foreach (var column in dlmColumns)
                    {
                        // Element 0 of each row is not taken as a value; element i is paired with
                        // capture object i of the same profile.
                        for (int i = 1; i < column.Length; i++)
                        {
                            cancellationToken.ThrowIfCancellationRequested();

                            var val = column[i];

                            //объект захвата
                            var capture = dlmsCaptures[i];

                            // Columns are matched to requested objects by logical name, so columns
                            // nobody asked for are passed over.
                            var selectedCapture = selectedDlmsCaptures
                                .FirstOrDefault(s => s.DlmsObjectInfo.LogicalName == capture.Key.LogicalName);

                            if (selectedCapture == null)
                            {
                                continue;
                            }

                            // The register branch applies only to a unitless register that the
                            // device model also knows. Such an object is recorded by name but
                            // stays pending, so it is read directly later and counted once.
                            if (capture.Key is GXDLMSRegister reg && reg.Unit == Unit.None && _dlms.GetModelDlmsObject(reg.LogicalName) != null)
                            {
                                //если регистр захватывает себя же из модели, то его значение записано на карте
                                //это сделано для того, чтобы запись в карте осталась рабочей.
                                //необходимо удалить его из набора объектов для захвата, чтобы запись для него
                                //выполнялась один раз

                                if (!registersNotReeded.Contains(reg.LogicalName))
                                {
                                    registersNotReeded.Add(reg.LogicalName);
                                }
                            }
                            else
                            {
                                //исключаем объект, чтобы не выполнять проверки еще раз
                                selectedDlmsCaptures.Remove(selectedCapture);

                                // The object was already removed above, so a null or non-numeric
                                // value (null becomes an empty string and fails to parse) leaves
                                // it without any value. It is not retried by the direct reads.
                                // Parsing follows the current culture.
                                if (double.TryParse((val ?? "").ToString(), out double v))
                                {
                                    if (meas.ContainsKey(selectedCapture))
                                    {
                                        var measCurr = meas[selectedCapture];

                                        if (measCurr.ContainsKey(deviceCurrentTimeOffset))
                                        {
                                            // Every profile value shares one timestamp, so a later
                                            // row replaces an earlier one. For example, rows with
                                            // 5.0 and then 7.0 for the same object leave 7.0 with
                                            // a count of 1.
                                            measCurr[deviceCurrentTimeOffset] = (v, measCurr[deviceCurrentTimeOffset].ValueCount);
                                        }
                                        else
                                        {
                                            measCurr.Add(deviceCurrentTimeOffset, (v, 1));
                                        }
                                    }
                                    else
                                    {
                                        meas.Add(selectedCapture, new Dictionary<DateTimeOffset, (double Value, uint ValueCount)>
                                    {
                                        { deviceCurrentTimeOffset, (v, 1)}
                                    });
                                    }
                                    continue;
                                }
                            }
                        }
                    }

                    // Once every requested object has been filled, the remaining profiles are not
                    // read. Objects kept for direct reading are never removed, so their presence
                    // keeps this loop going.
                    if (!selectedDlmsCaptures.Any())
                    {
                        break;
                    }
                }
            }

            // The set is used only for this log line; the objects it names are already in the
            // pending list read below.
            if (registersNotReeded.Any())
            {
                _runtime.LogDebug($"При чтении мгновенных измерений {measDecr} " +
                    $"будет выполнен поиск значений объектов захвата {string.Join(",", registersNotReeded)} в регистрах");
            }

            

            //регистры, значения которых не были получены из профилей захвата или регистров
            if (selectedDlmsCaptures.Any())
            {
                // This pass covers objects no profile supplied, registers kept for direct reading,
                // and, when the profile pass was skipped, all selected objects.
                foreach (var dlmsObject in selectedDlmsCaptures)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // The timestamp is reset for each object, because the extended and demand
                    // register case overwrites it with the register's capture time.
                    deviceCurrentTimeOffset = new DateTimeOffset(dateTimeDate, TimeSpan.FromMinutes(-timeZone));

                    var value = default(object);
                    try
                    {
                        switch (dlmsObject.DlmsObjectInfo.ObjectClass)
                        {
                            case ObjectType.Register:
                                // Plain registers are read through the capture helper, passing the
                                // object's configured attribute index and data type.
                                value = await _dlms.ReadCapture(
                                dlmsObject.DlmsObjectInfo.LogicalName,
                                dlmsObject.DlmsObjectInfo.ObjectClass,
                                dlmsObject.DlmsObjectInfo.Index,
                                dlmsObject.DlmsObjectInfo.DataType,
                                cancellationToken,
                                false);
                                break;
                            case ObjectType.ExtendedRegister:
                            case ObjectType.DemandRegister:
                                //время измерения берется из времени захвата значения регистра
                                var dateIdx = dlmsObject.DlmsObjectInfo.ObjectClass == ObjectType.DemandRegister ? 6 : 5;
                                // Reads the capture_time attribute defined by DLMS/COSEM, which is
                                // attribute 6 for a demand register and 5 for an extended
                                // register. The value read becomes the measurement time.
                                var dateTdp = await _dlms.ReadStateDlms(
                                dlmsObject.DlmsObjectInfo.LogicalName,
                                dateIdx,
                                dlmsObject.DlmsObjectInfo.ObjectClass,
                                DataType.DateTime,
                                cancellationToken);
                                // If the capture time cannot be parsed, the device clock timestamp
                                // set above is kept. A parsed time gets the same HES-derived
                                // offset as the clock.
                                if (DateTime.TryParse(dateTdp?.ToString(), out DateTime dt))
                                {
                                    deviceCurrentTimeOffset = new DateTimeOffset(dt.Ticks, TimeSpan.FromMinutes(-timeZone));
                                }
                                // After the capture time, the value itself is read from the
                                // attribute index configured in the map.
                                value = await _dlms.ReadStateDlms(
                                dlmsObject.DlmsObjectInfo.LogicalName,
                                dlmsObject.DlmsObjectInfo.Index,
                                dlmsObject.DlmsObjectInfo.ObjectClass,
                                dlmsObject.DlmsObjectInfo.DataType,
                                cancellationToken);
                                break;
                            default:
                                // Any other class is read from its configured attribute without a
                                // separate timestamp.
                                value = await _dlms.ReadStateDlms(
                                dlmsObject.DlmsObjectInfo.LogicalName,
                                dlmsObject.DlmsObjectInfo.Index,
                                dlmsObject.DlmsObjectInfo.ObjectClass,
                                dlmsObject.DlmsObjectInfo.DataType,
                                cancellationToken);
                                break;
                        }

                        // A null reply stores nothing, so the object simply produces no
                        // measurement.
                        if (value == null)
                        {
                            continue;
                        }

                        // Non-numeric replies are dropped silently; insertion and overwrite follow
                        // the same count rule as in the profile pass.
                        if (double.TryParse(value.ToString(), out double v))
                        {
                            if (meas.ContainsKey(dlmsObject))
                            {
                                var measCurr = meas[dlmsObject];

                                if (measCurr.ContainsKey(deviceCurrentTimeOffset))
                                {
                                    measCurr[deviceCurrentTimeOffset] = (v, measCurr[deviceCurrentTimeOffset].ValueCount);
                                }
                                else
                                {
                                    measCurr.Add(deviceCurrentTimeOffset, (v, 1));
                                }
                            }
                            else
                            {
                                meas.Add(dlmsObject, new Dictionary<DateTimeOffset, (double Value, uint ValueCount)>
                                {
                                    { deviceCurrentTimeOffset, (v, 1)}
                                });
                            }
                            continue;
                        }
                    }
                    catch (UnsupportedDataException e)
                    {
                        // An unsupported object is logged at debug level only, and the loop moves
                        // on to the next object.
                        _runtime.LogDebug($"При чтении объекта {dlmsObject.DlmsObjectInfo.LogicalName} " +
                            $"с мгновенными величинами {measDecr} " +
                            $"произошла ошибка: {e.Message} ");
                    }
                    catch (OperationCanceledException e)
                    {
                        _runtime.LogDebug($"При чтении объекта {dlmsObject.DlmsObjectInfo.LogicalName} " +
                            $"с мгновенными величинами {measDecr} " +
                            $"произошла отмена {e.Message}");
                        // Cancellation is logged and rethrown, ending the request and discarding
                        // the values gathered so far.
                        throw;
                    }
                    catch (Exception e)
                    {
                        // Any other failure is logged and the next object is read, so one faulty
                        // register does not stop the rest.
                        _runtime.LogError($"При чтении объекта {dlmsObject.DlmsObjectInfo.LogicalName} " +
                            $"с мгновенными величинами {measDecr} " +
                            $"возникла ошибка: {e.Message}");
                    }
                }
            }

            //метки от точек учета
            foreach (var m in meas)
            {
                // Objects whose SymbolObject is not a measurement tag are not carried into the
                // result.
                var tag = m.Key.SymbolObject as MapObject.MeasTag;
                var values = m.Value;

                if (tag != null)
                {
                    // Each measured object is matched back to the first requested descriptor with
                    // the same physical type. A tagged object matches on any of the descriptor's
                    // tags, and an untagged object needs a descriptor without tags. Objects
                    // with no matching descriptor are left out of the result.
                    var descriptor = descriptors.Where(w => 
                            {
                                if (w.PhysType == tag.PhysType)
                                {
                                    if (!string.IsNullOrEmpty(tag.TagValue))
                                    {
                                        return w.Tags.Any(a => a.Value == tag.TagValue);
                                    }
                                    else
                                    {
                                        return !w.Tags.Any();
                                    }
                                }
                                return false;
                            })
                            .FirstOrDefault();

                    if (descriptor != null)
                    {
                        // Each stored value becomes a measurement with state "DT_CURRENT" and its
                        // count. The state is built with the name PhysType, or PhysType_TagValue
                        // when a tag is set; for example, PhysType A with tag 1 gives "A_1".
                        var timestampedValuesUnordered = values.Select(s =>
                        {
                            var time = s.Key;
                            string valState = "DT_CURRENT";
                            double val = s.Value.Value;

                            return new TimestampData<Measurement>(time,
                                new Measurement(val, GetMeasState(valState, s.Value.ValueCount, string.IsNullOrWhiteSpace(tag.TagValue)
                                    ? $"{tag.PhysType}"
                                    : $"{tag.PhysType}_{tag.TagValue}")));
                        });

                        // The values are copied one by one into the sequence in the dictionary's
                        // enumeration order; for each object this is usually a single entry.
                        var timestampedValues = new TimestampSequence<Measurement>();

                        foreach (var timestampedValue in timestampedValuesUnordered)
                        {
                            timestampedValues.Add(timestampedValue);
                        }

                        // Several objects can match the same descriptor, for example one per tag,
                        // so the result can hold several pairs with the same descriptor.
                        result.Add(new KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>(descriptor, timestampedValues));
                    }
                }
            }
            // Values are returned in the device's time as built above, not converted to the HES
            // time zone.
            return result;
        }
    }
}
