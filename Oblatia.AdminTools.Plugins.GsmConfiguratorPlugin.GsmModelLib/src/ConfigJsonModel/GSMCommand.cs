/*
 * Builds the hex text of a command message in a fixed order: 01, each password character as two
 * hex digits, 02, the constant 2F, the command's header byte, a four-hex-digit parameter, then 17
 * and 03. The three GetSmsText overloads differ only in the parameter: none writes FFFF, a ushort
 * is formatted with X4, and a string is checked by TestHexString and then copied unchanged.
 */
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    public class GsmCommand
    {
        /// <summary>
        /// Always written right after the 02 marker and before CommandHeader, in every overload.
        /// </summary>
        private const string MainCommandHeader = "2F";

        public byte CommandHeader { get; set; }

        public string CommandSymbol { get; set; }

        public Dictionary<string, string> CommandName { get; set; } = [];

        /// <summary>
        /// With no parameter the four parameter digits are FFFF, e.g. password "12", header 0x05
        /// gives "013132022F05FFFF1703".
        /// </summary>
        public string GetSmsText(string password)
        {
            System.Text.StringBuilder t_com = new System.Text.StringBuilder();
            t_com.Append("01");
            foreach (char ch in password)
            {
                // Convert.ToByte(char) throws OverflowException for characters above 255, so the
                // password must be single-byte characters; an empty password adds nothing between
                // 01 and 02.
                t_com.Append(System.Convert.ToByte(ch).ToString("X2"));
            }
            t_com.Append("02");
            t_com.Append(MainCommandHeader);
            t_com.Append(CommandHeader.ToString("X2"));
            t_com.Append("FFFF");
            t_com.Append("17");
            t_com.Append("03");
            return t_com.ToString();
        }

        /// <summary>
        /// Throws ArgumentException unless Parameter is exactly four hex digits. Lowercase digits
        /// pass the check and stay lowercase in the output.
        /// </summary>
        public string GetSmsText(string password, string Parameter)
        {
            if (!TestHexString(Parameter))
                throw new System.ArgumentException();
            System.Text.StringBuilder t_com = new System.Text.StringBuilder();
            t_com.Append("01");
            foreach (char ch in password)
            {
                t_com.Append(System.Convert.ToByte(ch).ToString("X2"));
            }
            t_com.Append("02");
            t_com.Append(MainCommandHeader);
            t_com.Append(CommandHeader.ToString("X2"));
            // Parameter is already validated as four characters, so the frame keeps the same
            // length as the other overloads.
            t_com.Append(Parameter);
            t_com.Append("17");
            t_com.Append("03");
            return t_com.ToString();
        }

        /// <summary>
        /// X4 pads to four uppercase digits, e.g. password "12", header 0x05, Parameter 10 gives
        /// "013132022F05000A1703".
        /// </summary>
        public string GetSmsText(string password, ushort Parameter)
        {
            System.Text.StringBuilder t_com = new System.Text.StringBuilder();
            t_com.Append("01");
            foreach (char ch in password)
            {
                t_com.Append(System.Convert.ToByte(ch).ToString("X2"));
            }
            t_com.Append("02");
            t_com.Append(MainCommandHeader);
            t_com.Append(CommandHeader.ToString("X2"));
            t_com.Append(Parameter.ToString("X4"));
            t_com.Append("17");
            t_com.Append("03");
            return t_com.ToString();
        }

        /// <summary>
        /// True only for a four-character string made solely of 0-9, A-F or a-f, e.g. "12aF"
        /// passes, "12G0" and "123" fail.
        /// </summary>
        private static bool TestHexString(string hex)
        {
            if (hex.Length != 4)
            {
                return false;
            }

            // The pattern matches any non-hex character, so no match means every character is a
            // hex digit.
            return new Regex(@"[^A-Fa-f0-9]").IsMatch(hex) == false;
        }
    }
}
