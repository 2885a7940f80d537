/*
 * Fallback formatter that accepts every symbol and returns each value unchanged, so "42" stays
 * "42".
 */
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading.ValueFormatters;

public class NullFormatter : IEventParameterValueFormatter
{
    public bool CanHandle(string symbol) => true;
    public Func<string, string> Format(string value) => str => str;
}
