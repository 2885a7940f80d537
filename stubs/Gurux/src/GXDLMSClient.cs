// Stand-in for the Gurux DLMS library (not served here): a plain DLMS client that frames association, GET/SET/ACTION and release, and decodes the replies.
using System.Security.Cryptography;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using Gurux.DLMS.Security;
using AuthenticationType = Gurux.DLMS.Enums.Authentication;
using SecurityLevel = Gurux.DLMS.Enums.Security;

namespace Gurux.DLMS
{
    public class GXHdlcSettings
    {
        public ushort MaxInfoTX { get; set; } = 128;
        public ushort MaxInfoRX { get; set; } = 128;
        public bool UseFrameSize { get; set; }
    }

    public class GXDLMSSettings
    {
        /// <summary>HDLC server address size in bytes (1, 2 or 4; 0 picks the smallest that fits).</summary>
        public byte ServerAddressSize { get; set; }
    }

    public class GXDLMSClient
    {
        private int _ns, _nr;
        private int _maxInfoTx = 128;
        private byte[] _ctoS, _stoC, _serverTitle;
        private bool _ciphered;
        internal readonly GXCiphering Cipher = new();

        public GXDLMSClient() { }

        public GXDLMSClient(bool useLogicalNameReferencing, int clientAddress, int serverAddress, AuthenticationType authentication, string password, InterfaceType interfaceType)
        {
            UseLogicalNameReferencing = useLogicalNameReferencing;
            ClientAddress = clientAddress;
            ServerAddress = serverAddress;
            Authentication = authentication;
            Password = password == null ? null : System.Text.Encoding.ASCII.GetBytes(password);
            InterfaceType = interfaceType;
        }

        public InterfaceType InterfaceType { get; set; }
        public bool UseLogicalNameReferencing { get; set; } = true;
        public int ClientAddress { get; set; } = 16;
        public int ServerAddress { get; set; } = 1;
        public AuthenticationType Authentication { get; set; }
        public byte[] Password { get; set; }
        public Conformance ProposedConformance { get; set; } = Conformance.BlockTransferWithGetOrRead | Conformance.BlockTransferWithSetOrWrite
            | Conformance.BlockTransferWithAction | Conformance.Get | Conformance.Set | Conformance.SelectiveAccess | Conformance.Action
            | Conformance.DataNotification | Conformance.MultipleReferences;
        internal Conformance NegotiatedConformance { get; private set; }
        internal ushort MaxReceivePDUSize { get; set; } = 0xFFFF;
        public GXHdlcSettings HdlcSettings { get; } = new();
        public GXDLMSSettings Settings { get; } = new();
        public bool UseProtectedRelease { get; set; }
        public GXDLMSObjectCollection Objects { get; } = new();

        /// <summary>Packs the logical and physical server numbers into one HDLC address (see GXFrames.EncodeAddress).</summary>
        public static int GetServerAddress(int logicalAddress, int physicalAddress, int addressSize)
        {
            // Out-of-range numbers are masked here and a size of 1 drops the physical number.
            // Gurux combines both numbers for sizes below 4 and throws an ArgumentException for
            // numbers that do not fit.
            if (addressSize == 4) return (logicalAddress << 14) | (physicalAddress & 0x3FFF);
            if (addressSize == 1) return logicalAddress;
            return (logicalAddress << 7) | (physicalAddress & 0x7F);
        }

        /// <summary>Reads the content bytes of one value as the given type (e.g. 12 bytes as a date-time).</summary>
        public static object ChangeType(byte[] value, DataType type) => GXDataCodec.ChangeType(value, type);

        #region Framing
        private bool Hdlc => InterfaceType == InterfaceType.HDLC;

        private byte[] HdlcFrame(byte control, byte[] info = null, bool segmented = false) =>
            GXFrames.Hdlc(ServerAddress, Settings.ServerAddressSize, ClientAddress, control, info, segmented);

        /// <summary>An APDU as the frames that carry it (HDLC I-frames split at the max info length, or one WRAPPER frame).</summary>
        internal byte[][] Frames(byte[] apdu)
        {
            if (!Hdlc) return new[] { GXFrames.Wrapper(ClientAddress, ServerAddress, apdu) };
            var data = GXFrames.LlcCommand.Concat(apdu).ToArray();
            var frames = new List<byte[]>();
            int max = _maxInfoTx;
            for (int pos = 0; pos < data.Length; pos += max)
            {
                int n = Math.Min(max, data.Length - pos);
                bool more = pos + n < data.Length;
                frames.Add(HdlcFrame(GXFrames.IControl(_ns, _nr), data.AsSpan(pos, n).ToArray(), more));
                _ns = (_ns + 1) & 7;
            }
            return frames.ToArray();
        }

