/*
 * Extension that checks every value of a parameter and reports whether all pass, also returning
 * the failing ones.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.DataModel;

public static class ParameterExt
{
    public static bool IsValid(this Parameter self, out IEnumerable<ParameterValue> invalidValues)
    {
        // Materialised once, so the count and the returned list agree; no values means valid.
        var invalid = self.Values.Where(x => !x.IsValid(x.Value, out _)).ToList();
        var isValid = invalid.Count == 0;

        invalidValues = invalid;

        return isValid;
    }
}
