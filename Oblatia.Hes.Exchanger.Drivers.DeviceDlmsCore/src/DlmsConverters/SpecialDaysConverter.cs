/*
 * Converts a DLMS special days table to JSON and back. Reading maps each GXDLMSSpecialDay to a
 * SpecialDay and serializes the resulting SpecialDaysDTO. Writing takes a DTO or its JSON text,
 * validates it and builds a GXDLMSSpecialDaysTable. Both directions accept index 2 only and share
 * the CreateDate overloads that translate the year.
 */
using System.Text.Json;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters;

internal class SpecialDaysConverter : IDlmsStateConverterReaderWriter
{
	private const int ENTRIES_INDEX = 2;

	public string Parse(object input, int index, DataType dataType = DataType.None)
	{
		ArgumentNullException.ThrowIfNull(input, "input");
		ArgumentOutOfRangeException.ThrowIfNotEqual(index, 2, "index");
		SpecialDaysDTO dayActions = new SpecialDaysDTO(((from sd in (IEnumerable<GXDLMSSpecialDay>)input
			select new SpecialDay(CreateDate(sd.Date), sd.DayId))));
		return JsonSerializer.Serialize(dayActions);
	}

	object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
	{
		ArgumentNullException.ThrowIfNull(input, "input");
		ArgumentOutOfRangeException.ThrowIfNotEqual(index, 2, "index");
		SpecialDaysDTO specialDays = null;
		if (input is SpecialDaysDTO)
		{
			specialDays = (SpecialDaysDTO)input;
		}
		else
		{
			string text = input?.ToString();
			// Null text, or JSON that deserializes to null, leaves specialDays null, which
			// Validate turns into the "Empty special days" error.
			if (text != null && JsonSerializer.Deserialize<SpecialDaysDTO>(text) is SpecialDaysDTO specialDaysDTO)
			{
				specialDays = specialDaysDTO;
			}
		}
		Validate(specialDays);
		// Entries are numbered by list position starting at 1, so the third day gets Index 3
		// whatever its DayId.
		IEnumerable<GXDLMSSpecialDay> descriptors = specialDays.SpecialDays.Select((SpecialDay sd, int f) => new GXDLMSSpecialDay
		{
			Date = CreateDate(sd.Date),
			DayId = sd.DayId,
			Index = (ushort)(f + 1)
		});
		return new GXDLMSSpecialDaysTable
		{
			Entries = descriptors.ToArray()
		};
	}

	private static void Validate(SpecialDaysDTO? hesSpecialDays)
	{
		if (hesSpecialDays == null)
		{
			throw new UnsupportedDataException("Empty special days", isCritical: true);
		}
		foreach (SpecialDay day in hesSpecialDays.SpecialDays)
		{
			// Only non-positive DayId values are rejected; an empty list passes and yields an
			// empty table.
			if (day.DayId <= 0)
			{
				throw new UnsupportedDataException($"Invalid day id {day.DayId}", isCritical: true);
			}
		}
	}

	private static DateOnly CreateDate(GXDate gxDate)
	{
		// Years below 2000 become year 1, so a device date of 1999-05-01 reads as 0001-05-01.
		return new DateOnly(gxDate.Value.Year < 2000 ? 1 : gxDate.Value.Year, gxDate.Value.Month, gxDate.Value.Day);
	}

	private static GXDate CreateDate(DateOnly dateOnly)
	{
		// Year 1 is written as year 0, so the 0001-05-01 above goes back with year 0 rather than
		// 1999.
		return new GXDate((dateOnly.Year == DateTime.MinValue.Year) ? 0 : dateOnly.Year, dateOnly.Month, dateOnly.Day);
	}
}
