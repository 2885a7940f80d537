using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// 32-bit system address of a device written as four dot-separated bytes, most significant
/// first, e.g. "0.0.1.2" is 258.
/// </summary>
public readonly record struct SystemAddress(uint Address)
{
    public static SystemAddress Parse(string text) =>
        TryParse(text, out var result) ? result : throw new FormatException($"Invalid system address '{text}'");

    public static bool TryParse(string? text, out SystemAddress result)
    {
        result = default;
        // Null, or any count of parts but four, fails; outer spaces are trimmed.
        var parts = text?.Trim().Split('.');
        if (parts is not { Length: 4 }) return false;
        uint address = 0;
        foreach (var part in parts)
        {
            // NumberStyles.None: digits only, no sign or spaces, and 0 to 255.
            if (!byte.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out var b)) return false;
            address = (address << 8) | b;
        }
        result = new SystemAddress(address);
        return true;
    }

    public override string ToString() =>
        $"{Address >> 24}.{(Address >> 16) & 0xFF}.{(Address >> 8) & 0xFF}.{Address & 0xFF}";
}
