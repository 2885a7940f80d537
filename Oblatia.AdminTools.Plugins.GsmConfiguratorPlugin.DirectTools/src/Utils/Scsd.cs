/*
 * Holds six integers parsed from a number string, formats them back as comma-separated text, and
 * checks a meter type against V2. CreateScsdNotStrong splits on every character code 1-255 except
 * the digits and defaults the sixth value. CreateScsd splits only on control characters, space,
 * comma, period and codes 123-255, and it needs all six values.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;

public class Scsd
{
    public int V0 { get; set; }

    public int V1 { get; set; }

    public int V2 { get; set; }

    public int V3 { get; set; }

    public int V4 { get; set; }

    public int V5 { get; set; }

    public Scsd()
    {
        V0 = 0;
        V1 = 0;
        V2 = 0;
        V3 = 0;
        V4 = 0;
        V5 = 0;
    }

    public Scsd(int v0, int v1, int v2, int v3, int v4, int v5)
    {
        V0 = v0;
        V1 = v1;
        V2 = v2;
        V3 = v3;
        V4 = v4;
        V5 = v5;
    }

    public static Scsd? CreateScsdNotStrong(string str)
    {
        int result;
        int result2;
        int result3;
        int result4;
        int result5;
        var source = new List<char>(32);
        // Separators are codes 1-47 and 58-255, so tokens are digit runs and a minus sign is
        // dropped. For example, "a1-2 3;4,5" gives 1,2,3,4,5 with V5 defaulting to 1. A sixth
        // token that fails to parse sets V5 to 0, since TryParse zeroes its output.
        for (int i = 1; i < 48; i++)
        {
            source.Add((char)i);
        }

        for (int j = 58; j <= 255; j++)
        {
            source.Add((char)j);
        }

        int result6 = 1;
        string[] array = str.Split(source.ToArray(), StringSplitOptions.RemoveEmptyEntries);
        if (array.Length > 5)
        {
            int.TryParse(array[5], out result6);
        }

        if (array.Length > 4)
        {
            if (int.TryParse(array[0], out result) && int.TryParse(array[1], out result2) &&
                int.TryParse(array[2], out result3) && int.TryParse(array[3], out result4) &&
                int.TryParse(array[4], out result5))
            {
                return new Scsd(result, result2, result3, result4, result5, result6);
            }

            return null;
        }

        return null;
    }

    public static Scsd? CreateScsd(string str)
    {
        int result;
        int result2;
        int result3;
        int result4;
        int result5;
        int result6;
        var source = new List<char>(32);
        for (int i = 1; i <= 32; i++)
        {
            source.Add((char)i);
        }

        source.Add(',');
        source.Add('.');
        for (int j = 123; j <= 255; j++)
        {
            source.Add((char)j);
        }

        // Letters and signs stay inside tokens, so "1,2,-3,4,5,6" gives V2 = -3. "1;2,3,4,5,6" has
        // only five tokens and returns null. Six tokens with one that will not parse throw, and
        // tokens past the sixth are ignored.
        string[] array = str.Split(source.ToArray(), StringSplitOptions.RemoveEmptyEntries);
        if (array.Length > 5)
        {
            if (int.TryParse(array[0], out result) &&
                int.TryParse(array[1], out result2) &&
                int.TryParse(array[2], out result3) &&
                int.TryParse(array[3], out result4) &&
                int.TryParse(array[4], out result5) &&
                int.TryParse(array[5], out result6))
            {
                return new Scsd(result, result2, result3, result4, result5, result6);
            }

            throw new Exception("Ошибка в строке СКОП. Невозможно распарсить значение");
        }

        return null;
    }

    public override string ToString()
    {
        string format = "{0},{1},{2},{3},{4},{5}";
        object[] obj = new object[6] { V0, V1, V2, V3, V4, V5 };
        return string.Format(format, obj);
    }

    /// <summary>
    /// Types below 1000 accept any V2 from type*10 to type*10+9, so type 123 accepts 1230-1239.
    /// Larger types need an exact match.
    /// </summary>
    public bool IsMeterTypeValid(int meterType)
    {
        if (meterType < 1000)
        {
            return V2 >= meterType * 10 && V2 <= meterType * 10 + 9;
        }

        return V2 == meterType;
    }
}
