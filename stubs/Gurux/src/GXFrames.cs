// Stand-in for the Gurux DLMS library (not served here): HDLC (0x7E ... 0x7E, addresses, control, FCS16) and WRAPPER framing.
using Gurux.DLMS.Enums;

namespace Gurux.DLMS
{
    /// <summary>One received frame: addresses, HDLC control and the information field.</summary>
    internal sealed class GXFrame
    {
        public InterfaceType Interface;
        public int Target;
        public int TargetSize;
        public int Source;
        public int SourceSize;
        public byte Control;
        public bool Segmented;
        public byte[] Info = System.Array.Empty<byte>();
    }

    internal static class GXFrames
    {
        public const byte Flag = 0x7E;
        public const byte Snrm = 0x93, Ua = 0x73, Disc = 0x53, Dm = 0x1F, Frmr = 0x97;
        /// <summary>LLC headers of command (client to server) and response information fields.</summary>
        public static readonly byte[] LlcCommand = { 0xE6, 0xE6, 0x00 };
        public static readonly byte[] LlcResponse = { 0xE6, 0xE7, 0x00 };

        public static bool IsIFrame(byte control) => (control & 1) == 0;
        public static bool IsRR(byte control) => (control & 0x0F) == 0x01;
        public static bool IsRNR(byte control) => (control & 0x0F) == 0x05;
        public static byte IControl(int ns, int nr) => (byte)(((nr & 7) << 5) | 0x10 | ((ns & 7) << 1));
        public static byte RRControl(int nr) => (byte)(((nr & 7) << 5) | 0x11);

