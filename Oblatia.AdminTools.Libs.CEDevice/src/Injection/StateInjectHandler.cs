/*
 * Base for handlers that take a state symbol and its text value and report whether they applied
 * them. The default handler gets the configuration from a provider, finds the single parameter
 * tagged with that state key, and writes the text into that parameter's only value according to
 * its editor type.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Model;
using System.Globalization;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CEDevice.Injection;

public abstract class StateInjectHandler
{
	public abstract bool TryHandle(string stateSymbol, string value);

	public static StateInjectHandler CreateDefaultHandler(Func<CEDeviceConfiguration> configurationProvider) => new SimpleStateHandler
	{
		ConfigurationProvider = configurationProvider
	};

	/// <summary>
	/// Обработчик, который реализует перезапись значения параметра в конфигурации
	/// </summary>
	private class SimpleStateHandler : StateInjectHandler
	{
		public required Func<CEDeviceConfiguration> ConfigurationProvider
		{
			get;
			init;
		}

		private CEDeviceConfiguration Configuration
		{
			// The provider is invoked on every access, so each TryHandle reads whatever
			// configuration the provider returns at that moment.
			get => ConfigurationProvider.Invoke();
		}

		/// <summary>
		/// The value is applied only when exactly one parameter's type carries the meta attribute
		/// HES_STATE_KEY equal to stateSymbol, and that parameter has exactly one value. Zero or
		/// several matches return false.
		/// </summary>
		public override bool TryHandle(string stateSymbol, string value)
		{
			var parameters = Configuration.Parameters.Values
				.Where(x =>
				{
					// Attributes are read from each parameter's runtime type, so the tag must be
					// on the concrete parameter class.
					var modelMetaAttributes = x.GetType().GetCustomAttributes<AtMetaAttribute<string>>();
					var stateKeyAttr = modelMetaAttributes
					.FirstOrDefault(a => a.Key == "HES_STATE_KEY" && a.Value == stateSymbol);

					if (stateKeyAttr is null)
						return false;

					return true;
				})
				.ToArray();

			if (!parameters.Any())
				return false;

			if (parameters.Length > 1)
				return false;

			Parameter parameter = parameters[0];

			if (parameter.Values.Count != 1)
				return false;

			return TrySetValue(parameter.Values[0], value);


		}

		private bool TrySetValue(ParameterValue parameterValue, string value)
		{
			var editor = parameterValue.Editor;

			if (editor is null)
				return false;

			bool isSucceed = false;
			switch (editor.EditorsType)
			{
				case EditorsTypes.TextBox:
					switch (editor.EditorValueType)
					{
						case EditorValueType.String:
							parameterValue.Value = value;
							isSucceed = true;
							break;
						case EditorValueType.Int:
							// An unparsable number still counts as success: the value becomes null
							// and true is returned, which stops InjectStateStrategy from trying
							// further handlers.
							parameterValue.Value = long.TryParse(value, out var intVal) ? intVal : null;
							isSucceed = true;
							break;
						case EditorValueType.Real:
							// Invariant culture with the Float style: "1.5" and "-2e3" parse on
							// any system locale, but "1,5" does not.
							parameterValue.Value = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var realVal) ? realVal : null;
							isSucceed = true;
							break;
						default:
							break;
					}
					break;

				// Non-TextBox editors, and TextBox value types other than String, Int and Real,
				// leave the value untouched and return false.
				default:
					break;
			}

			return isSucceed;
		}
	}
}
