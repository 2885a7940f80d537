/*
 * Helpers that let a script reach its slots and parameters by name, ignoring case, and turn
 * loosely typed parameter values into the type it asks for.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Scenarios
{
	public static class ScriptExtensions
	{
		public static async Task InvokeActionAsync(this IReadOnlyDictionary<string, ActionBase?> actionMap,
			string slotName, ScenarioContext ctx, CancellationToken ct = default)
		{
			if(string.IsNullOrWhiteSpace(slotName))
				throw new ArgumentNullException("Имя слота не может быть пустым");

			// The keys are scanned one by one, so the match ignores case whatever comparer the
			// dictionary uses. A missing or null slot only logs a warning and returns.
			string? key = actionMap.Keys.FirstOrDefault(k => k.Equals(slotName, StringComparison.OrdinalIgnoreCase));
			if (key == null || !actionMap.TryGetValue(key, out ActionBase? action) || action == null)
			{
				ctx.Logger?.LogWarning("Для слота '" + slotName + "' не задано действие.");
				return;
			}

			await action.ExecuteAsync(ctx, ct).ConfigureAwait(false);
		}

		public static ActionBase? GetActionByName(this IReadOnlyDictionary<string, ActionBase?> actionMap,
			string slotName)
		{
			if (string.IsNullOrWhiteSpace(slotName))
				throw new ArgumentNullException("Имя слота не может быть пустым");

			string? key = actionMap.Keys.FirstOrDefault(k => k.Equals(slotName, StringComparison.OrdinalIgnoreCase));
			if (key == null || !actionMap.TryGetValue(key, out ActionBase? action) || action == null)
				return null;

			return action;
		}

		/// <summary>
		/// A missing name yields default(T) instead of throwing; a name that is present goes
		/// through ConvertTo.
		/// </summary>
		public static T? GetParam<T>(this IReadOnlyDictionary<string, object?> parameters, string name)
		{
			if (string.IsNullOrWhiteSpace(name))
				throw new ArgumentNullException("Имя параметра не может быть пустым");

			string? key = parameters.Keys.FirstOrDefault(k => k.Equals(name, StringComparison.OrdinalIgnoreCase));
			if (key == null)
				return default;

			return parameters[key].ConvertTo<T>();
		}

		public static T? ConvertTo<T>(this object? raw)
		{
			// Null becomes default for reference and nullable types: ConvertTo<int?>(null) is
			// null, but ConvertTo<int>(null) throws.
			if (raw is null)
				return default(T) is null
					? default
					: throw new InvalidCastException("Cannot convert null to non-nullable type.");

			Type targetType = typeof(T);
			Type nonNullableType = Nullable.GetUnderlyingType(targetType) ?? targetType;

			if (nonNullableType.IsInstanceOfType(raw))
				return (T)raw;

			if (nonNullableType.IsEnum)
			{
				// Enum names parse case-insensitively, and an int is converted to the enum's
				// underlying type before the cast.
				if (raw is string s && Enum.TryParse(nonNullableType, s, true, out object? enumValue))
					return (T)enumValue;

				if (raw is int)
					return (T)Convert.ChangeType(raw, Enum.GetUnderlyingType(nonNullableType));
			}

			try
			{
				// Handles IConvertible cases, such as the string "42" to the int 42; any failure
				// here falls back to a JSON round-trip.
				return (T)Convert.ChangeType(raw, nonNullableType);
			}
			catch
			{
				JsonSerializerOptions options = new()
				{
					PropertyNameCaseInsensitive = true,
				};

				// The fallback serializes the value and reads it back as the target type, with
				// case-insensitive property names and camelCase enum strings, so a dictionary or
				// JsonElement can become an object.
				options.Converters.Add(new JsonStringEnumConverter(JsonNamingPolicy.CamelCase));

				string json = JsonSerializer.Serialize(raw, options);
				object? converted = JsonSerializer.Deserialize(json, nonNullableType, options);

				if (converted == null)
					throw new InvalidCastException($"Cannot convert parameter value to {nonNullableType}.");

				return (T)converted;
			}
		}
	}
}
