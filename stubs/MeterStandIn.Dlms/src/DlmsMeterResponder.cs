// Stand-in for a DLMS meter (a device): answers association, GET (with blocks and selective access), SET, ACTION and release over TCP, in HDLC or WRAPPER.
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using Gurux.DLMS;
using Gurux.DLMS.Authentication;
using Gurux.DLMS.Enums;
using Mechanism = Gurux.DLMS.Enums.Authentication;
using SecurityLevel = Gurux.DLMS.Enums.Security;

namespace MeterStandIn.Dlms;

public sealed class DlmsMeterResponder : IDisposable
{
    private TcpListener _listener;
    private CancellationTokenSource _cts;
    private uint _lastClientCounter;
    private uint _ownCounter;

    public DlmsObjectTable Objects { get; } = new();

    /// <summary>Secret of Low (password) associations.</summary>
    public byte[] LowPassword { get; set; } = System.Text.Encoding.ASCII.GetBytes("12345678");

    /// <summary>Secret of High/MD5/SHA associations.</summary>
    public byte[] HighSecret { get; set; } = System.Text.Encoding.ASCII.GetBytes("1234567812345678");

    /// <summary>GMAC keys and the meter's system title.</summary>
    public byte[] AuthenticationKey { get; set; } = System.Text.Encoding.ASCII.GetBytes("0123456789123456");
    public byte[] BlockCipherKey { get; set; } = System.Text.Encoding.ASCII.GetBytes("1234567890123456");
    public byte[] SystemTitle { get; set; } = System.Text.Encoding.ASCII.GetBytes("MTR00001");

    /// <summary>Data object whose attribute 2 shows the last invocation counter received from a ciphering client.</summary>
    public string InvocationCounterLogicalName { get; set; } = "0.0.43.1.0.255";

    /// <summary>Largest APDU the meter sends in one piece; longer GET answers go in blocks.</summary>
    public int MaxPduSize { get; set; } = 1024;

    /// <summary>Largest HDLC information field the meter sends.</summary>
    public int MaxInfoLength { get; set; } = 128;

    public int Port => ((IPEndPoint)_listener?.LocalEndpoint)?.Port ?? 0;

