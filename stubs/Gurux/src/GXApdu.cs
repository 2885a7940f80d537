// Stand-in for the Gurux DLMS library (not served here): AARQ/AARE and xDLMS APDU tags and layouts shared by client, meter and translator.
using Gurux.DLMS.Enums;
using AuthenticationType = Gurux.DLMS.Enums.Authentication;
using SecurityLevel = Gurux.DLMS.Enums.Security;

namespace Gurux.DLMS
{
    internal static class GXApdu
    {
        public const byte Aarq = 0x60, Aare = 0x61, Rlrq = 0x62, Rlre = 0x63;
        public const byte InitiateRequest = 0x01, InitiateResponse = 0x08, ConfirmedServiceError = 0x0E, DataNotification = 0x0F;
        public const byte GloInitiateRequest = 0x21, GloInitiateResponse = 0x28;
        public const byte GetRequest = 0xC0, SetRequest = 0xC1, ActionRequest = 0xC3, GetResponse = 0xC4, SetResponse = 0xC5, ActionResponse = 0xC7;
        public const byte GloGetRequest = 0xC8, GloSetRequest = 0xC9, GloActionRequest = 0xCB, GloGetResponse = 0xCC, GloSetResponse = 0xCD, GloActionResponse = 0xCF;
        public const byte ExceptionResponse = 0xD8;
        public const byte InvokeIdAndPriority = 0xC1;

        public static byte GloOf(byte tag) => tag switch
        {
            GetRequest => GloGetRequest, SetRequest => GloSetRequest, ActionRequest => GloActionRequest,
            GetResponse => GloGetResponse, SetResponse => GloSetResponse, ActionResponse => GloActionResponse,
            InitiateRequest => GloInitiateRequest, InitiateResponse => GloInitiateResponse, _ => 0
        };

        public static bool IsGlo(byte tag) => tag is GloGetRequest or GloSetRequest or GloActionRequest or GloGetResponse or GloSetResponse or GloActionResponse or GloInitiateRequest or GloInitiateResponse;

        /// <summary>Everything a side needs to build or check an association.</summary>
        internal sealed class Association
        {
            public bool Ciphered;
            public AuthenticationType Mechanism;
            public byte[] CallingTitle;
            public byte[] RespondingTitle;
            public byte[] AuthenticationValue;
            public byte[] UserInformation;
            public int Result;
            public int Diagnostic;
        }

        private static void Tlv(GXByteBuffer bb, byte tag, byte[] content)
        {
            bb.SetUInt8(tag);
            GXDataCodec.SetLength(bb, content.Length);
            bb.Set(content);
        }

        private static byte[] Cat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

        private static byte[] ContextName(bool ciphered) => new byte[] { 0x06, 0x07, 0x60, 0x85, 0x74, 0x05, 0x08, 0x01, (byte)(ciphered ? 3 : 1) };
        private static byte[] MechanismName(AuthenticationType m) => new byte[] { 0x60, 0x85, 0x74, 0x05, 0x08, 0x02, (byte)m };

        public static byte[] BuildAarq(Association a)
        {
            var body = new GXByteBuffer();
            Tlv(body, 0xA1, ContextName(a.Ciphered));
            if (a.CallingTitle != null) Tlv(body, 0xA6, Cat(new byte[] { 0x04, (byte)a.CallingTitle.Length }, a.CallingTitle));
            if (a.Mechanism != AuthenticationType.None)
            {
                Tlv(body, 0x8A, new byte[] { 0x07, 0x80 });
                Tlv(body, 0x8B, MechanismName(a.Mechanism));
                var v = a.AuthenticationValue ?? System.Array.Empty<byte>();
                Tlv(body, 0xAC, Cat(new byte[] { 0x80, (byte)v.Length }, v));
            }
            Tlv(body, 0xBE, Cat(new byte[] { 0x04, (byte)a.UserInformation.Length }, a.UserInformation));
            var r = new GXByteBuffer();
            Tlv(r, Aarq, body.Data);
            return r.Data;
        }

        public static byte[] BuildAare(Association a)
        {
            var body = new GXByteBuffer();
            Tlv(body, 0xA1, ContextName(a.Ciphered));
            Tlv(body, 0xA2, new byte[] { 0x02, 0x01, (byte)a.Result });
            Tlv(body, 0xA3, new byte[] { 0xA1, 0x03, 0x02, 0x01, (byte)a.Diagnostic });
            if (a.RespondingTitle != null) Tlv(body, 0xA4, Cat(new byte[] { 0x04, (byte)a.RespondingTitle.Length }, a.RespondingTitle));
            if (a.Mechanism >= AuthenticationType.High && a.AuthenticationValue != null)
            {
                Tlv(body, 0x88, new byte[] { 0x07, 0x80 });
                Tlv(body, 0x89, MechanismName(a.Mechanism));
                Tlv(body, 0xAA, Cat(new byte[] { 0x80, (byte)a.AuthenticationValue.Length }, a.AuthenticationValue));
            }
            if (a.UserInformation != null) Tlv(body, 0xBE, Cat(new byte[] { 0x04, (byte)a.UserInformation.Length }, a.UserInformation));
            var r = new GXByteBuffer();
            Tlv(r, Aare, body.Data);
            return r.Data;
        }

