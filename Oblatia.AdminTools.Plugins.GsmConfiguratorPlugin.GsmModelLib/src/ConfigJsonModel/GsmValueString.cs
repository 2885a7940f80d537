using System.Text;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// Text sent as its ASCII bytes and a closing 00 byte.
    /// </summary>
    public class GsmValueString : GsmValue
    {
        public GsmValueString()
        {
            MaxValue = 63;
        }

        public override string GetSmsText() => ToHex(Convert.ToString(Value) ?? "");

        public override void SetValue(ref List<byte> data) => Value = ReadString(ref data);

        internal static string ToHex(string text)
        {
            var sb = new StringBuilder();
            foreach (var b in Encoding.ASCII.GetBytes(text))
                sb.Append(b.ToString("X2"));
            return sb.Append("00").ToString();
        }

        /// <summary>
        /// Reads up to the 00 byte (taken too) or up to the parameter's end byte 17 (left in place).
        /// </summary>
        internal static string ReadString(ref List<byte> data)
        {
            var bytes = new List<byte>();
            while (data.Count > 0 && data[0] != 0 && data[0] != 23)
            {
                bytes.Add(data[0]);
                data.RemoveAt(0);
            }
            if (data.Count > 0 && data[0] == 0)
                data.RemoveAt(0);
            return Encoding.ASCII.GetString(bytes.ToArray());
        }
    }
}
