/*
 * Formatter chosen by symbol; Format returns a string-to-string function.
 */
namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading.ValueFormatters;

public interface IEventParameterValueFormatter
{
    bool CanHandle(string symbol);
    Func<string, string> Format(string value);
}
