/*
 * A device event with its type symbol, fix time and parameters; unlike the symbol, EventParameters
 * starts as null.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class Event
{
    public string EventTypeSymbol { get; set; } = string.Empty;
    public DateTimeOffset FixDt { get; set; }
    public Dictionary<string, string> EventParameters { get; set; }
    
}
