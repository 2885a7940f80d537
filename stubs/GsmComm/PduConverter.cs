// GSMComm stand-in (the GSMComm library is not served): SMS PDUs (3GPP TS 23.040) as the configurator
// uses them: SMS-SUBMIT (parsed from hex or built from text), SMS-DELIVER and SMS-STATUS-REPORT
// decoding, the GSM 7-bit default alphabet, UCS2 and 8-bit user data.
using System.Globalization;
using System.Text;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.PduConverter
{
    public abstract class SmsPdu
    {
        public byte DataCodingScheme { get; protected set; }
        public byte[] UserData { get; protected set; } = [];
        public bool UserDataHeaderPresent { get; protected set; }
        protected int UserDataLength;
        protected string SmscHex = "00";

        /// <summary>Octets after the service centre part (the length AT+CMGS/AT+CMGW take).</summary>
        public int ActualLength { get; protected set; }

        public string UserDataText => Pdu.DecodeText(UserData, UserDataLength, DataCodingScheme, UserDataHeaderPresent);

        /// <summary>Reads a stored PDU (with its service centre part) as the type its first octet names.</summary>
        public static SmsPdu Decode(string hex)
        {
            var r = new Pdu.Reader(hex);
            r.SkipSmsc();
            return (r.Peek() & 3) switch
            {
                1 => new SmsSubmitPdu(hex, true, -1),
                2 => new SmsStatusReportPdu(hex),
                _ => new SmsDeliverPdu(hex)
            };
        }
    }

    public class SmsSubmitPdu : SmsPdu
    {
        private readonly string _tpdu;

        public string DestinationAddress { get; }

        public SmsSubmitPdu(string pdu, bool includesSmscData, int actualLength)
        {
            var r = new Pdu.Reader(pdu);
            if (includesSmscData)
                SmscHex = r.SkipSmsc();
            _tpdu = pdu.Substring(r.Position * 2);
            byte first = r.Byte();
            r.Byte(); // message reference
            DestinationAddress = r.Address();
            r.Byte(); // protocol identifier
            byte dcs = r.Byte();
            int vpf = (first >> 3) & 3;
            r.Skip(vpf == 2 ? 1 : vpf == 0 ? 0 : 7);
            UserDataHeaderPresent = (first & 0x40) != 0;
            DataCodingScheme = dcs;
            UserDataLength = r.Byte();
            UserData = r.Rest();
            ActualLength = actualLength >= 0 ? actualLength : _tpdu.Length / 2;
        }

        public SmsSubmitPdu(string userDataText, string destinationAddress, byte dataCodingScheme)
        {
            DestinationAddress = destinationAddress;
            DataCodingScheme = dataCodingScheme;
            (UserData, UserDataLength) = Pdu.EncodeText(userDataText, dataCodingScheme);
            _tpdu = "0100" + Pdu.EncodeAddress(destinationAddress) + "00" + dataCodingScheme.ToString("X2")
                    + UserDataLength.ToString("X2") + Convert.ToHexString(UserData);
            ActualLength = _tpdu.Length / 2;
        }

        public override string ToString() => SmscHex + _tpdu;
    }

    public class SmsDeliverPdu : SmsPdu
    {
        public string OriginatingAddress { get; }
        public DateTimeOffset SCTimestamp { get; }

        public SmsDeliverPdu(string pdu)
        {
            var r = new Pdu.Reader(pdu);
            r.SkipSmsc();
            byte first = r.Byte();
            OriginatingAddress = r.Address();
            r.Byte(); // protocol identifier
            byte dcs = r.Byte();
            SCTimestamp = r.Timestamp();
            UserDataHeaderPresent = (first & 0x40) != 0;
            DataCodingScheme = dcs;
            UserDataLength = r.Byte();
            UserData = r.Rest();
            ActualLength = pdu.Length / 2 - r.SmscLength;
        }

        /// <summary>Builds the PDU a modem stores for a received text.</summary>
        public static string Encode(string originatingAddress, string text, DateTimeOffset timestamp)
        {
            byte dcs = Pdu.FitsGsm7(text) ? (byte)0 : (byte)8;
            var (data, udl) = Pdu.EncodeText(text, dcs);
            return "0004" + Pdu.EncodeAddress(originatingAddress) + "00" + dcs.ToString("X2")
                   + Pdu.EncodeTimestamp(timestamp) + udl.ToString("X2") + Convert.ToHexString(data);
        }
    }

    public class SmsStatusReportPdu : SmsPdu
    {
        public byte MessageReference { get; }
        public string RecipientAddress { get; }
        public DateTimeOffset SCTimestamp { get; }
        public DateTimeOffset DischargeTime { get; }
        public byte Status { get; }

        public SmsStatusReportPdu(string pdu)
        {
            var r = new Pdu.Reader(pdu);
            r.SkipSmsc();
            r.Byte();
            MessageReference = r.Byte();
            RecipientAddress = r.Address();
            SCTimestamp = r.Timestamp();
            DischargeTime = r.Timestamp();
            Status = r.Byte();
        }
    }

    internal static class Pdu
    {
        // GSM 03.38 default alphabet; '\u0001' marks a code with no single character here.
        private const string Basic =
            "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\u001bÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?" +
            "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";
        private const string ExtChars = "\f^{}\\[~]|€";
        private static readonly byte[] ExtCodes = [0x0A, 0x14, 0x28, 0x29, 0x2F, 0x3C, 0x3D, 0x3E, 0x40, 0x65];

        public static bool FitsGsm7(string text) => text.All(c => Basic.IndexOf(c) is >= 0 and not 0x1B || ExtChars.IndexOf(c) >= 0);

        public static (byte[] data, int udl) EncodeText(string text, byte dcs)
        {
            switch (dcs & 0x0C)
            {
                case 0x08:
                    var ucs = Encoding.BigEndianUnicode.GetBytes(text);
                    return (ucs, ucs.Length);
                case 0x04:
                    var raw = Encoding.Latin1.GetBytes(text);
                    return (raw, raw.Length);
            }
            var septets = new List<byte>();
            foreach (char c in text)
            {
                int i = Basic.IndexOf(c);
                if (i >= 0 && i != 0x1B) { septets.Add((byte)i); continue; }
                int e = ExtChars.IndexOf(c);
                if (e < 0) throw new ArgumentException($"Character '{c}' is not in the GSM default alphabet");
                septets.Add(0x1B);
                septets.Add(ExtCodes[e]);
            }
            if (septets.Count > 160) throw new ArgumentException("Text longer than one SMS");
            var packed = new byte[(septets.Count * 7 + 7) / 8];
            for (int i = 0; i < septets.Count; i++)
            {
                int bit = i * 7;
                packed[bit / 8] |= (byte)(septets[i] << (bit % 8));
                if (bit % 8 > 1)
                    packed[bit / 8 + 1] |= (byte)(septets[i] >> (8 - bit % 8));
            }
            return (packed, septets.Count);
        }

        public static string DecodeText(byte[] data, int udl, byte dcs, bool header)
        {
            int headerOctets = header && data.Length > 0 ? data[0] + 1 : 0;
            switch (dcs & 0x0C)
            {
                case 0x08:
                    return Encoding.BigEndianUnicode.GetString(data, headerOctets, data.Length - headerOctets);
                case 0x04:
                    return Encoding.Latin1.GetString(data, headerOctets, data.Length - headerOctets);
            }
            var sb = new StringBuilder();
            int skip = (headerOctets * 8 + 6) / 7;
            bool escape = false;
            for (int i = skip; i < udl; i++)
            {
                int bit = i * 7;
                if (bit / 8 >= data.Length) break;
                int v = data[bit / 8] >> (bit % 8);
                if (bit % 8 > 1 && bit / 8 + 1 < data.Length)
                    v |= data[bit / 8 + 1] << (8 - bit % 8);
                v &= 0x7F;
                if (escape)
                {
                    int e = Array.IndexOf(ExtCodes, (byte)v);
                    sb.Append(e >= 0 ? ExtChars[e] : ' ');
                    escape = false;
                }
                else if (v == 0x1B) escape = true;
                else sb.Append(Basic[v]);
            }
            return sb.ToString();
        }

        public static string EncodeAddress(string number)
        {
            string digits = number.TrimStart('+');
            string type = number.StartsWith('+') ? "91" : "81";
            var sb = new StringBuilder(digits.Length.ToString("X2")).Append(type);
            string padded = digits.Length % 2 == 1 ? digits + "F" : digits;
            for (int i = 0; i < padded.Length; i += 2)
                sb.Append(padded[i + 1]).Append(padded[i]);
            return sb.ToString();
        }

        public static string EncodeTimestamp(DateTimeOffset t)
        {
            int quarters = (int)(t.Offset.TotalMinutes / 15);
            int[] parts = [t.Year % 100, t.Month, t.Day, t.Hour, t.Minute, t.Second];
            var sb = new StringBuilder();
            foreach (var p in parts)
                sb.Append(p % 10).Append(p / 10);
            int q = Math.Abs(quarters);
            int tz = ((q % 10) << 4) | (q / 10) | (quarters < 0 ? 0x08 : 0);
            return sb.Append(tz.ToString("X2")).ToString();
        }

        internal sealed class Reader(string hex)
        {
            private readonly byte[] _b = Convert.FromHexString(hex);
            public int Position { get; private set; }
            public int SmscLength { get; private set; }

            public byte Peek() => _b[Position];
            public byte Byte() => _b[Position++];
            public void Skip(int n) => Position += n;
            public byte[] Rest() => _b[Position..];

            /// <summary>Skips the service centre part and returns it as hex.</summary>
            public string SkipSmsc()
            {
                int len = Byte();
                Position += len;
                SmscLength = len + 1;
                return Convert.ToHexString(_b, 0, len + 1);
            }

            public string Address()
            {
                int digits = Byte();
                byte type = Byte();
                int octets = (digits + 1) / 2;
                var sb = new StringBuilder();
                if ((type & 0x70) == 0x50)
                {
                    var packed = _b[Position..(Position + octets)];
                    Position += octets;
                    return DecodeText(packed, digits * 4 / 7, 0, false);
                }
                for (int i = 0; i < octets; i++)
                {
                    byte v = Byte();
                    sb.Append((char)('0' + (v & 0x0F)));
                    if ((v >> 4) != 0x0F) sb.Append((char)('0' + (v >> 4)));
                }
                return ((type & 0x70) == 0x10 ? "+" : "") + sb.ToString(0, Math.Min(digits, sb.Length));
            }

            public DateTimeOffset Timestamp()
            {
                int Swap(byte v) => (v & 0x0F) * 10 + (v >> 4);
                int y = Swap(Byte()), mo = Swap(Byte()), d = Swap(Byte()), h = Swap(Byte()), mi = Swap(Byte()), s = Swap(Byte());
                byte tz = Byte();
                int quarters = (tz & 0x07) * 10 + (tz >> 4);
                if ((tz & 0x08) != 0) quarters = -quarters;
                try { return new DateTimeOffset(2000 + y, mo, d, h, mi, s, TimeSpan.FromMinutes(quarters * 15)); }
                catch (ArgumentException) { return default; }
            }
        }
    }
}
