/*
 * Converts a JSON element to a requested CLR type. For int, long and double it tries the
 * non-throwing getters, and a value that doesn't fit falls through to general deserialization of
 * the raw text. Decimal, bool, Guid and DateTime use the throwing getters instead.
 */
using System.Text.Json;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios;

public static class JsonElementExtensions
{
	public static object? ToObject(this JsonElement element, Type targetType)
	{
		if (targetType == typeof(int) && element.TryGetInt32(out int i))
			return i;

		if (targetType == typeof(long) && element.TryGetInt64(out long l))
			return l;

		if (targetType == typeof(double) && element.TryGetDouble(out double d))
			return d;

		if (targetType == typeof(decimal))
			return element.GetDecimal();

		if (targetType == typeof(bool))
			return element.GetBoolean();

		if (targetType == typeof(Guid))
			return element.GetGuid();

		if (targetType == typeof(DateTime))
			return element.GetDateTime();

		return JsonSerializer.Deserialize(element.GetRawText(), targetType);
	}
}