        /// <summary>Ciphers an xDLMS APDU when the association uses security.</summary>
        private byte[] Out(byte[] apdu)
        {
            var level = GXApdu.Level(_ciphered, Cipher.Security);
            if (level == SecurityLevel.None) return apdu;
            return Gurux.DLMS.Authentication.GXHls.Protect(GXApdu.GloOf(apdu[0]), level, Cipher.SystemTitle, Cipher.InvocationCounter++,
                Cipher.AuthenticationKey, Cipher.BlockCipherKey, apdu);
        }

        public int GetFrameSize(GXByteBuffer data) => GXFrames.MissingBytes(data, InterfaceType);
        #endregion

        #region Association
        public byte[] SNRMRequest()
        {
            _ns = _nr = 0;
            _maxInfoTx = HdlcSettings.MaxInfoTX >= 32 ? HdlcSettings.MaxInfoTX : 128;
            if (!Hdlc) return null;
            int rx = HdlcSettings.MaxInfoRX >= 32 ? HdlcSettings.MaxInfoRX : 128;
            return HdlcFrame(GXFrames.Snrm, GXFrames.HdlcParameters(_maxInfoTx, rx));
        }

        public void ParseUAResponse(GXByteBuffer data)
        {
            // The meter's max_info_rx bounds what we send.
            var (_, serverRx) = GXFrames.ParseHdlcParameters(data?.Data, _maxInfoTx, _maxInfoTx);
            _maxInfoTx = Math.Max(32, Math.Min(_maxInfoTx, serverRx));
        }

        public byte[][] AARQRequest()
        {
            if (!Hdlc) _ns = _nr = 0;
            _ciphered = Authentication == AuthenticationType.HighGMAC || Cipher.Security != SecurityLevel.None;
            _stoC = null;
            _serverTitle = null;
            var a = new GXApdu.Association { Ciphered = _ciphered, Mechanism = Authentication };
            if (_ciphered) a.CallingTitle = Cipher.SystemTitle;
            if (Authentication == AuthenticationType.Low) a.AuthenticationValue = Password ?? System.Array.Empty<byte>();
            else if (Authentication >= AuthenticationType.High)
            {
                _ctoS = RandomNumberGenerator.GetBytes(16);
                a.AuthenticationValue = _ctoS;
            }
            var initiate = GXApdu.BuildInitiateRequest(ProposedConformance, MaxReceivePDUSize);
            var level = GXApdu.Level(_ciphered, Cipher.Security);
            a.UserInformation = level == SecurityLevel.None ? initiate
                : Gurux.DLMS.Authentication.GXHls.Protect(GXApdu.GloInitiateRequest, level, Cipher.SystemTitle, Cipher.InvocationCounter++,
                    Cipher.AuthenticationKey, Cipher.BlockCipherKey, initiate);
            return Frames(GXApdu.BuildAarq(a));
        }

        /// <summary>Checks the AARE; a refused association throws GXDLMSException (OtherReason when the authentication failed).</summary>
        public void ParseAAREResponse(GXByteBuffer data)
        {
            var a = GXApdu.Parse(data.Data);
            if (a.Result != 0)
            {
                bool auth = a.Diagnostic is 11 or 12 or 13 or 14;
                throw new GXDLMSException(auth ? (int)ErrorCode.OtherReason : (int)ErrorCode.Rejected,
                    auth ? "Authentication failure." : "Association rejected (" + a.Result + ", " + a.Diagnostic + ").");
            }
            _serverTitle = a.RespondingTitle;
            _stoC = a.AuthenticationValue;
            var ui = a.UserInformation;
            if (ui != null && ui.Length > 0)
            {
                if (ui[0] == GXApdu.GloInitiateResponse)
                {
                    var bb = new GXByteBuffer(ui) { Position = 1 };
                    ui = Unprotect(bb);
                }
                if (ui[0] == GXApdu.ConfirmedServiceError) throw new GXDLMSException((int)ErrorCode.Rejected, "Initiate refused.");
                var (conformance, maxPdu) = GXApdu.ParseInitiate(ui);
                NegotiatedConformance = conformance;
            }
        }

        /// <summary>HLS pass 3: ACTION reply_to_HLS_authentication carrying f(StoC).</summary>
        public byte[][] GetApplicationAssociationRequest()
        {
            if (_stoC == null) throw new GXDLMSException((int)ErrorCode.Rejected, "No challenge from the meter.");
            var answer = Gurux.DLMS.Authentication.GXHls.Answer(Authentication, _stoC, Password, Cipher.SystemTitle, Cipher.InvocationCounter++,
                Cipher.AuthenticationKey, Cipher.BlockCipherKey);
            return Method(new GXDLMSAssociationLogicalName(), 1, answer, DataType.OctetString);
        }