        /// <summary>Parses an AARQ or AARE (tag included).</summary>
        public static Association Parse(byte[] apdu)
        {
            var bb = new GXByteBuffer(apdu);
            byte tag = bb.GetUInt8();
            if (tag != Aarq && tag != Aare) throw new GXDLMSException((int)ErrorCode.UnacceptableFrame, "Not an association APDU.");
            int end = GXDataCodec.GetLength(bb) + bb.Position;
            var a = new Association();
            while (bb.Position < end)
            {
                byte t = bb.GetUInt8();
                int len = GXDataCodec.GetLength(bb);
                var c = bb.GetBytes(len);
                switch (t)
                {
                    case 0xA1: a.Ciphered = c.Length > 0 && c[^1] == 3; break;
                    case 0xA2: a.Result = c[^1]; break;
                    case 0xA3: a.Diagnostic = c[^1]; break;
                    case 0xA4:
                    case 0xA6:
                        {
                            var title = c.Length > 2 ? c.AsSpan(2).ToArray() : System.Array.Empty<byte>();
                            if (t == 0xA6) a.CallingTitle = title; else a.RespondingTitle = title;
                            break;
                        }
                    case 0x8B:
                    case 0x89: a.Mechanism = (AuthenticationType)c[^1]; break;
                    case 0xAC:
                    case 0xAA: a.AuthenticationValue = c.Length > 2 ? c.AsSpan(2).ToArray() : System.Array.Empty<byte>(); break;
                    case 0xBE: a.UserInformation = c.Length > 2 ? c.AsSpan(2).ToArray() : System.Array.Empty<byte>(); break;
                }
            }
            return a;
        }

        /// <summary>
        /// This always writes no dedicated key, the default response-allowed, no quality of service
        /// and DLMS version 6. Gurux puts the cipher's dedicated key here when one is set.
        /// </summary>
        public static byte[] BuildInitiateRequest(Conformance conformance, ushort maxPdu)
        {
            var bb = new GXByteBuffer();
            bb.Set(new byte[] { InitiateRequest, 0x00, 0x00, 0x00, 0x06, 0x5F, 0x1F, 0x04, 0x00 });
            bb.SetUInt8((byte)((int)conformance >> 16)); bb.SetUInt8((byte)((int)conformance >> 8)); bb.SetUInt8((byte)conformance);
            bb.SetUInt16(maxPdu);
            return bb.Data;
        }

        public static byte[] BuildInitiateResponse(Conformance conformance, ushort maxPdu)
        {
            var bb = new GXByteBuffer();
            bb.Set(new byte[] { InitiateResponse, 0x00, 0x06, 0x5F, 0x1F, 0x04, 0x00 });
            bb.SetUInt8((byte)((int)conformance >> 16)); bb.SetUInt8((byte)((int)conformance >> 8)); bb.SetUInt8((byte)conformance);
            bb.SetUInt16(maxPdu);
            bb.SetUInt16(0x0007);
            return bb.Data;
        }

        /// <summary>Reads conformance and max PDU size from an InitiateRequest/-Response (tag included).</summary>
        public static (Conformance conformance, ushort maxPdu) ParseInitiate(byte[] pdu)
        {
            var bb = new GXByteBuffer(pdu);
            byte tag = bb.GetUInt8();
            if (tag == InitiateRequest)
            {
                if (bb.GetUInt8() != 0) bb.GetBytes(GXDataCodec.GetLength(bb));
                if (bb.GetUInt8() != 0) bb.GetUInt8();
                if (bb.GetUInt8() != 0) bb.GetUInt8();
            }
            else if (tag == InitiateResponse)
            {
                if (bb.GetUInt8() != 0) bb.GetUInt8();
            }
            else throw new GXDLMSException((int)ErrorCode.Rejected, "Unexpected initiate PDU " + tag.ToString("X2"));
            bb.GetUInt8();
            bb.GetUInt16();
            bb.GetUInt8(); bb.GetUInt8();
            int c = (bb.GetUInt8() << 16) | (bb.GetUInt8() << 8) | bb.GetUInt8();
            return ((Conformance)c, bb.GetUInt16());
        }

        public static SecurityLevel Level(bool ciphered, SecurityLevel security) => ciphered ? security : SecurityLevel.None;
    }
}
