/*
 * Identifies a device state by its symbol, which defaults to empty.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class StateDescriptor
{
    public string StateSymbol { get; set; } = string.Empty;
}