        /// <summary>HLS pass 4: the meter's f(CtoS) must check out, else GXDLMSException(OtherReason).</summary>
        public void ParseApplicationAssociationResponse(GXByteBuffer data)
        {
            object v = data == null || data.Size == 0 ? null : GXDataCodec.GetData(new GXByteBuffer(data.Data));
            if (!Gurux.DLMS.Authentication.GXHls.Check(Authentication, _ctoS, v as byte[], Password, _serverTitle, Cipher.AuthenticationKey, Cipher.BlockCipherKey))
                throw new GXDLMSException((int)ErrorCode.OtherReason, "The meter's authentication answer is wrong.");
        }

        public byte[] DisconnectRequest()
        {
            if (Hdlc && !UseProtectedRelease) return HdlcFrame(GXFrames.Disc);
            var frames = Frames(new byte[] { GXApdu.Rlrq, 0x03, 0x80, 0x01, 0x00 });
            return frames[0];
        }
        #endregion

        #region Requests
        private static byte[] Descriptor(ObjectType type, string ln, int index)
        {
            var bb = new GXByteBuffer();
            bb.SetUInt16((ushort)type);
            bb.Set(GXLn.ToBytes(ln));
            bb.SetInt8((sbyte)index);
            return bb.Data;
        }

        private byte[][] Get(GXDLMSObject obj, int index, byte selector, object parameters)
        {
            var bb = new GXByteBuffer();
            bb.SetUInt8(GXApdu.GetRequest);
            bb.SetUInt8(1);
            bb.SetUInt8(GXApdu.InvokeIdAndPriority);
            bb.Set(Descriptor(obj.ObjectType, obj.LogicalName, index));
            if (selector == 0) bb.SetUInt8(0);
            else
            {
                bb.SetUInt8(1);
                bb.SetUInt8(selector);
                GXDataCodec.SetData(bb, DataType.None, parameters);
            }
            return Frames(Out(bb.Data));
        }

        public byte[][] Read(GXDLMSObject item, int attributeOrdinal) => Get(item, attributeOrdinal, 0, null);

        public byte[][] ReadRowsByEntry(GXDLMSProfileGeneric pg, uint index, uint count)
        {
            var p = new GXStructure { index, count == 0 ? 0u : index + count - 1, (ushort)1, (ushort)0 };
            return Get(pg, 2, 2, p);
        }

        public byte[][] ReadRowsByRange(GXDLMSProfileGeneric pg, DateTime start, DateTime end)
        {
            var sort = pg.CaptureObjects.FirstOrDefault(c => c.Key is GXDLMSClock)?.Key ?? new GXDLMSClock();
            var p = new GXStructure
            {
                new GXStructure { (ushort)ObjectType.Clock, GXLn.ToBytes(sort.LogicalName), (sbyte)2, (ushort)0 },
                GXDLMSObject.DateBytes(new GXDateTime(start)),
                GXDLMSObject.DateBytes(new GXDateTime(end)),
                new GXArray()
            };
            return Get(pg, 2, 1, p);
        }

        public byte[][] Write(GXDLMSObject item, int index)
        {
            var bb = new GXByteBuffer();
            bb.SetUInt8(GXApdu.SetRequest);
            bb.SetUInt8(1);
            bb.SetUInt8(GXApdu.InvokeIdAndPriority);
            bb.Set(Descriptor(item.ObjectType, item.LogicalName, index));
            bb.SetUInt8(0);
            GXDataCodec.SetData(bb, item.WireType(index), item.GetValue(index));
            return Frames(Out(bb.Data));
        }

        /// <summary>ACTION-request; a byte[] value with a type other than OctetString is taken as already encoded.</summary>
        public byte[][] Method(string name, ObjectType objectType, int methodIndex, object value, DataType type)
        {
            var bb = new GXByteBuffer();
            bb.SetUInt8(GXApdu.ActionRequest);
            bb.SetUInt8(1);
            bb.SetUInt8(GXApdu.InvokeIdAndPriority);
            bb.Set(Descriptor(objectType, name, methodIndex));
            if (value == null && type == DataType.None) bb.SetUInt8(0);
            else
            {
                bb.SetUInt8(1);
                if (value is byte[] raw && type != DataType.OctetString) bb.Set(raw);
                else GXDataCodec.SetData(bb, type, value);
            }
            return Frames(Out(bb.Data));
        }

