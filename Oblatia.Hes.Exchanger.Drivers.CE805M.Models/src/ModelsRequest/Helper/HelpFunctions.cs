/*
 * Encodes a string in code page 1251 into a fixed-size byte field for use in request payloads.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Helper;

public static class HelpFunctions
{
    public static IEnumerable<byte> GetSTRxBytes(string str, int count)
    {
        return GetBytesFromString(str, count);
    }

    private static List<byte> GetBytesFromString(string str, int count)
    {
        var outList = new List<byte>();
        outList.AddRange(UspdTypeConverter.Cp1251.GetBytes(str));
        var remainingPlace = count - outList.Count;
        // A shorter string is padded with zero bytes up to count, so "AB" with count 5 gives 41 42
        // 00 00 00.
        if (remainingPlace > 0)
            outList.AddRange(new byte[remainingPlace]);
        if (remainingPlace < 0)
            outList.RemoveRange(count - 1, Math.Abs(remainingPlace));
        return outList;
    }
}
