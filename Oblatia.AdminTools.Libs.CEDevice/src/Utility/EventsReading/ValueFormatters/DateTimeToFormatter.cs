namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading.ValueFormatters
{
    public class DateTimeToFormatter : IEventParameterValueFormatter
    {
        public bool CanHandle(string symbol)
        {
            return symbol.StartsWith("DATETIME_TO");
        }

        public Func<string, string> Format(string value)
        {
            // The format argument is taken from inside the brackets. Only "LOCAL" converts; any
            // other argument formats the parsed time as is.
            var formatArg = value[("DATETIME_TO".Length + 1)..^1];
            return (s) =>
            {
                // Parsing uses the current culture. Text that is not a date is shown as it is.
                if (!DateTime.TryParse(s, out var utc))
                    return s;
                return formatArg == "LOCAL"
                    ? utc.ToLocalTime().ToString()
                    : utc.ToString();
            };
        }
    }
}
