// Stand-in for the Gurux DLMS library (not served here): ciphering settings, GCM protection of APDUs and HLS answers.
using System.Security.Cryptography;
using Gurux.DLMS.Enums;
using SecurityLevel = Gurux.DLMS.Enums.Security;
using AuthenticationType = Gurux.DLMS.Enums.Authentication;

namespace Gurux.DLMS.Security
{
    /// <summary>Keys, system title and invocation counter of one side.</summary>
    public class GXCiphering
    {
        /// <summary>
        /// This GXCiphering only holds settings, while Gurux's GXCiphering also encrypts and
        /// decrypts APDUs with them.
        /// </summary>
        public SecurityLevel Security { get; set; }
        public Signing Signing { get; set; }
        public byte[] AuthenticationKey { get; set; }
        public byte[] BlockCipherKey { get; set; }
        public byte[] SystemTitle { get; set; }
        public uint InvocationCounter { get; set; }
    }
}

namespace Gurux.DLMS.Authentication
{
    /// <summary>
    /// The HLS answer f(challenge) of each mechanism and the GCM protection of APDUs (security control byte, invocation counter,
    /// AES-GCM with the sender's system title and the counter as IV, 12-byte tag).
    /// </summary>
    public static class GXHls
    {
        internal static byte[] Answer(AuthenticationType mechanism, byte[] challenge, byte[] secret, byte[] systemTitle, uint invocationCounter, byte[] ak, byte[] ek)
        {
            secret ??= System.Array.Empty<byte>();
            byte[] Concat(byte[] a, byte[] b) => a.Concat(b).ToArray();
            switch (mechanism)
            {
                case AuthenticationType.High:
                    {
                        // AES-128 of the challenge, keyed with the secret (zero padded to 16 bytes).
                        var key = new byte[16];
                        System.Array.Copy(secret, key, Math.Min(16, secret.Length));
                        using var aes = Aes.Create();
                        aes.Key = key;
                        int len = (challenge.Length + 15) / 16 * 16;
                        var data = new byte[len];
                        System.Array.Copy(challenge, data, challenge.Length);
                        return aes.EncryptEcb(data, PaddingMode.None);
                    }
                case AuthenticationType.HighMD5: return MD5.HashData(Concat(challenge, secret));
                case AuthenticationType.HighSHA1: return SHA1.HashData(Concat(challenge, secret));
                case AuthenticationType.HighSHA256: return SHA256.HashData(Concat(secret, challenge));
                case AuthenticationType.HighGMAC:
                    {
                        var tag = Gmac(ek, systemTitle, invocationCounter, Concat(Concat(new byte[] { 0x10 }, ak ?? System.Array.Empty<byte>()), challenge));
                        var r = new GXByteBuffer();
                        r.SetUInt8(0x10);
                        r.SetUInt32(invocationCounter);
                        r.Set(tag);
                        return r.Data;
                    }
                default: throw new ArgumentException("No HLS answer for " + mechanism);
            }
        }

        /// <summary>Checks an HLS answer; for GMAC the counter comes from the answer itself.</summary>
        internal static bool Check(AuthenticationType mechanism, byte[] challenge, byte[] answer, byte[] secret, byte[] peerSystemTitle, byte[] ak, byte[] ek)
        {
            if (answer == null) return false;
            try
            {
                uint ic = 0;
                if (mechanism == AuthenticationType.HighGMAC)
                {
                    if (answer.Length != 17 || answer[0] != 0x10) return false;
                    ic = (uint)((answer[1] << 24) | (answer[2] << 16) | (answer[3] << 8) | answer[4]);
                }
                return CryptographicOperations.FixedTimeEquals(Answer(mechanism, challenge, secret, peerSystemTitle, ic, ak, ek), answer);
            }
            catch (CryptographicException) { return false; }
        }

        private static byte[] Iv(byte[] systemTitle, uint ic)
        {
            var iv = new byte[12];
            System.Array.Copy(systemTitle ?? System.Array.Empty<byte>(), iv, Math.Min(8, systemTitle?.Length ?? 0));
            iv[8] = (byte)(ic >> 24); iv[9] = (byte)(ic >> 16); iv[10] = (byte)(ic >> 8); iv[11] = (byte)ic;
            return iv;
        }

        private static byte[] Gmac(byte[] ek, byte[] systemTitle, uint ic, byte[] aad)
        {
            using var gcm = new AesGcm(ek, 12);
            var tag = new byte[12];
            gcm.Encrypt(Iv(systemTitle, ic), System.Array.Empty<byte>(), System.Array.Empty<byte>(), tag, aad);
            return tag;
        }

