/*
 * Sorts file names by the text left once the two given fragments are removed, treating that text
 * as a dotted version.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Oblatia.Hes.Exchanger.Drivers.Dlms;
internal class AssosiationFileNamesCompare : IComparer<string>
{
    string _xmlNameFirst;
    string _xmlNameLast;
    internal AssosiationFileNamesCompare(string xmlNameFirst, string xmlNameLast)
    {
        _xmlNameFirst = xmlNameFirst;
        _xmlNameLast = xmlNameLast;
    }

    public int Compare(string? s1, string? s2)
    {
        var left = GetVersion(s1);
        var right = GetVersion(s2);
        return string.Compare(left, right, true, CultureInfo.InvariantCulture);
    }

    private string GetVersion(string? s)
    {
        if (s == null)
        {
            return string.Empty;
        }
        var version = s.Replace(_xmlNameFirst, "").Replace(_xmlNameLast, "");
        // Each dot-separated part is left-padded to two digits so that text order matches numeric
        // order: "1.10" against "1.9" becomes "01.10" against "01.09", which puts 1.9 first.
        version = string.Join(".",
                        version.Split('.')
                          .Select(e => e.PadLeft(2, '0')));
        return version;
    }
}