        internal byte[][] Method(GXDLMSObject item, int methodIndex, object value, DataType type) =>
            Method(item.LogicalName, item.ObjectType, methodIndex, value, type);

        public byte[][] GetObjectsRequest() => Read(new GXDLMSAssociationLogicalName(), 2);

        public GXDLMSObjectCollection ParseObjects(GXByteBuffer data, bool onlyKnownObjects) =>
            GXDLMSObjectCollection.FromObjectList(GXDataCodec.GetData(new GXByteBuffer(data.Data)), onlyKnownObjects);

        public bool CanRead(GXDLMSObject target, int index) => target != null && (target.GetAccess(index) & AccessMode.Read) != 0;

        public bool CanWrite(GXDLMSObject target, int index) => target != null && (target.GetAccess(index) & AccessMode.Write) != 0;

        public bool CanInvoke(GXDLMSObject target, int index) => target != null && target.GetMethodAccess(index) != MethodAccessMode.NoAccess;

        /// <summary>Puts a read value into the object and returns it as the object holds it.</summary>
        public object UpdateValue(GXDLMSObject target, int attributeIndex, object value) => target.SetValue(attributeIndex, value);

        /// <summary>The request for the next part of a reply: an HDLC RR for the next segment, or GET next block.</summary>
        public byte[] ReceiverReady(GXReplyData reply)
        {
            if ((reply.MoreData & GXMoreData.Frame) != 0) return HdlcFrame(GXFrames.RRControl(_nr));
            if ((reply.MoreData & GXMoreData.Block) != 0)
            {
                var bb = new GXByteBuffer();
                bb.SetUInt8(GXApdu.GetRequest);
                bb.SetUInt8(2);
                bb.SetUInt8(GXApdu.InvokeIdAndPriority);
                bb.SetUInt32(reply.BlockNumber);
                return Frames(Out(bb.Data))[0];
            }
            return null;
        }
        #endregion

        #region Replies
        public bool GetData(GXByteBuffer reply, GXReplyData data) => GetData(reply, data, data);

        /// <summary>
        /// Takes the next complete frame from the buffer. False while the frame is incomplete (or it was a notification, which goes to notify).
        /// True when the frame is done: the reply is complete, or IsMoreData asks for ReceiverReady.
        /// </summary>
        public bool GetData(GXByteBuffer reply, GXReplyData data, GXReplyData notify)
        {
            if (!GXFrames.TryRead(reply, InterfaceType, out var frame)) return false;
            byte[] apdu;
            if (frame.Interface == InterfaceType.HDLC)
            {
                byte c = frame.Control;
                if (!GXFrames.IsIFrame(c))
                {
                    if (c == GXFrames.Ua) { data.Data.Set(frame.Info); data.IsComplete = true; }
                    else if (c == GXFrames.Dm) data.Error = (short)ErrorCode.DisconnectMode;
                    else if (c == GXFrames.Frmr) data.Error = (short)ErrorCode.UnacceptableFrame;
                    else if (GXFrames.IsRNR(c)) data.Error = (short)ErrorCode.ReceiveNotReady;
                    else if (GXFrames.IsRR(c)) data.IsComplete = true;
                    return true;
                }
                _nr = (((c >> 1) & 7) + 1) & 7;
                data.Segments.Set(data.FirstSegment ? GXFrames.StripLlc(frame.Info) : frame.Info);
                data.FirstSegment = false;
                if (frame.Segmented)
                {
                    data.MoreData |= GXMoreData.Frame;
                    return true;
                }
                data.MoreData &= ~GXMoreData.Frame;
                apdu = data.Segments.Data;
                data.Segments = new GXByteBuffer();
                data.FirstSegment = true;
            }
            else apdu = frame.Info;
            return HandleApdu(apdu, data, notify);
        }

        private byte[] Unprotect(GXByteBuffer bb)
        {
            if (Cipher.BlockCipherKey == null || Cipher.AuthenticationKey == null) OnKeysNeeded(Cipher);
            return Gurux.DLMS.Authentication.GXHls.Unprotect(bb, _serverTitle ?? Cipher.SystemTitle, Cipher.AuthenticationKey, Cipher.BlockCipherKey, out _, out _);
        }

        internal virtual void OnKeysNeeded(GXCiphering cipher) { }

