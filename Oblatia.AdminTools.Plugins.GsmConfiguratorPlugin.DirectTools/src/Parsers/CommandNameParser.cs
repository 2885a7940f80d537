/*
 * Pulls command entries out of multi-line text. Each non-empty line is trimmed, and lines that
 * start with "*", "CRC=" or "CrcOutSms" are skipped. A line counts only if it begins with a
 * letter, followed by letters or digits and then "=" or "#". Null or blank input gives an empty
 * list.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Parsers
{
    public class CommandNameParser
    {
        public List<string> ExtractCommandsNamesValues(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return new List<string>();
            }

            List<string> commandName = new List<string>();
            string[] lines = message.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                string trimmedLine = line.Trim();
                if (trimmedLine.StartsWith("*") || trimmedLine.StartsWith("CRC=")|| trimmedLine.StartsWith("CrcOutSms"))
                {
                    continue;
                }
                Match match = Regex.Match(trimmedLine, @"^([A-Za-z][A-Za-z0-9]*)[=#]");
                if (match.Success)
                {
                    var str = trimmedLine;
                    if (str.EndsWith(";")) str = trimmedLine.TrimEnd(';');
                    // For "Apn=internet;" the entry is "Apn=internet". For "Reset#..." only
                    // "Reset" is kept, because the whole match then contains "#".
                    if (match.Groups[0].Value.Contains("#")) str = match.Groups[1].Value;
                    commandName.Add(str);
                }              
            }
            return commandName;
        }
    }
}
