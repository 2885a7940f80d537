/*
 * Holds six integers read from a delimited text record and writes them back as comma-separated
 * text. Two parsers differ in which characters split the text, how many fields they need and how
 * they fail. CreateScsdNotStrong keeps only digits, needs five fields, defaults the sixth to 1 and
 * returns null on bad input. CreateScsd splits on whitespace, control characters, comma, period
 * and characters 123 to 255, needs six fields and throws when one will not parse. ToString emits
 * the comma format, and IsMeterTypeValid checks V2 against a meter type.
 */
using System;
using System.Collections.Generic;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
    /// <summary>
    /// Plain mutable holder: V0 to V5 are set only through the constructors or the setters, and
    /// nothing checks their ranges.
    /// </summary>
    public class Scsd
    {
        public int V0
        {
            get;
            set;
        }

        public int V1
        {
            get;
            set;
        }

        public int V2
        {
            get;
            set;
        }

        public int V3
        {
            get;
            set;
        }

        public int V4
        {
            get;
            set;
        }

        public int V5
        {
            get;
            set;
        }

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

        /// <summary>
        /// Lenient parse: for example, "12;34;567;8;9" splits on ';' into five tokens and gives
        /// Scsd(12,34,567,8,9,1); fewer than five tokens, or any of the first five not parsing,
        /// gives null.
        /// </summary>
        public static Scsd? CreateScsdNotStrong(string str)
        {
            List<char> separators = new List<char>(0x20);
            // Characters 1 to 47 and 58 to 255 are separators, so below 256 only the digits
            // survive; '-' is one of them, so "-5" reads as 5, while character 0 and characters
            // above 255 stay inside tokens and make TryParse fail.
            for (int i = 1; i < 48; i++)
            {
                separators.Add((char)i);
            }

            for (int i = 58; i <= 255; i++)
            {
                separators.Add((char)i);
            }

            int v5 = 1;
            string[] tokens = str.Split(separators.ToArray(), StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length > 5)
            {
                // A failed parse of the sixth token leaves v5 at 0, not 1, so the default of 1
                // applies only when there are just five tokens.
                int.TryParse(tokens[5], out v5);
            }

            if (tokens.Length > 4)
            {
                if (!(int.TryParse(tokens[0], out var v0) && int.TryParse(tokens[1], out var v1) && int.TryParse(tokens[2], out var v2) && int.TryParse(tokens[3], out var v3) && int.TryParse(tokens[4], out var v4)))
                {
                    return null;
                }

                return new Scsd(v0, v1, v2, v3, v4, v5);
            }

            return null;
        }

        /// <summary>
        /// Strict parse: "1,2,3,4,5,6" gives Scsd(1,2,3,4,5,6), tokens past the sixth are ignored,
        /// and fewer than six tokens give null instead of an exception.
        /// </summary>
        public static Scsd? CreateScsd(string str)
        {
            List<char> separators = new List<char>(0x20);
            // Letters, '-' and ';' are not separators: "-5" parses as -5, while "a1,2,3,4,5,6"
            // still yields six tokens, and the first one fails, which throws.
            for (int i = 1; i <= 32; i++)
            {
                separators.Add((char)i);
            }

            separators.Add(',');
            separators.Add('.');
            for (int i = 123; i <= 255; i++)
            {
                separators.Add((char)i);
            }

            string[] tokens = str.Split(separators.ToArray(), StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length > 5)
            {
                if (!(int.TryParse(tokens[0], out var v0) && int.TryParse(tokens[1], out var v1) && int.TryParse(tokens[2], out var v2) && int.TryParse(tokens[3], out var v3) && int.TryParse(tokens[4], out var v4) && int.TryParse(tokens[5], out var v5)))
                {
                    throw new Exception("Ошибка в строке СКОП. Невозможно распарсить значение");
                }

                return new Scsd(v0, v1, v2, v3, v4, v5);
            }

            return null;
        }

        public override string ToString()
        {
            // Writes the same comma format that CreateScsd splits on, so Scsd(1,2,3,4,5,6) becomes
            // "1,2,3,4,5,6" and parses back to equal values.
            return string.Format("{0},{1},{2},{3},{4},{5}", new object[6] { V0, V1, V2, V3, V4, V5 });
        }

        /// <summary>
        /// Below 1000, the meter type is a prefix of V2's decade: meterType 42 accepts V2 from 420
        /// to 429. From 1000 up, V2 must equal the type exactly.
        /// </summary>
        public bool IsMeterTypeValid(int meterType)
        {
            if (meterType < 1000)
            {
                if (V2 >= meterType * 10)
                {
                    return V2 <= meterType * 10 + 9;
                }

                return false;
            }

            return V2 == meterType;
        }
    }
}
