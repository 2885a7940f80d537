/*
 * Reads interval measurements from a DLMS meter for the requested descriptors over a time range
 * and returns them grouped per descriptor as timestamped sequences. The profile object is resolved
 * from the map under "DT_INTERVAL" and passed to CheckProfileIntegrationInterval with the
 * requested period before any data is read. The column set comes from the device's capture
 * objects, or from every mapped capture of the requested physical types if that read fails, plus
 * Register entries taken from the version-specific profile configuration. Each buffer row is split
 * into a timestamp, a status from Data columns and values from Register columns, and each map
 * object is then matched back to a descriptor by physical type.
 */
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Gurux.DLMS;
using Gurux.DLMS.Objects;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

public partial class DlmsDeviceComm
{
    /// <summary>
    /// Each result entry comes from one map object that yielded at least one parsed value and
    /// matched a descriptor, so a descriptor whose values were absent from the buffer gets no
    /// entry.
    /// </summary>
    private async Task<List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> ReadMeasInterval(IEnumerable<MeasurementDescriptor> descriptors, PeriodType period, uint periodValue, DateTime dtStart, DateTime dtEnd, long timeZone, CancellationToken cancellationToken)
    {
        var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
        
        // This text is used only inside log and exception messages.
        var measDecr = GetMeasDescr(descriptors);
        
        #region Получаем объект из мапы

        // A missing profile mapping is thrown with the flag set to true, whereas an unexpected
        // read failure further down passes false.
        if (!this._mapPocess.DlmsMeasObjectByHes("DT_INTERVAL", null,
                out var dlmsMapObject))
        {
            throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"),
                measDecr), true);
        }

        var dlmsObject = dlmsMapObject.DlmsObjectInfo;

        #endregion
        
        await CheckProfileIntegrationInterval(dlmsObject, period, periodValue, cancellationToken);
        
        // Physical types are upper-cased so that they compare equal to the map tags and the
        // synthetic "PHT_" symbols built below.
        var physTypes = descriptors.Select(s => s.PhysType).Distinct().Select(s => s.ToUpper()).ToList();

        var attributeAvailableValues = new HashSet<MapObject>();
        
        // The first configuration entry is chosen if any version key has the same Spodes value and
        // lists the device type. If none matches, the default tuple has a null symbol map and the
        // set stays empty. Each symbol pair becomes a Register map object that reads attribute 2
        // as Float32.
        if (_mapPocess.DlmsObjectByHes("ST_PROFILE_CONFIGURATION")?.DlmsObjectInfo.AttributeAvailableValues is List<(Dictionary<DlmsVersion, string[]> versionAv, Dictionary<string, string> symbolAv)> valuesAv)
        {
            attributeAvailableValues = valuesAv.FirstOrDefault(w =>
                w.versionAv.Any(s => s.Key.Spodes == _version.Spodes && s.Value.Contains(_version.DeviceType)))
                .symbolAv?
                .Select(s => new MapObject($"PHT_{s.Key.ToUpper()}", new MapObject.MeasTag($"PHT_{s.Key.ToUpper()}", ""))
                {
                    DlmsObjectInfo = new(s.Value, Gurux.DLMS.Enums.ObjectType.Register,
                        MapObject.IndexType.Attribute, 2, Gurux.DLMS.Enums.DataType.Float32,
                        null,
                        null)
                }).ToHashSet() ?? new HashSet<MapObject>();


        }

        var dlmsCaptures = new HashSet<MapObject>();

        bool readCaptures = false;
        try
        {
            // The default token is passed here, so the caller's cancellation does not interrupt
            // the capture read, although cancellation from inside it is rethrown.
            if (await this._dlms.ReadProfileGenericCaptureObjects(dlmsObject.LogicalName,
                    default) is { } profGenCapObjObj
                && profGenCapObjObj is List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> capt)
            {
                if (capt != null)
                {
                    // A mapped capture is kept only if its logical name is among the device's
                    // captured objects and its tag's physical type was requested.
                    dlmsCaptures = _mapPocess.MapObjectsCaptures.Where(w =>
                            capt.Select(s => s.Key.LogicalName).Contains(w.DlmsObjectInfo.LogicalName)
                            && physTypes.Contains(((MapObject.MeasTag)w.SymbolObject).PhysType)).ToHashSet();
                    readCaptures = true;
                }
            }
            
        }
        catch(UnsupportedDataException ex)
        {
            _runtime.LogError(string.Format(GetLocalizedString("Log_CapturesReadError"), ex.Message));
        }
        catch(OperationCanceledException)
        {
            throw;
        }
        catch(Exception ex)
        {
            _runtime.LogError(string.Format(GetLocalizedString("Log_CapturesReadError"), ex.Message));
        }

        // If the capture read failed or returned another shape, every mapped capture of the
        // requested physical types is used instead.
        if (!readCaptures)
        {
            dlmsCaptures = _mapPocess.MapObjectsCaptures.Where(w =>
                            physTypes.Contains(((MapObject.MeasTag)w.SymbolObject).PhysType)).ToHashSet();
        }


        // Synthetic entries are kept only where their Symbol equals one of the upper-cased
        // physical types.
        var captures = attributeAvailableValues.Where(w => physTypes.Contains(w.Symbol)).ToHashSet();

        dlmsCaptures = dlmsCaptures.Union(captures).ToHashSet();


        object[] data = null;

        
        try
        {
            data = await this._dlms.ReadProfileGeneric(dlmsObject.LogicalName, dtStart, dtEnd, cancellationToken, true); 
        }
        catch (UnsupportedDataException e)
        {
            _runtime.LogError(string.Format(GetLocalizedString("Log_MeasReadError"), measDecr,e.Message)); 

            // An unsupported-data error keeps its original continuation flag, and any other
            // failure is rewrapped with false.
            throw new UnsupportedDataException("Не удалось запросить интервальные измерения " + e.Message, e.CanContinueExecute);
        }
        catch(OperationCanceledException)
        {
            throw;
        }
        catch (Exception e)
        {
            throw new UnsupportedDataException("Не удалось запросить интервальные измерения " + e.Message, false);
        }
        

        if(!data.Any())
        {
            throw new UnsupportedDataException(GetLocalizedString("Log_RecordsAbsent"), true);
        }

        // Element 0 is the column header and element 1 holds the rows, and column i of each row
        // belongs to header[i].
        var header = data[0] as List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>;

        var resultTable = data[1] as object[][];

        if (header == null || resultTable == null)
        {
            throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_MeasReadError"),
                measDecr,string.Empty), true);
        }

        var measValues = new Dictionary<MapObject, Dictionary<DateTimeOffset, (double, uint)>>();


        foreach (var block in resultTable)
        {
            // A row whose first column is null fails the pattern and is skipped entirely.
            if ((GXDateTime)block[0] is { } date)
            {
                var dtOffset = date.Value;

                var dtOffsetTimeZone = ConvertDateTimeOffsetUsingOffset(dtOffset, timeZone); 

                // Status restarts for each row, and a Data column affects only the Register
                // columns after it. For a row [time, "4", A, B], both A and B are stored with
                // status 4.
                uint status = GetStartStatus("DT_INTERVAL");
                for (int i = 1; i < block.Length; i++)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    var val = block[i];
                    var capture = header[i];
                    if (capture.Key.ObjectType == Gurux.DLMS.Enums.ObjectType.Data)
                    {
                        if (val != null)
                        {
                            // If parsing fails, TryParse leaves status at 0 rather than at the
                            // previous value.
                            _ = uint.TryParse(val.ToString(), out status);
                        }
                    }
                    else
                    if (capture.Key.ObjectType == Gurux.DLMS.Enums.ObjectType.Register)
                    {
                        var symbol = dlmsCaptures
                            .FirstOrDefault(s => s.DlmsObjectInfo.LogicalName == capture.Key.LogicalName && physTypes.Contains(((MapObject.MeasTag)s.SymbolObject).PhysType));

                        if(symbol != null)
                        {
                            // Null or non-numeric cells are dropped without an error.
                            if(double.TryParse(val?.ToString(), out var value))
                            {
                                if (measValues.ContainsKey(symbol))
                                {
                                    var values = measValues[symbol];

                                    // Two rows that map to the same shifted timestamp are merged
                                    // by HandlingDuplicateValues, which receives the stored pair
                                    // together with the new value and status.
                                    if (values.ContainsKey(dtOffsetTimeZone))
                                    {
                                        values[dtOffsetTimeZone] = HandlingDuplicateValues("DT_INTERVAL",
                                            values[dtOffsetTimeZone], value, status);

                                    }
                                    else
                                        values.Add(dtOffsetTimeZone, (value,status));
                                }
                                else
                                    measValues.Add(symbol, new Dictionary<DateTimeOffset, (double,uint)> { { dtOffsetTimeZone, (value, status) } });
                            }
                        }
                    }
                }
            }
        }

        foreach (var measeu in measValues)
        {
            var measDescr = measeu.Key;

            var values = measeu.Value;

            // The first descriptor whose upper-cased physical type equals the tag's is used. Map
            // objects with no matching descriptor are discarded.
            var measDescruptor = descriptors.FirstOrDefault(s => s.PhysType.ToUpper() == ((MapObject.MeasTag)measDescr.SymbolObject).PhysType);

            if(measDescruptor != default)
            {
                // The stored raw status is turned into a measurement state, and the sequence
                // follows the dictionary's enumeration order.
                var timestampData = values.Select(s => new TimestampData<Measurement>(s.Key, new Measurement(s.Value.Item1, GetMeasState("DT_INTERVAL", s.Value.Item2))));

                var timestampSeq = new TimestampSequence<Measurement>();    

                foreach(var tdm in timestampData)
                {
                    timestampSeq.Add(tdm);
                }

                result.Add(new KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>(measDescruptor,
                    timestampSeq));
            }
                
        }


        return result;
    } 
}
