/*
 * Offers a state symbol and its value to each handler in order and stops at the first one that
 * reports it handled them; a handler that throws is skipped and the next one is tried.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Libs.CEDevice.Injection;

public sealed class InjectStateStrategy: IInjectStateStrategy
{
	public required IEnumerable<StateInjectHandler> StateHandlers { get; init; }

	public void Inject(StateDescriptor state, string value)
	{
		foreach (var handler in StateHandlers)
		{
			try
			{
				var handled = handler.TryHandle(state.StateSymbol, value);

				if (handled)
					break;
			}
			catch (Exception)
			{
			}
		}
	}
}
