/*
 * Reads one profile-generic object from the meter over a time window and turns its rows into a
 * timestamp sequence of measurements for each requested descriptor. The mapping process picks
 * which profile to read for the period and links each captured register to a known tag, which is
 * then matched to a descriptor. Status columns in a row set the state for the register values that
 * follow them. Values for one descriptor that land on the same timestamp are merged. A descriptor
 * appears in the result only if it received at least one value.
 */
using Oblatia.Cloud.Primitives.Common;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.MapProcess;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

public partial class DlmsDeviceComm : Device, IDlmsDevice
{
	#region ReadMeasIntegral

	/// <summary>
	/// Throws UnsupportedDataException when no profile is mapped for the period, the read fails,
	/// nothing is returned, or the reply lacks capture objects or rows. Cancellation propagates
	/// unchanged.
	/// </summary>
	private async Task<List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> ReadMeasIntegral(
		IEnumerable<MeasurementDescriptor> descriptors,
		PeriodType period,
		DateTime dtStart,
		DateTime dtEnd,
		long timeZone,
		CancellationToken cancellationToken)
	{
		var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();

		//Определние кода энергии
		var descriptorPhysTypeTags = descriptors.Where(w => w.PeriodValue == 1U).ToList();

		// The descriptor text is used only in log and error messages.
		var measDecr = GetMeasDescr(descriptors);

		//Получить интегральные данные
		if (!_mapPocess.DlmsMeasObjectByHes("DT_INTEGRAL", period, out var objMap))
		{
			throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), measDecr));
		}

		var dltObject = objMap.DlmsObjectInfo;

		object[] resProf;
		try
		{
			resProf = await _dlms.ReadProfileGeneric(dltObject.LogicalName, dtStart, dtEnd, cancellationToken, true);
		}
		catch (UnsupportedDataException E)
		{
			_runtime.LogError(string.Format(GetLocalizedString("Log_MeasReadError"), measDecr, E.Message));
			// A device-reported unsupported-data error keeps its CanContinueExecute flag.
			throw new UnsupportedDataException("Не удалось запросить интегральные измерения " + E.Message, E.CanContinueExecute);
		}
		catch (OperationCanceledException)
		{
			throw;
		}
		catch (Exception E)
		{
			// Any other failure is wrapped with CanContinueExecute set to false.
			throw new UnsupportedDataException("Не удалось запросить интегральные измерения " + E.Message, false);
		}

		if (!resProf.Any())
		{
			throw new UnsupportedDataException(GetLocalizedString("Log_RecordsAbsent"));
		}

		// Element 0 of the reply holds the capture objects and element 1 the rows. Column i of a
		// row belongs to captureObjects[i], and column 0 is the timestamp.
		var captureObjects = resProf[0] as List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>;
		var daryData = resProf[1] as object[][];

		if (captureObjects is null || daryData is null)
		{
			throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_MeasReadError"), measDecr, string.Empty));
		}

		var tmpData = new Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, uint)>>();

		foreach (var row in daryData)
		{
			var dt = (GXDateTime)row[0];
			if (dt is null) continue;
			var dtDateTimeSys = dt.Value;
			// Rows are filtered against the same inclusive bounds, so records outside the window
			// are dropped.
			if (dtDateTimeSys < dtStart || dtDateTimeSys > dtEnd) continue;
			var curDateTimeSys = ConvertDateTimeOffsetUsingOffset(dtDateTimeSys, timeZone);
			// Status is reset for each row, so a status read in one row never carries into the
			// next.
			var pStatus = GetStartStatus("DT_INTEGRAL");

			for (var i = 1; i < row.Length; i++)
			{
				cancellationToken.ThrowIfCancellationRequested();

				var val = row[i];
				var capture = captureObjects[i];

				if (capture.Key.ObjectType == ObjectType.Data)
				{
					// A status column applies only to the register columns after it in the same
					// row. If its text is not an unsigned integer, TryParse sets pStatus to 0.
					if (val != null) uint.TryParse(val.ToString(), out pStatus);
				}

				else if (capture.Key.ObjectType == ObjectType.Register)
				{
					//Определяем соответствие захваченного объекта с изветными объектами
					var mapCaptObject = _mapPocess.MapObjectsCaptures.Select(s => new
					{
						s.DlmsObjectInfo.LogicalName,
						SysTagName = (MapObject.MeasTag)s.SymbolObject
					}).FirstOrDefault(s => s.LogicalName == capture.Key.LogicalName);

					if (mapCaptObject == null) continue;

					// A descriptor matches when its physical type is equal and either the mapped
					// tag value is empty, in which case the first descriptor of that type wins, or
					// the value equals the descriptor's first tag value.
					var measurementDescriptor = descriptorPhysTypeTags.Where(w => w.PhysType == mapCaptObject.SysTagName.PhysType && (string.IsNullOrEmpty(mapCaptObject.SysTagName.TagValue) || w.Tags.FirstOrDefault().Value == mapCaptObject.SysTagName.TagValue)).FirstOrDefault();

					if (measurementDescriptor == null) continue;

					// Null or non-numeric register values are skipped without an error.
					if (val is null || !double.TryParse(val.ToString(), out double dVal)) continue;

					if (tmpData.ContainsKey(measurementDescriptor))
					{
						var dct = tmpData[measurementDescriptor];
						if (dct.ContainsKey(curDateTimeSys))
						{
							// When two rows convert to the same timestamp for one descriptor,
							// HandlingDuplicateValues combines the stored pair with the new value
							// and status instead of the later row overwriting the earlier one.
							dct[curDateTimeSys] = HandlingDuplicateValues("DT_INTEGRAL", dct[curDateTimeSys], dVal, pStatus);
						}
						else
						{
							dct.Add(curDateTimeSys, (dVal, pStatus));
						}
					}
					else
					{
						tmpData.Add(measurementDescriptor, new Dictionary<DateTimeOffset, (double, uint)> { { curDateTimeSys, (dVal, pStatus) } });
					}
				}
			}
		}


		foreach (var tag in tmpData)
		{
			var resParName = tag.Key;
			// The raw status kept with each value is converted into a measurement state only at
			// this point.
			var timeSequence = tag.Value.Select(s => new TimestampData<Measurement>(s.Key, new Measurement(s.Value.Item1, GetMeasState("DT_INTEGRAL", s.Value.Item2))));
			var newTimeSequence = new TimestampSequence<Measurement>();
			foreach (var kv in timeSequence)
			{
				newTimeSequence.Add(kv);
			}

			result.Add(new KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>(resParName, newTimeSequence));
		}

		return result;
	}
	#endregion
}
