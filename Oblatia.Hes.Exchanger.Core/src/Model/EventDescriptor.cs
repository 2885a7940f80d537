/*
 * Identifies an event type by its symbol, which defaults to empty.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class EventDescriptor
{
    public string EventTypeSymbol { get; set; } = string.Empty;
}
