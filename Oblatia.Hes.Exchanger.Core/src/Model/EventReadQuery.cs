/*
 * Read query for events of one type starting at LowBound, with HighBound optional.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class EventReadQuery : ReadQuery
{
    public DateTime LowBound { get; set; }
    public DateTime? HighBound { get; set; }
    public string EventTypeSymbol { get; set; } = string.Empty;
}
