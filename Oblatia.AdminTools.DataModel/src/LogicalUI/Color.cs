/*
 * Immutable RGBA color built from bytes or from hex text, with an implicit conversion from string.
 * Six hex digits give RGB with alpha 255. Eight digits are read alpha first, so "80FF0000" gives
 * A=128, R=255, G=0, B=0.
 */
namespace Oblatia.AdminTools.DataModel.AbstractUI;

public readonly struct Color
{
    public readonly byte R;
    public readonly byte G;
    public readonly byte B;
    public readonly byte A = 255;

    public Color(byte r, byte g, byte b, byte a = 255)
    {
        R = r;
        G = g;
        B = b;
        A = a;
    }

    public Color(string hex)
    {
        var digits = hex.Replace("#", "");
        if(digits.Length != 6 && digits.Length != 8)
            throw new FormatException("Invalid color format");
        byte [] argb = new byte[4];
        argb[0] = 255;
        // With six digits the writes start at index 1, so argb[0] keeps the preset alpha of 255.
        int offset = digits.Length == 6 ? 1 : 0;
        for (int i = 0; i < hex.Length - 1; i += 2)
        {
            string hexByte = digits.Substring(i, 2);
            argb[offset++] = Convert.ToByte(hexByte, 16);
        }

        R = argb[1];
        G = argb[2];
        B = argb[3];
        A = argb[0];
    }

    public static implicit operator Color(string hex) => new(hex);

}
