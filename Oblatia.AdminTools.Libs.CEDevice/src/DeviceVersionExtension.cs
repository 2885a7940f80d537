/*
 * Lets callers branch on a DeviceVersion's Symbol. IsVersion compares it, Switch runs the handler
 * stored under it or else the default, and Match returns that handler's result or the default's.
 */
namespace Oblatia.AdminTools.Libs.CEDevice
{
	using System;
	using System.Collections.Generic;
	using global::Oblatia.AdminTools.DataModel;

	public static class DeviceVersionExtension
	{
		public static bool IsVersion(this DeviceVersion version, string symbol)
		{
			return version.Symbol == symbol;
		}

		public static void Switch(
			this DeviceVersion version,
			Dictionary<string, Action> handlers,
			Action? defaultHandler = null)
		{
			if (handlers.TryGetValue(version.Symbol, out Action? handler))
			{
				// A key mapped to null runs nothing, and the default handler is not used either.
				handler?.Invoke();
			}
			else if (defaultHandler != null)
			{
				defaultHandler();
			}
		}

		public static T Match<T>(
			this DeviceVersion version,
			Dictionary<string, Func<T>> handlers,
			Func<T> defaultHandler)
			where T : class
		{
			if (handlers.TryGetValue(version.Symbol, out var handler))
			{
				return handler();
			}
			return defaultHandler();
		}
	}
}
