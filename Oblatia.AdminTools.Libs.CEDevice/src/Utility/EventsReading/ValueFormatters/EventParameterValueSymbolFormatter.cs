/*
 * Localizes enumerated parameter values for format strings that start with EPV_.
 */
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading.ValueFormatters
{
    public class EventParameterValueSymbolFormatter : IEventParameterValueFormatter
    {
        private ICEStringLocalizer _cep;

        public EventParameterValueSymbolFormatter(ICEStringLocalizer localizer)
        {
            _cep = localizer;
        }
        
        public bool CanHandle(string symbol)
        {
            return symbol.StartsWith("EPV_");
        }

        public Func<string, string> Format(string pSymbol)
        {
            return (s) =>
            {
                // The key is the whole format string, an underscore and the raw value, so format
                // EPV_STATE with value 3 looks up EPV_STATE_3.
                return _cep[pSymbol + "_" + s];
            };
        }
    }
}
