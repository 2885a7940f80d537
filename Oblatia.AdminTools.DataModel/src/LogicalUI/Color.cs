namespace Oblatia.AdminTools.DataModel.AbstractUI;

public readonly struct Color
{
    public readonly byte R;
    public readonly byte G;
    public readonly byte B;
    /// <summary>
    /// default(Color) ignores this initializer, so its alpha is 0.
    /// </summary>
    public readonly byte A = 255;

    public Color(byte r, byte g, byte b, byte a = 255)
    {
        R = r;
        G = g;
        B = b;
        A = a;
    }

    /// <summary>
    /// Accepts "RRGGBB" or "AARRGGBB", with or without '#'. The alpha comes first in the 8-digit
    /// form.
    /// </summary>
    public Color(string hex)
    {
        var temp = hex.Replace("#", "");
        if(temp.Length != 6 && temp.Length != 8)
            throw new FormatException("Invalid color format");
        byte [] header = new byte[4];
        header[0] = 255;
        // Six digits start filling at index 1 and leave alpha at 255. For example, "#FF8000" gives
        // A=255, R=255, G=128, B=0.
        int offset = temp.Length == 6 ? 1 : 0;
        for (int i = 0; i < hex.Length - 1; i += 2)
        {
            string s = temp.Substring(i, 2);
            header[offset++] = Convert.ToByte(s, 16);
        }

        R = header[1];
        G = header[2];
        B = header[3];
        A = header[0];
    }

    public static implicit operator Color(string hex) => new(hex);

}
