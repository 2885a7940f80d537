/*
 * Contract for applying a text value to a described state.
 */
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Libs.CEDevice.Injection;

public interface IInjectStateStrategy
{
	void Inject(StateDescriptor state, string value);
}
