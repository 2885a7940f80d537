// Stand-in for the Gurux DLMS library (not served here): hex and byte helpers (Gurux.Common.GXCommon; Gurux.DLMS.GXCommon for the static import).
using System.Text;

namespace Gurux.DLMS
{
    internal static class GXCommonCore
    {
        public static string ToHex(byte[] bytes, bool addSpace)
        {
            if (bytes == null || bytes.Length == 0) return string.Empty;
            var sb = new StringBuilder(bytes.Length * 3);
            foreach (byte b in bytes)
            {
                if (addSpace && sb.Length != 0) sb.Append(' ');
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        public static byte[] HexToBytes(string value)
        {
            if (string.IsNullOrEmpty(value)) return System.Array.Empty<byte>();
            var list = new List<byte>();
            int high = -1;
            foreach (char c in value)
            {
                int v = Uri.IsHexDigit(c) ? Convert.ToInt32(c.ToString(), 16) : -1;
                if (v < 0)
                {
                    if (high >= 0) { list.Add((byte)high); high = -1; }
                    continue;
                }
                if (high < 0) high = v;
                else { list.Add((byte)((high << 4) | v)); high = -1; }
            }
            if (high >= 0) list.Add((byte)high);
            return list.ToArray();
        }

        public static byte[] GetAsByteArray(object value)
        {
            switch (value)
            {
                case null: return System.Array.Empty<byte>();
                case byte[] b: return b;
                case byte b: return new[] { b };
                case string s: return Encoding.ASCII.GetBytes(s);
                case GXByteBuffer bb: return bb.Data;
                case short v: return BitConverter.GetBytes(v).Reverse().ToArray();
                case ushort v: return BitConverter.GetBytes(v).Reverse().ToArray();
                case int v: return BitConverter.GetBytes(v).Reverse().ToArray();
                case uint v: return BitConverter.GetBytes(v).Reverse().ToArray();
                case long v: return BitConverter.GetBytes(v).Reverse().ToArray();
                case ulong v: return BitConverter.GetBytes(v).Reverse().ToArray();
                case char c: return new[] { (byte)c };
                default: throw new ArgumentException("Cannot convert " + value.GetType() + " to bytes.");
            }
        }
    }

    /// <summary>Imported statically by the device core; the public helpers live in Gurux.Common.GXCommon.</summary>
    internal static class GXCommon
    {
        public static string ToHex(byte[] bytes, bool addSpace) => GXCommonCore.ToHex(bytes, addSpace);
        public static byte[] HexToBytes(string value) => GXCommonCore.HexToBytes(value);
    }
}

namespace Gurux.Common
{
    public static class GXCommon
    {
        public static string ToHex(byte[] bytes, bool addSpace) => Gurux.DLMS.GXCommonCore.ToHex(bytes, addSpace);

        public static byte[] HexToBytes(string value) => Gurux.DLMS.GXCommonCore.HexToBytes(value);

        public static byte[] GetAsByteArray(object value) => Gurux.DLMS.GXCommonCore.GetAsByteArray(value);
    }
}
