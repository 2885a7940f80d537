namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Classes;

// Этот класс предназначен для сокращения кол-ва операций при обращении в хешу
internal sealed class UtilsCustomHash
{
    /// <summary>
    /// FNV-1a over the UTF-16 chars; multiplication wraps modulo 2^32 in an unchecked context. A
    /// null string gives 0 and an empty string gives 2166136261.
    /// </summary>
    internal static uint ComputeStringHash(string s)
    {
        uint hash = default;

        if (s != null)
        {
            hash = 2166136261;

            for (int i = 0; i < s.Length; i++)
            {
                hash = (s[i] ^ hash) * 16777619;
            }
        }

        return hash;
    }
}