    public void Start(IPAddress address, int port)
    {
        Stop();
        _listener = new TcpListener(address, port);
        _listener.Start();
        _cts = new CancellationTokenSource();
        var token = _cts.Token;
        var listener = _listener;
        _ = Task.Run(async () =>
        {
            while (!token.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(token); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client, token));
            }
        });
    }

    public void Stop()
    {
        _cts?.Cancel();
        _listener?.Stop();
        _listener = null;
    }

    public void Dispose() => Stop();

    private async Task Serve(TcpClient client, CancellationToken token)
    {
        using (client)
        {
            var stream = client.GetStream();
            var session = new Session(this);
            var input = new GXByteBuffer();
            var buffer = new byte[4096];
            try
            {
                while (!token.IsCancellationRequested)
                {
                    int n = await stream.ReadAsync(buffer, token);
                    if (n == 0) return;
                    if (input.Available == 0) input.Clear();
                    input.Set(buffer, 0, n);
                    session.Interface ??= buffer[0] == GXFrames.Flag ? InterfaceType.HDLC : InterfaceType.WRAPPER;
                    while (GXFrames.TryRead(input, session.Interface.Value, out var frame))
                    {
                        foreach (var reply in session.Handle(frame)) await stream.WriteAsync(reply, token);
                    }
                }
            }
            catch (Exception e) when (e is IOException or OperationCanceledException or SocketException or ObjectDisposedException) { }
        }
    }

    /// <summary>
    /// Sends a Data-Notification built from a push setup's push_object_list (values taken from the table) to host:port
    /// and returns the APDU of the first frame that comes back (null when none comes within the wait).
    /// </summary>
    public byte[] SendPush(string host, int port, string pushSetupLogicalName, InterfaceType interfaceType, int clientAddress, int serverAddress = 1, int waitMilliseconds = 5000)
    {
        var setup = Objects.Find(pushSetupLogicalName) ?? throw new ArgumentException("No push setup " + pushSetupLogicalName);
        var body = new GXByteBuffer();
        var list = setup.Get(2) as GXArray ?? new GXArray();
        body.SetUInt8((byte)DataType.Structure);
        GXDataCodec.SetLength(body, list.Count);
        foreach (var entry in list.OfType<GXStructure>())
        {
            var target = Objects.Find(GXLnText(entry[1]));
            var raw = target == null ? null : Session.AttributeValue(target, Convert.ToInt32(entry[2]));
            body.Set(raw ?? new byte[] { 0 });
        }
        var apdu = new GXByteBuffer();
        apdu.SetUInt8(GXApdu.DataNotification);
        apdu.SetUInt32(Interlocked.Increment(ref _ownCounter));
        var now = new GXByteBuffer();
        GXDateTimeCodec.WriteDateTime(now, new GXDateTime(DateTime.Now));
        apdu.SetUInt8((byte)now.Size);
        apdu.Set(now.Data);
        apdu.Set(body.Data);
        byte[] frame = interfaceType == InterfaceType.WRAPPER
            ? GXFrames.Wrapper(serverAddress, clientAddress, apdu.Data)
            : GXFrames.Hdlc(clientAddress, 1, serverAddress, GXFrames.IControl(0, 0), GXFrames.LlcResponse.Concat(apdu.Data).ToArray(), false, 0);
        using var tcp = new TcpClient();
        tcp.Connect(host, port);
        var stream = tcp.GetStream();
        stream.Write(frame);
        stream.ReadTimeout = waitMilliseconds;
        var input = new GXByteBuffer();
        var buffer = new byte[1024];
        try
        {
            while (true)
            {
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n == 0) return null;
                input.Set(buffer, 0, n);
                if (GXFrames.TryRead(input, interfaceType, out var reply))
                    return interfaceType == InterfaceType.HDLC ? GXFrames.StripLlc(reply.Info) : reply.Info;
            }
        }
        catch (IOException) { return null; }
    }

    private static string GXLnText(object value) => value is byte[] b && b.Length == 6 ? string.Join(".", b) : value?.ToString();

    /// <summary>One client connection: link state, association and pending blocks.</summary>
    private sealed class Session
    {
        private readonly DlmsMeterResponder _meter;
        private bool _connected, _associated, _hlsPending, _ciphered;
        private Mechanism _mechanism;
        private SecurityLevel _security;
        private byte[] _ctoS, _stoC, _clientTitle;
        private int _maxPdu = 0xFFFF;
        private int _maxInfoTx;
        private int _vr, _vs;
        private byte[] _lastSent;
        private int _lastSentNs = -1;
        private readonly Queue<byte[]> _segments = new();
        private GXFrame _peer;
        private readonly GXByteBuffer _incoming = new();
        private byte[] _blockData;
        private int _blockSize;

        public InterfaceType? Interface;

        public Session(DlmsMeterResponder meter) { _meter = meter; _maxInfoTx = meter.MaxInfoLength; }

        public IEnumerable<byte[]> Handle(GXFrame frame)
        {
            _peer = frame;
            if (frame.Interface == InterfaceType.WRAPPER)
            {
                var reply = Apdu(frame.Info);
                if (reply != null) yield return GXFrames.Wrapper(frame.Target, frame.Source, reply);
                yield break;
            }
            byte c = frame.Control;
            if (c == GXFrames.Snrm)
            {
                var (tx, rx) = GXFrames.ParseHdlcParameters(frame.Info, _meter.MaxInfoLength, _meter.MaxInfoLength);
                _maxInfoTx = Math.Min(_meter.MaxInfoLength, rx);
                _connected = true;
                _associated = _hlsPending = false;
                _lastAare = null;
                _vr = _vs = 0;
                _segments.Clear();
                _lastSentNs = -1;
                yield return Frame(GXFrames.Ua, GXFrames.HdlcParameters(_maxInfoTx, _meter.MaxInfoLength));
                yield break;
            }
            if (c == GXFrames.Disc)
            {
                bool was = _connected;
                _connected = _associated = _hlsPending = false;
                _lastAare = null;
                yield return Frame(was ? GXFrames.Ua : GXFrames.Dm);
                yield break;
            }
            if (!_connected) { yield return Frame(GXFrames.Dm); yield break; }
            if (GXFrames.IsRR(c))
            {
                int nr = c >> 5;
                if (nr == ((_lastSentNs + 1) & 7) && _segments.Count > 0) yield return SendI(_segments.Dequeue());
                else if (_lastSent != null) yield return _lastSent;
                yield break;
            }
            if (!GXFrames.IsIFrame(c)) { yield return Frame(GXFrames.Frmr); yield break; }
            int ns = (c >> 1) & 7;
            if (ns != _vr)
            {
                // A repeated frame: answer it again as before.
                if (_lastSent != null) yield return _lastSent;
                yield break;
            }
            _vr = (_vr + 1) & 7;
            _incoming.Set(_incoming.Size == 0 ? GXFrames.StripLlc(frame.Info) : frame.Info);
            if (frame.Segmented)
            {
                yield return _lastSent = Frame(GXFrames.RRControl(_vr));
                yield break;
            }
            var apdu = _incoming.Data;
            _incoming.Clear();
            var answer = Apdu(apdu);
            if (answer == null) yield break;
            var data = GXFrames.LlcResponse.Concat(answer).ToArray();
            _segments.Clear();
            for (int pos = 0; pos < data.Length; pos += _maxInfoTx)
                _segments.Enqueue(data.AsSpan(pos, Math.Min(_maxInfoTx, data.Length - pos)).ToArray());
            yield return SendI(_segments.Dequeue());
        }

        private byte[] Frame(byte control, byte[] info = null, bool segmented = false) =>
            GXFrames.Hdlc(_peer.Source, 1, _peer.Target, control, info, segmented, _peer.TargetSize);

        private byte[] SendI(byte[] info)
        {
            _lastSentNs = _vs;
            _lastSent = Frame(GXFrames.IControl(_vs, _vr), info, _segments.Count > 0);
            _vs = (_vs + 1) & 7;
            return _lastSent;
        }

        private static byte[] Exception(ExceptionServiceError error) => new byte[] { GXApdu.ExceptionResponse, 1, (byte)error };

        private byte[] Apdu(byte[] apdu)
        {
            if (apdu.Length == 0) return null;
            var bb = new GXByteBuffer(apdu);
            byte tag = bb.GetUInt8();
            switch (tag)
            {
                case GXApdu.Aarq: return Associate(apdu);
                case GXApdu.Rlrq:
                    _associated = _hlsPending = false;
                    _lastAare = null;
                    return new byte[] { GXApdu.Rlre, 0x03, 0x80, 0x01, 0x00 };
            }
            if (!_associated && !_hlsPending) return Exception(ExceptionServiceError.ServiceNotSupported);
            if (GXApdu.IsGlo(tag))
            {
                if (!_ciphered) return Exception(ExceptionServiceError.DecipheringError);
                try
                {
                    apdu = GXHls.Unprotect(bb, _clientTitle, _meter.AuthenticationKey, _meter.BlockCipherKey, out uint ic, out _);
                    if (ic <= _meter._lastClientCounter) return Exception(ExceptionServiceError.InvocationCounterError);
                    Counter(ic);
                }
                catch (GXDLMSExceptionResponse) { return Exception(ExceptionServiceError.DecipheringError); }
                bb = new GXByteBuffer(apdu);
                tag = bb.GetUInt8();
            }
            else if (_ciphered && _security != SecurityLevel.None) return Exception(ExceptionServiceError.DecipheringError);
            byte[] answer;
            switch (tag)
            {
                case GXApdu.GetRequest: answer = Get(bb); break;
                case GXApdu.SetRequest: answer = Set(bb); break;
                case GXApdu.ActionRequest: answer = Action(bb); break;
                default: return Exception(ExceptionServiceError.ServiceNotSupported);
            }
            if (_ciphered && _security != SecurityLevel.None)
                answer = GXHls.Protect(GXApdu.GloOf(answer[0]), _security, _meter.SystemTitle, Interlocked.Increment(ref _meter._ownCounter),
                    _meter.AuthenticationKey, _meter.BlockCipherKey, answer);
            return answer;
        }

        private void Counter(uint ic)
        {
            _meter._lastClientCounter = ic;
            var o = _meter.Objects.Find(_meter.InvocationCounterLogicalName);
            o?.Set(2, ic, DataType.UInt32);
        }

        private byte[] _lastAarq, _lastAare;

        private byte[] Associate(byte[] apdu)
        {
            // A repeated AARQ (the client sent it again) gets the same AARE; the association is not started over.
            if (_lastAare != null && apdu.SequenceEqual(_lastAarq)) return _lastAare;
            _lastAarq = apdu;
            return _lastAare = NewAssociation(apdu);
        }

        private byte[] NewAssociation(byte[] apdu)
        {
            _associated = _hlsPending = false;
            var rq = GXApdu.Parse(apdu);
            var rs = new GXApdu.Association { Ciphered = rq.Ciphered, Mechanism = rq.Mechanism, Result = 0, Diagnostic = 0 };
            _mechanism = rq.Mechanism;
            _ciphered = rq.Ciphered;
            _clientTitle = rq.CallingTitle;
            _security = SecurityLevel.None;
            byte[] initiate = rq.UserInformation ?? System.Array.Empty<byte>();
            bool ok = true;
            if (initiate.Length > 0 && initiate[0] == GXApdu.GloInitiateRequest)
            {
                try
                {
                    var b = new GXByteBuffer(initiate) { Position = 1 };
                    initiate = GXHls.Unprotect(b, _clientTitle, _meter.AuthenticationKey, _meter.BlockCipherKey, out uint ic, out _security);
                    if (ic <= _meter._lastClientCounter) ok = false;
                    else Counter(ic);
                }
                catch (GXDLMSExceptionResponse) { ok = false; }
            }
            switch (rq.Mechanism)
            {
                case Mechanism.None: break;
                case Mechanism.Low:
                    ok &= rq.AuthenticationValue != null && _meter.LowPassword != null && rq.AuthenticationValue.SequenceEqual(_meter.LowPassword);
                    break;
                case Mechanism.High:
                case Mechanism.HighMD5:
                case Mechanism.HighSHA1:
                case Mechanism.HighSHA256:
                case Mechanism.HighGMAC:
                    _ctoS = rq.AuthenticationValue;
                    _stoC = RandomNumberGenerator.GetBytes(16);
                    rs.AuthenticationValue = _stoC;
                    break;
                default: ok = false; break;
            }
            if (rq.Mechanism == Mechanism.HighGMAC) rs.RespondingTitle = _meter.SystemTitle;
            var (conformance, maxPdu) = initiate.Length > 0 && ok ? GXApdu.ParseInitiate(initiate) : (Conformance.None, (ushort)0);
            if (!ok)
            {
                rs.Result = 1;
                rs.Diagnostic = 13;
                return GXApdu.BuildAare(rs);
            }
            _maxPdu = maxPdu == 0 ? 0xFFFF : maxPdu;
            var supported = Conformance.Get | Conformance.Set | Conformance.Action | Conformance.SelectiveAccess
                | Conformance.BlockTransferWithGetOrRead | Conformance.MultipleReferences;
            var response = GXApdu.BuildInitiateResponse(conformance & supported, (ushort)_meter.MaxPduSize);
            rs.UserInformation = _security == SecurityLevel.None ? response
                : GXHls.Protect(GXApdu.GloInitiateResponse, _security, _meter.SystemTitle, Interlocked.Increment(ref _meter._ownCounter),
                    _meter.AuthenticationKey, _meter.BlockCipherKey, response);
            if (rq.Mechanism >= Mechanism.High) _hlsPending = true;
            else _associated = true;
            return GXApdu.BuildAare(rs);
        }

        private byte[] Secret => _mechanism == Mechanism.Low ? _meter.LowPassword : _meter.HighSecret;

        private static (ObjectType type, string ln, int index) Descriptor(GXByteBuffer bb)
        {
            var type = (ObjectType)bb.GetUInt16();
            var ln = string.Join(".", bb.GetBytes(6));
            return (type, ln, bb.GetInt8());
        }

        /// <summary>The encoded value of an attribute: the logical name, a running clock, or the stored value.</summary>
        internal static byte[] AttributeValue(DlmsObject o, int index)
        {
            var bb = new GXByteBuffer();
            if (index == 1) { GXDataCodec.SetData(bb, DataType.OctetString, o.LogicalName.Split('.').Select(byte.Parse).ToArray()); return bb.Data; }
            if (o.ClassId == ObjectType.Clock && index == 2)
            {
                // The local time of the zone attribute 3 states (its deviation: minutes from local time to UTC).
                var now = new GXDateTime((DateTimeOffset.Now + o.ClockOffset).ToOffset(TimeSpan.FromMinutes(-Convert.ToInt32(o.Get(3) ?? 0))));
                GXDataCodec.SetData(bb, DataType.OctetString, now);
                return bb.Data;
            }
            if (o.ClassId == ObjectType.ProfileGeneric && index == 2 && o.Buffer != null)
            {
                GXDataCodec.SetData(bb, DataType.Array, o.Buffer(o));
                return bb.Data;
            }
            return o.GetRaw(index);
        }

        private byte[] Get(GXByteBuffer bb)
        {
            byte type = bb.GetUInt8();
            byte invoke = bb.GetUInt8();
            if (type == 2)
            {
                uint block = bb.GetUInt32();
                if (_blockData == null) return GetError(invoke, ErrorCode.NoLongGetOrReadInProgress);
                return Block(invoke, block + 1);
            }
            if (type != 1) return GetError(invoke, ErrorCode.OtherReason);
            if (_hlsPending) return GetError(invoke, ErrorCode.ReadWriteDenied);
            var (classId, ln, index) = Descriptor(bb);
            var o = _meter.Objects.Find(ln);
            if (o == null) return GetError(invoke, ErrorCode.UndefinedObject);
            if (classId == ObjectType.AssociationLogicalName && index == 2 && o.ClassId == ObjectType.AssociationLogicalName && o.GetRaw(2) == null)
                return Data(invoke, ObjectList());
            var raw = AttributeValue(o, index);
            if (raw == null) return GetError(invoke, ErrorCode.UnavailableObject);
            if (bb.Available > 0 && bb.GetUInt8() != 0)
            {
                byte selector = bb.GetUInt8();
                var parameters = GXDataCodec.GetData(bb) as GXStructure;
                raw = Select(o, raw, selector, parameters);
            }
            return Data(invoke, raw);
        }

        private byte[] ObjectList()
        {
            var a = new GXArray();
            foreach (var o in _meter.Objects.All)
                a.Add(new GXStructure { (ushort)o.ClassId, (byte)o.Version, o.LogicalName.Split('.').Select(byte.Parse).ToArray(), new GXStructure { new GXArray(), new GXArray() } });
            var bb = new GXByteBuffer();
            GXDataCodec.SetData(bb, DataType.Array, a);
            return bb.Data;
        }

        /// <summary>Selective access to a profile buffer: by range of the first date-time column (1) or by entry numbers (2).</summary>
        private static byte[] Select(DlmsObject o, byte[] raw, byte selector, GXStructure p)
        {
            if (o.ClassId != ObjectType.ProfileGeneric || p == null) return raw;
            var rows = GXDataCodec.GetData(new GXByteBuffer(raw)) as GXArray ?? new GXArray();
            var result = new GXArray();
            if (selector == 1 && p.Count >= 3)
            {
                var from = ToDate(p[1]);
                var to = ToDate(p[2]);
                foreach (var row in rows.OfType<GXStructure>())
                {
                    var t = row.Count > 0 ? ToDate(row[0]) : null;
                    if (t != null && from != null && to != null && t.Value >= from.Value && t.Value <= to.Value) result.Add(row);
                }
            }
            else if (selector == 2 && p.Count >= 2)
            {
                long first = Math.Max(1, Convert.ToInt64(p[0]));
                long last = Convert.ToInt64(p[1]);
                if (last == 0) last = rows.Count;
                for (long i = first; i <= last && i <= rows.Count; ++i) result.Add(rows[(int)i - 1]);
            }
            else return raw;
            var bb = new GXByteBuffer();
            GXDataCodec.SetData(bb, DataType.Array, result);
            return bb.Data;
        }

        private static DateTimeOffset? ToDate(object v) => v switch
        {
            GXDateTime d => d.Value,
            byte[] b when b.Length == 12 => GXDataCodec.AsDateTime(b).Value,
            _ => null
        };

        private static byte[] GetError(byte invoke, ErrorCode error) => new byte[] { GXApdu.GetResponse, 1, invoke, 1, (byte)error };

        private byte[] Data(byte invoke, byte[] raw)
        {
            int limit = Math.Min(_maxPdu, _meter.MaxPduSize) - 16;
            if (raw.Length + 4 <= limit)
            {
                _blockData = null;
                return new byte[] { GXApdu.GetResponse, 1, invoke, 0 }.Concat(raw).ToArray();
            }
            _blockData = raw;
            _blockSize = Math.Max(16, limit);
            return Block(invoke, 1);
        }

        private byte[] Block(byte invoke, uint number)
        {
            int start = (int)(number - 1) * _blockSize;
            if (start >= _blockData.Length && _blockData.Length > 0) return GetError(invoke, ErrorCode.DataBlockNumberInvalid);
            int count = Math.Min(_blockSize, _blockData.Length - start);
            bool last = start + count >= _blockData.Length;
            var bb = new GXByteBuffer();
            bb.Set(new byte[] { GXApdu.GetResponse, 2, invoke, (byte)(last ? 1 : 0) });
            bb.SetUInt32(number);
            bb.SetUInt8(0);
            GXDataCodec.SetLength(bb, count);
            bb.Set(_blockData, start, count);
            if (last) _blockData = null;
            return bb.Data;
        }

        private byte[] Set(GXByteBuffer bb)
        {
            byte type = bb.GetUInt8();
            byte invoke = bb.GetUInt8();
            byte Result(ErrorCode e) => (byte)e;
            if (type != 1) return new byte[] { GXApdu.SetResponse, 1, invoke, Result(ErrorCode.OtherReason) };
            if (_hlsPending) return new byte[] { GXApdu.SetResponse, 1, invoke, Result(ErrorCode.ReadWriteDenied) };
            var (classId, ln, index) = Descriptor(bb);
            if (bb.GetUInt8() != 0) { bb.GetUInt8(); GXDataCodec.GetData(bb); }
            int start = bb.Position;
            object value;
            try { value = GXDataCodec.GetData(bb); }
            catch (System.Exception) { return new byte[] { GXApdu.SetResponse, 1, invoke, Result(ErrorCode.UnmatchedType) }; }
            var raw = bb.SubArrayOf(start);
            var o = _meter.Objects.Find(ln);
            if (o == null) return new byte[] { GXApdu.SetResponse, 1, invoke, Result(ErrorCode.UndefinedObject) };
            if (index == 1) return new byte[] { GXApdu.SetResponse, 1, invoke, Result(ErrorCode.ReadWriteDenied) };
            if (o.ClassId == ObjectType.Clock && index == 2)
            {
                var t = ToDate(value);
                if (t == null) return new byte[] { GXApdu.SetResponse, 1, invoke, Result(ErrorCode.UnmatchedType) };
                o.ClockOffset = t.Value - DateTimeOffset.Now;
            }
            else if (o.ClassId == ObjectType.AssociationLogicalName && index == 7 && value is byte[] secret)
            {
                // The association's own mechanism (the last byte of its mechanism name, attribute 6) when it names one, else the session's.
                var mechanism = o.Get(6) is byte[] name && name.Length > 0 ? (Mechanism)name[^1] : _mechanism;
                if (mechanism == Mechanism.Low) _meter.LowPassword = secret;
                else if (mechanism != Mechanism.None) _meter.HighSecret = secret;
                o.SetRaw(index, raw);
            }
            else o.SetRaw(index, raw);
            return new byte[] { GXApdu.SetResponse, 1, invoke, 0 };
        }

        private byte[] Action(GXByteBuffer bb)
        {
            byte type = bb.GetUInt8();
            byte invoke = bb.GetUInt8();
            if (type != 1) return new byte[] { GXApdu.ActionResponse, 1, invoke, (byte)ErrorCode.OtherReason, 0 };
            var (classId, ln, method) = Descriptor(bb);
            object parameter = bb.GetUInt8() != 0 ? GXDataCodec.GetData(bb) : null;
            byte[] Ok(byte[] data = null) => data == null
                ? new byte[] { GXApdu.ActionResponse, 1, invoke, 0, 0 }
                : new byte[] { GXApdu.ActionResponse, 1, invoke, 0, 1, 0 }.Concat(data).ToArray();
            byte[] Fail(ErrorCode e) => new byte[] { GXApdu.ActionResponse, 1, invoke, (byte)e, 0 };
            if (classId == ObjectType.AssociationLogicalName && method == 1)
            {
                if (!_hlsPending) return Fail(ErrorCode.ReadWriteDenied);
                _hlsPending = false;
                if (!GXHls.Check(_mechanism, _stoC, parameter as byte[], Secret, _clientTitle, _meter.AuthenticationKey, _meter.BlockCipherKey))
                    return Fail(ErrorCode.OtherReason);
                _associated = true;
                var answer = GXHls.Answer(_mechanism, _ctoS, Secret, _meter.SystemTitle, Interlocked.Increment(ref _meter._ownCounter),
                    _meter.AuthenticationKey, _meter.BlockCipherKey);
                var d = new GXByteBuffer();
                GXDataCodec.SetData(d, DataType.OctetString, answer);
                return Ok(d.Data);
            }
            if (_hlsPending) return Fail(ErrorCode.ReadWriteDenied);
            var o = _meter.Objects.Find(ln);
            if (o == null) return Fail(ErrorCode.UndefinedObject);
            switch (o.ClassId)
            {
                case ObjectType.AssociationLogicalName when method == 2 && parameter is byte[] wrapped && _meter.HighSecret?.Length == 16:
                    {
                        using var aes = Aes.Create();
                        aes.Key = _meter.HighSecret;
                        _meter.HighSecret = aes.DecryptEcb(wrapped, PaddingMode.None);
                        break;
                    }
                case ObjectType.ProfileGeneric when method == 1:
                    o.Set(2, new GXArray(), DataType.Array);
                    break;
                case ObjectType.ProfileGeneric when method == 2:
                    {
                        var rows = o.Get(2) as GXArray ?? new GXArray();
                        var row = new GXByteBuffer();
                        var captures = o.Get(3) as GXArray ?? new GXArray();
                        row.SetUInt8((byte)DataType.Structure);
                        GXDataCodec.SetLength(row, captures.Count);
                        foreach (var c in captures.OfType<GXStructure>())
                        {
                            var target = _meter.Objects.Find(GXLnText(c[1]));
                            row.Set((target == null ? null : AttributeValue(target, Convert.ToInt32(c[2]))) ?? new byte[] { 0 });
                        }
                        var all = new GXByteBuffer();
                        all.SetUInt8((byte)DataType.Array);
                        GXDataCodec.SetLength(all, rows.Count + 1);
                        var old = o.GetRaw(2);
                        if (old != null && rows.Count > 0)
                        {
                            var ob = new GXByteBuffer(old) { Position = 1 };
                            GXDataCodec.GetLength(ob);
                            all.Set(ob.Remaining());
                        }
                        all.Set(row.Data);
                        o.SetRaw(2, all.Data);
                        break;
                    }
                case ObjectType.DisconnectControl when method == 1 || method == 2:
                    o.Set(2, method == 2, DataType.Boolean);
                    o.Set(3, new GXEnum((byte)(method == 2 ? 1 : 0)), DataType.Enum);
                    break;
                // InterfacesPasswords: security_activate sets the security policy.
                case ObjectType.SecuritySetup when method == 1:
                    o.Set(2, parameter is GXEnum policy ? policy : new GXEnum(Convert.ToByte(parameter)), DataType.Enum);
                    break;
                case ObjectType.Clock when method == 6:
                    o.ClockOffset += TimeSpan.FromSeconds(Convert.ToInt32(parameter));
                    break;
                // tarification: activate_passive_calendar copies the passive seasons, weeks and days into the active ones.
                case ObjectType.ActivityCalendar when method == 1:
                    // Only seasons, weeks and days are copied here, while the DLMS activity
                    // calendar also makes the passive calendar name (attribute 6) the active one
                    // (attribute 2).
                    for (var i = 3; i <= 5; i++) o.SetRaw(i, o.GetRaw(i + 4));
                    break;
                // relays: reset clears the arbitrator's most recent requests and last outcome.
                case ObjectType.Arbitrator when method == 2:
                    {
                        var requests = new GXArray();
                        requests.AddRange((o.Get(5) as GXArray ?? new GXArray()).Select(x => new GXBitString("00")));
                        o.Set(5, requests);
                    }
                    o.Set(6, (byte)0, DataType.UInt8);
                    break;
                // state:
                case ObjectType.Register when method == 1:
                // the tilt sensor's blocking events state: method 1 clears its limit indication likewise
                case ObjectType.Data when method == 1:
                    {
                        // reset: the value to 0 in its own type
                        var raw = o.GetRaw(2);
                        o.SetRaw(2, raw.Take(1).Concat(new byte[raw.Length - 1]).ToArray());
                        break;
                    }
                // other commands: request_action puts the requestor's (1-based) actions in its row of the most recent requests.
                case ObjectType.Arbitrator when method == 1 && parameter is GXStructure request:
                    {
                        var requests = o.Get(5) as GXArray ?? new GXArray();
                        requests[Convert.ToInt32(request[0]) - 1] = request[1];
                        o.Set(5, requests);
                        break;
                    }
            }
            // Methods matched by no case get success with nothing changed, as clock methods other
            // than shift_time (6) do, though in the DLMS clock class they adjust the time.
            return Ok();
        }
    }
}

internal static class GXByteBufferExtensions
{
    public static byte[] SubArrayOf(this GXByteBuffer bb, int start) => bb.Data.AsSpan(start, bb.Position - start).ToArray();
}
