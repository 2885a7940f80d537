/*
 * Picks the formatter for a parameter's value-format string by asking each formatter in a fixed
 * order and taking the first one that accepts it.
 */
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading.ValueFormatters;

public sealed class EventParameterFormattersRegistry
{
    private readonly IReadOnlyList<IEventParameterValueFormatter> _foramatters;
    
    public EventParameterFormattersRegistry(ICEStringLocalizer localizer)
    {
        // Order matters: strings that start with BIT_FLAGS_ADT also start with BIT_FLAGS, so the
        // ADT formatter must stay ahead of the plain one.
        _foramatters =
        [
            new EventParameterValueSymbolFormatter(localizer),
            new BitFlagsADTFormatter(localizer),
            new BitFlagsFormatter(localizer),
            new DateTimeToFormatter(),
            new ArrayDictionaryFormatter(localizer),
            new InterfaceTypeFormatter(localizer),
            new NullFormatter()
        ];
    }

    public IEventParameterValueFormatter GetFormatter(string symbol)
    {
        // Returns null if no formatter accepts the string.
        return _foramatters.FirstOrDefault(formatter => formatter.CanHandle(symbol));
    }
}