        private bool HandleApdu(byte[] apdu, GXReplyData data, GXReplyData notify)
        {
            if (apdu.Length == 0) { data.IsComplete = true; return true; }
            var bb = new GXByteBuffer(apdu);
            byte tag = bb.GetUInt8();
            if (GXApdu.IsGlo(tag)) return HandleApdu(Unprotect(bb), data, notify);
            data.Command = tag;
            switch (tag)
            {
                case GXApdu.Aare:
                case GXApdu.Rlre:
                    data.Data.Set(apdu);
                    break;
                case GXApdu.GetResponse:
                    {
                        byte type = bb.GetUInt8();
                        bb.GetUInt8();
                        if (type == 1)
                        {
                            if (bb.GetUInt8() != 0) { data.Error = bb.GetUInt8(); break; }
                            SetValue(data, bb.Remaining());
                        }
                        else if (type == 2)
                        {
                            bool last = bb.GetUInt8() != 0;
                            data.BlockNumber = bb.GetUInt32();
                            if (bb.GetUInt8() != 0) { data.Error = bb.GetUInt8(); data.MoreData = GXMoreData.None; break; }
                            data.Blocks.Set(bb.GetBytes(GXDataCodec.GetLength(bb)));
                            if (!last) { data.MoreData |= GXMoreData.Block; return true; }
                            data.MoreData &= ~GXMoreData.Block;
                            SetValue(data, data.Blocks.Data);
                        }
                        else throw new GXDLMSExceptionResponse(ExceptionServiceError.ServiceNotSupported);
                        break;
                    }
                case GXApdu.SetResponse:
                    bb.GetUInt8(); bb.GetUInt8();
                    data.Error = bb.GetUInt8();
                    break;
                case GXApdu.ActionResponse:
                    {
                        bb.GetUInt8(); bb.GetUInt8();
                        data.Error = bb.GetUInt8();
                        if (data.Error == 0 && bb.Available > 0 && bb.GetUInt8() != 0)
                        {
                            if (bb.GetUInt8() != 0) data.Error = bb.GetUInt8();
                            else SetValue(data, bb.Remaining());
                        }
                        break;
                    }
                case GXApdu.DataNotification:
                    {
                        bb.GetUInt32();
                        int dt = bb.GetUInt8();
                        if (dt != 0) bb.GetBytes(dt);
                        SetValue(notify, bb.Remaining());
                        notify.Command = tag;
                        notify.IsComplete = true;
                        return notify == data;
                    }
                case GXApdu.ExceptionResponse:
                    bb.GetUInt8();
                    throw new GXDLMSExceptionResponse((ExceptionServiceError)bb.GetUInt8());
                case GXApdu.ConfirmedServiceError:
                    data.Error = (short)ErrorCode.OtherReason;
                    break;
                default:
                    data.Data.Set(apdu);
                    break;
            }
            data.IsComplete = true;
            return true;
        }

        private static void SetValue(GXReplyData data, byte[] encoded)
        {
            data.Data = new GXByteBuffer(encoded);
            if (encoded.Length == 0) return;
            data.Value = GXDataCodec.GetData(new GXByteBuffer(encoded), out var type);
            data.DataType = type;
        }
        #endregion
    }
}

namespace Gurux.DLMS.Secure
{
    public delegate void GXCryptoKeyEventHandler(object sender, GXCryptoKeyParameter args);

    /// <summary>Asks the application for keys that the client lacks.</summary>
    public class GXCryptoKeyParameter
    {
        public CryptoKeyType KeyType { get; set; }
        public byte[] SystemTitle { get; set; }
        public byte[] AuthenticationKey { get; set; }
        public byte[] BlockCipherKey { get; set; }
    }

    public class GXDLMSSecureClient : GXDLMSClient
    {
        public GXDLMSSecureClient() { }

        public GXDLMSSecureClient(bool useLogicalNameReferencing, int clientAddress, int serverAddress, Gurux.DLMS.Enums.Authentication authentication, string password, InterfaceType interfaceType)
            : base(useLogicalNameReferencing, clientAddress, serverAddress, authentication, password, interfaceType) { }

        public GXCiphering Ciphering => Cipher;

        public event GXCryptoKeyEventHandler OnKeys;

        internal override void OnKeysNeeded(GXCiphering cipher)
        {
            var args = new GXCryptoKeyParameter { SystemTitle = cipher.SystemTitle };
            if (cipher.AuthenticationKey == null) args.KeyType |= CryptoKeyType.Authentication;
            if (cipher.BlockCipherKey == null) args.KeyType |= CryptoKeyType.BlockCipher;
            OnKeys?.Invoke(this, args);
            cipher.AuthenticationKey ??= args.AuthenticationKey;
            cipher.BlockCipherKey ??= args.BlockCipherKey;
        }
    }
}