        public static ushort Crc16(byte[] data, int offset, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + count; ++i)
            {
                crc ^= data[i];
                for (int b = 0; b < 8; ++b) crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0x8408) : (ushort)(crc >> 1);
            }
            return (ushort)~crc;
        }

        /// <summary>HDLC address bytes: size 1, 2 or 4; the upper half of a 2/4-byte address is the logical device.</summary>
        public static byte[] EncodeAddress(int address, int size)
        {
            if (size == 0) size = address < 0x80 ? 1 : address < 0x4000 ? 2 : 4;
            switch (size)
            {
                case 1: return new[] { (byte)(((address & 0x7F) << 1) | 1) };
                case 2: return new[] { (byte)(((address >> 7) & 0x7F) << 1), (byte)(((address & 0x7F) << 1) | 1) };
                default:
                    return new[] { (byte)(((address >> 21) & 0x7F) << 1), (byte)(((address >> 14) & 0x7F) << 1),
                        (byte)(((address >> 7) & 0x7F) << 1), (byte)(((address & 0x7F) << 1) | 1) };
            }
        }

        public static byte[] Hdlc(int target, int targetSize, int source, byte control, byte[] info, bool segmented, int sourceSize = 1)
        {
            var dst = EncodeAddress(target, targetSize);
            var src = EncodeAddress(source, sourceSize);
            int infoLen = info?.Length ?? 0;
            int len = 2 + dst.Length + src.Length + 1 + 2 + (infoLen > 0 ? infoLen + 2 : 0);
            var f = new GXByteBuffer();
            f.SetUInt8(Flag);
            f.SetUInt8((byte)(0xA0 | (segmented ? 0x08 : 0) | ((len >> 8) & 0x07)));
            f.SetUInt8((byte)len);
            f.Set(dst);
            f.Set(src);
            f.SetUInt8(control);
            var d = f.Data;
            ushort hcs = Crc16(d, 1, d.Length - 1);
            f.SetUInt8((byte)hcs);
            f.SetUInt8((byte)(hcs >> 8));
            if (infoLen > 0)
            {
                f.Set(info);
                d = f.Data;
                ushort fcs = Crc16(d, 1, d.Length - 1);
                f.SetUInt8((byte)fcs);
                f.SetUInt8((byte)(fcs >> 8));
            }
            f.SetUInt8(Flag);
            return f.Data;
        }

        public static byte[] Wrapper(int source, int target, byte[] apdu)
        {
            var f = new GXByteBuffer();
            f.SetUInt16(1);
            f.SetUInt16((ushort)source);
            f.SetUInt16((ushort)target);
            f.SetUInt16((ushort)apdu.Length);
            f.Set(apdu);
            return f.Data;
        }

        /// <summary>Bytes still missing for the frame that starts at the buffer's position (at least 1).</summary>
        public static int MissingBytes(GXByteBuffer bb, InterfaceType type)
        {
            int avail = bb.Available, p = bb.Position;
            if (type == InterfaceType.WRAPPER)
            {
                if (avail < 8) return 8 - avail;
                return Math.Max(1, 8 + bb.GetUInt16(p + 6) - avail);
            }
            if (avail < 3) return 9 - avail;
            int len = ((bb.GetUInt8(p + 1) & 0x07) << 8) | bb.GetUInt8(p + 2);
            return Math.Max(1, len + 2 - avail);
        }

        /// <summary>
        /// Reads the next frame from the buffer's position. False when the frame is not complete yet (position unchanged).
        /// Bytes that cannot start a frame are skipped; a frame whose checksums fail is dropped.
        /// </summary>
        public static bool TryRead(GXByteBuffer bb, InterfaceType type, out GXFrame frame)
        {
            frame = null;
            while (bb.Available > 0)
            {
                int p = bb.Position;
                if (type == InterfaceType.WRAPPER)
                {
                    if (bb.Available < 8) return false;
                    if (bb.GetUInt16(p) != 1) { bb.Position++; continue; }
                    int len = bb.GetUInt16(p + 6);
                    if (bb.Available < 8 + len) return false;
                    frame = new GXFrame
                    {
                        Interface = type, Source = bb.GetUInt16(p + 2), Target = bb.GetUInt16(p + 4), Info = bb.SubArray(p + 8, len)
                    };
                    bb.Position = p + 8 + len;
                    return true;
                }
                if (bb.GetUInt8(p) != Flag) { bb.Position++; continue; }
                if (bb.Available < 3) return false;
                byte fmt = bb.GetUInt8(p + 1);
                if ((fmt & 0xF0) != 0xA0) { bb.Position++; continue; }
                int flen = ((fmt & 0x07) << 8) | bb.GetUInt8(p + 2);
                if (bb.Available < flen + 2) return false;
                var raw = bb.SubArray(p, flen + 2);
                bb.Position = p + flen + 2;
                if (raw[raw.Length - 1] != Flag) { bb.Position = p + 1; continue; }
                var f = ParseHdlc(raw);
                if (f == null) continue;
                frame = f;
                return true;
            }
            return false;
        }

        private static GXFrame ParseHdlc(byte[] raw)
        {
            int pos = 3;
            int target = 0, tsize = 0;
            while (pos < raw.Length - 1)
            {
                byte b = raw[pos++];
                target = (target << 7) | (b >> 1);
                tsize++;
                if ((b & 1) != 0) break;
            }
            int source = 0, ssize = 0;
            while (pos < raw.Length - 1)
            {
                byte b = raw[pos++];
                source = (source << 7) | (b >> 1);
                ssize++;
                if ((b & 1) != 0) break;
            }
            byte control = raw[pos++];
            if (pos + 2 > raw.Length - 1) return null;
            ushort hcs = (ushort)(raw[pos] | (raw[pos + 1] << 8));
            if (hcs != Crc16(raw, 1, pos - 1)) return null;
            pos += 2;
            var f = new GXFrame { Interface = InterfaceType.HDLC, Target = target, TargetSize = tsize, Source = source, SourceSize = ssize, Control = control, Segmented = (raw[1] & 0x08) != 0 };
            int infoLen = raw.Length - 1 - pos - 2;
            if (infoLen > 0)
            {
                ushort fcs = (ushort)(raw[raw.Length - 3] | (raw[raw.Length - 2] << 8));
                if (fcs != Crc16(raw, 1, raw.Length - 4)) return null;
                f.Info = raw.AsSpan(pos, infoLen).ToArray();
            }
            return f;
        }

        /// <summary>Drops the LLC header (E6 E6 00 / E6 E7 00) from the first segment of an APDU.</summary>
        public static byte[] StripLlc(byte[] info)
        {
            if (info.Length >= 3 && info[0] == 0xE6 && (info[1] == 0xE6 || info[1] == 0xE7)) return info.AsSpan(3).ToArray();
            return info;
        }

        /// <summary>HDLC parameter negotiation field of SNRM/UA: max info lengths and window sizes.</summary>
        public static byte[] HdlcParameters(int maxInfoTx, int maxInfoRx)
        {
            var p = new GXByteBuffer();
            p.SetUInt8(0x81); p.SetUInt8(0x80);
            var body = new GXByteBuffer();
            void Put(byte id, int v)
            {
                body.SetUInt8(id);
                if (v < 0x100) { body.SetUInt8(1); body.SetUInt8((byte)v); }
                else { body.SetUInt8(2); body.SetUInt16((ushort)v); }
            }
            Put(0x05, maxInfoTx);
            Put(0x06, maxInfoRx);
            Put(0x07, 1);
            Put(0x08, 1);
            p.SetUInt8((byte)body.Size);
            p.Set(body.Data);
            return p.Data;
        }

        /// <summary>Reads max_info_tx (0x05) and max_info_rx (0x06) from a SNRM/UA parameter field.</summary>
        public static (int tx, int rx) ParseHdlcParameters(byte[] info, int tx, int rx)
        {
            if (info == null || info.Length < 3 || info[0] != 0x81) return (tx, rx);
            int pos = 3;
            while (pos + 2 <= info.Length)
            {
                byte id = info[pos], len = info[pos + 1];
                pos += 2;
                if (pos + len > info.Length) break;
                int v = 0;
                for (int i = 0; i < len; ++i) v = (v << 8) | info[pos + i];
                if (id == 0x05) tx = v;
                else if (id == 0x06) rx = v;
                pos += len;
            }
            return (tx, rx);
        }
    }
}