        /// <summary>GCM counter-mode keystream alone (encryption without authentication).</summary>
        private static byte[] Ctr(byte[] ek, byte[] iv, byte[] data)
        {
            using var aes = Aes.Create();
            aes.Key = ek;
            var result = new byte[data.Length];
            var counter = new byte[16];
            System.Array.Copy(iv, counter, 12);
            uint block = 2;
            for (int pos = 0; pos < data.Length; pos += 16, ++block)
            {
                counter[12] = (byte)(block >> 24); counter[13] = (byte)(block >> 16); counter[14] = (byte)(block >> 8); counter[15] = (byte)block;
                var ks = aes.EncryptEcb(counter, PaddingMode.None);
                for (int i = 0; i < 16 && pos + i < data.Length; ++i) result[pos + i] = (byte)(data[pos + i] ^ ks[i]);
            }
            return result;
        }

        /// <summary>Builds tag, length, security control, invocation counter, protected content.</summary>
        internal static byte[] Protect(byte tag, SecurityLevel security, byte[] systemTitle, uint ic, byte[] ak, byte[] ek, byte[] plain)
        {
            byte sc = (byte)security;
            var iv = Iv(systemTitle, ic);
            byte[] content;
            var aadHead = new[] { sc }.Concat(ak ?? System.Array.Empty<byte>()).ToArray();
            switch (security)
            {
                case SecurityLevel.Authentication:
                    content = plain.Concat(Gmac(ek, systemTitle, ic, aadHead.Concat(plain).ToArray())).ToArray();
                    break;
                case SecurityLevel.Encryption:
                    content = Ctr(ek, iv, plain);
                    break;
                default:
                    {
                        using var gcm = new AesGcm(ek, 12);
                        var cipher = new byte[plain.Length];
                        var t = new byte[12];
                        gcm.Encrypt(iv, plain, cipher, t, aadHead);
                        content = cipher.Concat(t).ToArray();
                        break;
                    }
            }
            var r = new GXByteBuffer();
            r.SetUInt8(tag);
            GXDataCodec.SetLength(r, 5 + content.Length);
            r.SetUInt8(sc);
            r.SetUInt32(ic);
            r.Set(content);
            return r.Data;
        }

        /// <summary>Opens a protected APDU (after its tag). Throws GXDLMSExceptionResponse(DecipheringError) on a bad tag.</summary>
        internal static byte[] Unprotect(GXByteBuffer bb, byte[] senderSystemTitle, byte[] ak, byte[] ek, out uint ic, out SecurityLevel security)
        {
            int len = GXDataCodec.GetLength(bb);
            byte sc = bb.GetUInt8();
            security = (SecurityLevel)(sc & 0x30);
            ic = bb.GetUInt32();
            var content = bb.GetBytes(len - 5);
            var iv = Iv(senderSystemTitle, ic);
            var aadHead = new[] { sc }.Concat(ak ?? System.Array.Empty<byte>()).ToArray();
            try
            {
                switch (security)
                {
                    case SecurityLevel.Authentication:
                        {
                            var plain = content.AsSpan(0, content.Length - 12).ToArray();
                            var tag = Gmac(ek, senderSystemTitle, ic, aadHead.Concat(plain).ToArray());
                            if (!CryptographicOperations.FixedTimeEquals(tag, content.AsSpan(content.Length - 12))) throw new CryptographicException();
                            return plain;
                        }
                    case SecurityLevel.Encryption:
                        return Ctr(ek, iv, content);
                    default:
                        {
                            using var gcm = new AesGcm(ek, 12);
                            var plain = new byte[content.Length - 12];
                            gcm.Decrypt(iv, content.AsSpan(0, plain.Length), content.AsSpan(plain.Length), plain, aadHead);
                            return plain;
                        }
                }
            }
            catch (Exception e) when (e is CryptographicException || e is ArgumentException)
            {
                throw new GXDLMSExceptionResponse(ExceptionServiceError.DecipheringError);
            }
        }

        /// <summary>AES key wrap (RFC 3394) with the key-encrypting key.</summary>
        internal static byte[] Wrap(byte[] kek, byte[] key)
        {
            int n = key.Length / 8;
            var a = new byte[] { 0xA6, 0xA6, 0xA6, 0xA6, 0xA6, 0xA6, 0xA6, 0xA6 };
            var r = new byte[n][];
            for (int i = 0; i < n; ++i) r[i] = key.AsSpan(i * 8, 8).ToArray();
            using var aes = Aes.Create();
            aes.Key = kek;
            for (int j = 0; j < 6; ++j)
            {
                for (int i = 0; i < n; ++i)
                {
                    var b = aes.EncryptEcb(a.Concat(r[i]).ToArray(), PaddingMode.None);
                    ulong t = (ulong)(n * j + i + 1);
                    a = b.AsSpan(0, 8).ToArray();
                    for (int k = 0; k < 8; ++k) a[7 - k] ^= (byte)(t >> (8 * k));
                    r[i] = b.AsSpan(8, 8).ToArray();
                }
            }
            return a.Concat(r.SelectMany(x => x)).ToArray();
        }
    }
}
