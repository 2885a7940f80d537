// Stand-in for the Gurux DLMS library (not served here): more COSEM interface classes the callers use.
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects.Enums;

namespace Gurux.DLMS.Objects.Enums
{
    public enum ImageTransferStatus
    {
        ImageTransferNotInitiated = 0, ImageTransferInitiated = 1, ImageVerificationInitiated = 2, ImageVerificationSuccessful = 3,
        ImageVerificationFailed = 4, ImageActivationInitiated = 5, ImageActivationSuccessful = 6, ImageActivationFailed = 7
    }

    /// <summary>security_policy bits (security setup version 1).</summary>
    [Flags]
    public enum SecurityPolicy
    {
        None = 0, AuthenticatedRequest = 0x04, EncryptedRequest = 0x08, DigitallySignedRequest = 0x10,
        AuthenticatedResponse = 0x20, EncryptedResponse = 0x40, DigitallySignedResponse = 0x80
    }
}

namespace Gurux.DLMS.Objects
{
    /// <summary>A script reference: script table logical name and script selector.</summary>
    public class GXDLMSActionItem
    {
        public string LogicalName { get; set; }
        public ushort ScriptSelector { get; set; }
        internal GXStructure ToStructure() => new GXStructure { GXLn.ToBytes(LogicalName), ScriptSelector };
        internal static GXDLMSActionItem From(object value)
        {
            var s = GXDLMSObject.Items(value);
            return s.Count >= 2 ? new GXDLMSActionItem { LogicalName = GXLn.ToString(s[0]), ScriptSelector = Convert.ToUInt16(s[1]) } : new GXDLMSActionItem();
        }
    }

    public class GXRepetitionDelay
    {
        public ushort Min { get; set; }
        public ushort Exponent { get; set; }
        public ushort Max { get; set; }
    }

    public class GXDLMSPushSetup : GXDLMSObject
    {
        public GXDLMSPushSetup() : this("0.7.25.9.0.255") { }
        public GXDLMSPushSetup(string ln) : base(ObjectType.PushSetup, ln) { }
        public List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> PushObjectList { get; set; } = new();
        public ServiceType Service { get; set; }
        internal string Destination { get; set; }
        internal byte Message { get; set; }
        public List<KeyValuePair<GXDateTime, GXDateTime>> CommunicationWindow { get; set; } = new();
        public ushort RandomisationStartInterval { get; set; }
        public byte NumberOfRetries { get; set; }
        /// <summary>repetition_delay as a number (version 0/1).</summary>
        public ushort RepetitionDelay { get; set; }
        /// <summary>repetition_delay as structure{min, exponent, max} (version 2); used when set.</summary>
        public GXRepetitionDelay RepetitionDelay2 { get; set; }
        public GXDLMSObject PortReference { get; set; }
        public sbyte PushClientSAP { get; set; }
        internal override int GetAttributeCount() => 9;

        internal override object GetValue(int index)
        {
            switch (index)
            {
                case 2:
                    {
                        var a = new GXArray();
                        foreach (var p in PushObjectList) a.Add(Reference(p.Key, p.Value.AttributeIndex, p.Value.DataIndex));
                        return a;
                    }
                case 3: return new GXStructure { new GXEnum((byte)Service), Bytes(Destination), new GXEnum(Message) };
                case 4:
                    {
                        var a = new GXArray();
                        foreach (var w in CommunicationWindow) a.Add(new GXStructure { DateBytes(w.Key), DateBytes(w.Value) });
                        return a;
                    }
                case 5: return RandomisationStartInterval;
                case 6: return NumberOfRetries;
                case 7: return RepetitionDelay2 != null ? new GXStructure { RepetitionDelay2.Min, RepetitionDelay2.Exponent, RepetitionDelay2.Max } : RepetitionDelay;
                case 8: return GXLn.ToBytes(PortReference?.LogicalName);
                case 9: return PushClientSAP;
                default: return base.GetValue(index);
            }
        }

        internal override DataType GetDefaultType(int index) => index switch
        {
            2 or 4 => DataType.Array,
            3 => DataType.Structure,
            5 => DataType.UInt16,
            6 => DataType.UInt8,
            8 => DataType.OctetString,
            9 => DataType.Int8,
            _ => base.GetDefaultType(index)
        };

        internal override object SetValue(int index, object value)
        {
            switch (index)
            {
                case 2:
                    PushObjectList = new();
                    foreach (var s in Items(value).OfType<GXStructure>())
                    {
                        var o = FromReference(s, out int attr, out int data);
                        PushObjectList.Add(new GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>(o, new GXDLMSCaptureObject(attr, data)));
                    }
                    return PushObjectList;
                case 3:
                    {
                        var s = Items(value);
                        if (s.Count >= 3) { Service = (ServiceType)EnumByte(s[0]); Destination = Text(s[1]); Message = EnumByte(s[2]); }
                        return Service;
                    }
                case 4:
                    CommunicationWindow = Items(value).Select(Items).Where(s => s.Count >= 2)
                        .Select(s => new KeyValuePair<GXDateTime, GXDateTime>(Date(s[0]), Date(s[1]))).ToList();
                    return CommunicationWindow;
                case 5: return RandomisationStartInterval = Convert.ToUInt16(value);
                case 6: return NumberOfRetries = Convert.ToByte(value);
                case 7:
                    if (value is GXStructure r && r.Count >= 3)
                        return RepetitionDelay2 = new GXRepetitionDelay { Min = Convert.ToUInt16(r[0]), Exponent = Convert.ToUInt16(r[1]), Max = Convert.ToUInt16(r[2]) };
                    return RepetitionDelay = Convert.ToUInt16(value);
                case 8:
                    PortReference = Create(ObjectType.None, GXLn.ToString(value));
                    return PortReference;
                case 9: return PushClientSAP = Convert.ToSByte(value);
                default: return base.SetValue(index, value);
            }
        }
    }

    public class GXDLMSLimiter : GXDLMSObject
    {
        public GXDLMSLimiter() : this(null) { }
        public GXDLMSLimiter(string ln) : base(ObjectType.Limiter, ln) { }
        public GXDLMSObject MonitoredValue { get; set; }
        public int MonitoredAttributeIndex { get; set; }
        internal object ThresholdActive { get; set; }
        public object ThresholdNormal { get; set; }
        internal object ThresholdEmergency { get; set; }
        public uint MinOverThresholdDuration { get; set; }
        public uint MinUnderThresholdDuration { get; set; }
        public GXDLMSActionItem ActionOverThreshold { get; set; } = new();
        public GXDLMSActionItem ActionUnderThreshold { get; set; } = new();
        /// <summary>
        /// This stub declares 11 attributes but maps only 2 to 7 and 11. Attributes 8 to 10 (the
        /// emergency profile, its group id list and emergency_profile_active) go to the base class
        /// here, while Gurux maps them.
        /// </summary>
        internal override int GetAttributeCount() => 11;

        internal override object GetValue(int index) => index switch
        {
            2 => Reference(MonitoredValue, MonitoredAttributeIndex, null),
            3 => ThresholdActive,
            4 => ThresholdNormal,
            5 => ThresholdEmergency,
            6 => MinOverThresholdDuration,
            7 => MinUnderThresholdDuration,
            11 => new GXStructure { ActionOverThreshold.ToStructure(), ActionUnderThreshold.ToStructure() },
            _ => base.GetValue(index)
        };

        internal override DataType GetDefaultType(int index) => index switch
        {
            2 or 11 => DataType.Structure,
            6 or 7 => DataType.UInt32,
            _ => base.GetDefaultType(index)
        };

        internal override object SetValue(int index, object value)
        {
            switch (index)
            {
                case 2:
                    if (value is GXStructure s && s.Count >= 3) { MonitoredValue = FromReference(s, out int a, out _); MonitoredAttributeIndex = a; }
                    return MonitoredValue;
                case 3: return ThresholdActive = value;
                case 4: return ThresholdNormal = value;
                case 5: return ThresholdEmergency = value;
                case 6: return MinOverThresholdDuration = Convert.ToUInt32(value);
                case 7: return MinUnderThresholdDuration = Convert.ToUInt32(value);
                case 11:
                    {
                        var items = Items(value);
                        if (items.Count >= 2) { ActionOverThreshold = GXDLMSActionItem.From(items[0]); ActionUnderThreshold = GXDLMSActionItem.From(items[1]); }
                        return new object[] { ActionOverThreshold, ActionUnderThreshold };
                    }
                default: return base.SetValue(index, value);
            }
        }
    }

    public class GXDLMSDisconnectControl : GXDLMSObject
    {
        public GXDLMSDisconnectControl() : this("0.0.96.3.10.255") { }
        public GXDLMSDisconnectControl(string ln) : base(ObjectType.DisconnectControl, ln) { }
        public bool OutputState { get; set; }
        public ControlState ControlState { get; set; }
        public ControlMode ControlMode { get; set; }
        internal override int GetAttributeCount() => 4;
        internal override object GetValue(int index) => index switch
        {
            2 => OutputState,
            3 => new GXEnum((byte)ControlState),
            4 => new GXEnum((byte)ControlMode),
            _ => base.GetValue(index)
        };
        internal override object SetValue(int index, object value) => index switch
        {
            2 => OutputState = Convert.ToBoolean(value),
            3 => ControlState = (ControlState)EnumByte(value),
            4 => ControlMode = (ControlMode)EnumByte(value),
            _ => base.SetValue(index, value)
        };
    }

    public class GXDLMSImageActivateInfo
    {
        public uint Size { get; set; }
        public byte[] Identification { get; set; }
        public byte[] Signature { get; set; }
    }

    public class GXDLMSImageTransfer : GXDLMSObject
    {
        public GXDLMSImageTransfer() : this("0.0.44.0.0.255") { }
        public GXDLMSImageTransfer(string ln) : base(ObjectType.ImageTransfer, ln) { }
        public uint ImageBlockSize { get; set; }
        public string ImageTransferredBlocksStatus { get; set; }
        public long ImageFirstNotTransferredBlockNumber { get; set; }
        public bool ImageTransferEnabled { get; set; }
        public ImageTransferStatus ImageTransferStatus { get; set; }
        public GXDLMSImageActivateInfo[] ImageActivateInfo { get; set; } = System.Array.Empty<GXDLMSImageActivateInfo>();
        internal override int GetAttributeCount() => 7;

        internal override object GetValue(int index)
        {
            switch (index)
            {
                case 2: return ImageBlockSize;
                case 3: return new GXBitString(ImageTransferredBlocksStatus);
                case 4: return (uint)ImageFirstNotTransferredBlockNumber;
                case 5: return ImageTransferEnabled;
                case 6: return new GXEnum((byte)ImageTransferStatus);
                case 7:
                    {
                        var a = new GXArray();
                        foreach (var i in ImageActivateInfo ?? System.Array.Empty<GXDLMSImageActivateInfo>())
                            a.Add(new GXStructure { i.Size, i.Identification ?? System.Array.Empty<byte>(), i.Signature ?? System.Array.Empty<byte>() });
                        return a;
                    }
                default: return base.GetValue(index);
            }
        }

        internal override object SetValue(int index, object value) => index switch
        {
            2 => ImageBlockSize = Convert.ToUInt32(value),
            3 => ImageTransferredBlocksStatus = value?.ToString(),
            4 => ImageFirstNotTransferredBlockNumber = Convert.ToInt64(value),
            5 => ImageTransferEnabled = Convert.ToBoolean(value),
            6 => ImageTransferStatus = (ImageTransferStatus)EnumByte(value),
            7 => ImageActivateInfo = Items(value).Select(Items).Where(s => s.Count >= 3)
                    .Select(s => new GXDLMSImageActivateInfo { Size = Convert.ToUInt32(s[0]), Identification = Bytes(s[1]), Signature = Bytes(s[2]) }).ToArray(),
            _ => base.SetValue(index, value)
        };
    }

    public class GXDLMSSecuritySetup : GXDLMSObject
    {
        public GXDLMSSecuritySetup() : this("0.0.43.0.0.255") { }
        public GXDLMSSecuritySetup(string ln) : base(ObjectType.SecuritySetup, ln) { }
        public SecurityPolicy SecurityPolicy { get; set; }
        internal byte SecuritySuite { get; set; }
        internal byte[] ClientSystemTitle { get; set; }
        internal byte[] ServerSystemTitle { get; set; }
        internal override int GetAttributeCount() => 5;

        /// <summary>The ACTION frames of method 2 (global_key_transfer): each key wrapped (AES key wrap) with the key-encrypting key.</summary>
        public byte[][] GlobalKeyTransfer(GXDLMSClient client, byte[] kek, List<KeyValuePair<GlobalKeyType, byte[]>> list)
        {
            if (list == null || list.Count == 0) return System.Array.Empty<byte[]>();
            var a = new GXArray();
            foreach (var k in list) a.Add(new GXStructure { new GXEnum((byte)k.Key), Gurux.DLMS.Authentication.GXHls.Wrap(kek, k.Value) });
            return client.Method(this, 2, a, DataType.Array);
        }

        internal override object GetValue(int index) => index switch
        {
            2 => new GXEnum((byte)SecurityPolicy),
            3 => new GXEnum(SecuritySuite),
            4 => ClientSystemTitle,
            5 => ServerSystemTitle,
            _ => base.GetValue(index)
        };

        internal override object SetValue(int index, object value) => index switch
        {
            2 => SecurityPolicy = (SecurityPolicy)EnumByte(value),
            3 => SecuritySuite = EnumByte(value),
            4 => ClientSystemTitle = value == null ? null : Bytes(value),
            5 => ServerSystemTitle = value == null ? null : Bytes(value),
            _ => base.SetValue(index, value)
        };
    }

    public class GXDLMSIECLocalPortSetup : GXDLMSObject
    {
        public GXDLMSIECLocalPortSetup() : this("0.0.20.0.0.255") { }
        public GXDLMSIECLocalPortSetup(string ln) : base(ObjectType.IecLocalPortSetup, ln) { }
        public OpticalProtocolMode DefaultMode { get; set; }
        internal BaudRate DefaultBaudrate { get; set; }
        internal BaudRate ProposedBaudrate { get; set; }
        /// <summary>
        /// This stub declares 9 attributes but maps only 2 to 4. Response time, device address and
        /// the passwords (5 to 9) go to the base class here, while Gurux maps them.
        /// </summary>
        internal override int GetAttributeCount() => 9;
        internal override object GetValue(int index) => index switch
        {
            2 => new GXEnum((byte)DefaultMode),
            3 => new GXEnum((byte)DefaultBaudrate),
            4 => new GXEnum((byte)ProposedBaudrate),
            _ => base.GetValue(index)
        };
        internal override object SetValue(int index, object value) => index switch
        {
            2 => DefaultMode = (OpticalProtocolMode)EnumByte(value),
            3 => DefaultBaudrate = (BaudRate)EnumByte(value),
            4 => ProposedBaudrate = (BaudRate)EnumByte(value),
            _ => base.SetValue(index, value)
        };
    }

    public class GXDLMSHdlcSetup : GXDLMSObject
    {
        public GXDLMSHdlcSetup() : this("0.0.22.0.0.255") { }
        public GXDLMSHdlcSetup(string ln) : base(ObjectType.IecHdlcSetup, ln) { }
        public BaudRate CommunicationSpeed { get; set; }
        internal int WindowSizeTransmit { get; set; }
        internal int WindowSizeReceive { get; set; }
        internal int MaximumInfoLengthTransmit { get; set; }
        internal int MaximumInfoLengthReceive { get; set; }
        public int InterCharachterTimeout { get; set; }
        public int InactivityTimeout { get; set; }
        public int DeviceAddress { get; set; }
        internal override int GetAttributeCount() => 9;
        internal override object GetValue(int index) => index switch
        {
            2 => new GXEnum((byte)CommunicationSpeed),
            3 => (byte)WindowSizeTransmit,
            4 => (byte)WindowSizeReceive,
            5 => (ushort)MaximumInfoLengthTransmit,
            6 => (ushort)MaximumInfoLengthReceive,
            7 => (ushort)InterCharachterTimeout,
            8 => (ushort)InactivityTimeout,
            9 => (ushort)DeviceAddress,
            _ => base.GetValue(index)
        };
        internal override object SetValue(int index, object value) => index switch
        {
            2 => CommunicationSpeed = (BaudRate)EnumByte(value),
            3 => WindowSizeTransmit = Convert.ToInt32(value),
            4 => WindowSizeReceive = Convert.ToInt32(value),
            5 => MaximumInfoLengthTransmit = Convert.ToInt32(value),
            6 => MaximumInfoLengthReceive = Convert.ToInt32(value),
            7 => InterCharachterTimeout = Convert.ToInt32(value),
            8 => InactivityTimeout = Convert.ToInt32(value),
            9 => DeviceAddress = Convert.ToInt32(value),
            _ => base.SetValue(index, value)
        };
    }

    public class GXDLMSTcpUdpSetup : GXDLMSObject
    {
        public GXDLMSTcpUdpSetup() : this("0.0.25.0.0.255") { }
        public GXDLMSTcpUdpSetup(string ln) : base(ObjectType.TcpUdpSetup, ln) { }
        public int Port { get; set; }
        internal string IPReference { get; set; }
        internal int MaximumSegmentSize { get; set; }
        internal int MaximumSimultaneousConnections { get; set; }
        public int InactivityTimeout { get; set; }
        internal override int GetAttributeCount() => 6;
        internal override object GetValue(int index) => index switch
        {
            2 => (ushort)Port,
            3 => GXLn.ToBytes(IPReference),
            4 => (ushort)MaximumSegmentSize,
            5 => (byte)MaximumSimultaneousConnections,
            6 => (ushort)InactivityTimeout,
            _ => base.GetValue(index)
        };
        internal override object SetValue(int index, object value) => index switch
        {
            2 => Port = Convert.ToInt32(value),
            3 => IPReference = GXLn.ToString(value),
            4 => MaximumSegmentSize = Convert.ToInt32(value),
            5 => MaximumSimultaneousConnections = Convert.ToInt32(value),
            6 => InactivityTimeout = Convert.ToInt32(value),
            _ => base.SetValue(index, value)
        };
    }

    public class GXDLMSArbitrator : GXDLMSObject
    {
        public GXDLMSArbitrator() : this(null) { }
        public GXDLMSArbitrator(string ln) : base(ObjectType.Arbitrator, ln) { }
        public GXDLMSActionItem[] Actions { get; set; } = System.Array.Empty<GXDLMSActionItem>();
        public string[] PermissionsTable { get; set; } = System.Array.Empty<string>();
        public ushort[][] WeightingsTable { get; set; } = System.Array.Empty<ushort[]>();
        internal string[] MostRecentRequestsTable { get; set; } = System.Array.Empty<string>();
        internal byte LastOutcome { get; set; }
        internal override int GetAttributeCount() => 6;

        internal override object GetValue(int index)
        {
            switch (index)
            {
                case 2: { var a = new GXArray(); a.AddRange(Actions.Select(x => x.ToStructure())); return a; }
                case 3: { var a = new GXArray(); a.AddRange(PermissionsTable.Select(x => new GXBitString(x))); return a; }
                case 4:
                    {
                        var a = new GXArray();
                        foreach (var row in WeightingsTable) { var r = new GXArray(); r.AddRange(row.Cast<object>()); a.Add(r); }
                        return a;
                    }
                case 5: { var a = new GXArray(); a.AddRange(MostRecentRequestsTable.Select(x => new GXBitString(x))); return a; }
                case 6: return LastOutcome;
                default: return base.GetValue(index);
            }
        }

        internal override object SetValue(int index, object value) => index switch
        {
            2 => Actions = Items(value).Select(GXDLMSActionItem.From).ToArray(),
            3 => PermissionsTable = Items(value).Select(x => x?.ToString()).ToArray(),
            4 => WeightingsTable = Items(value).Select(r => Items(r).Select(Convert.ToUInt16).ToArray()).ToArray(),
            5 => MostRecentRequestsTable = Items(value).Select(x => x?.ToString()).ToArray(),
            6 => LastOutcome = Convert.ToByte(value),
            _ => base.SetValue(index, value)
        };
    }

    public class GXDLMSRegisterMonitor : GXDLMSObject
    {
        public GXDLMSRegisterMonitor() : this(null) { }
        public GXDLMSRegisterMonitor(string ln) : base(ObjectType.RegisterMonitor, ln) { }
        public object[] Thresholds { get; set; } = System.Array.Empty<object>();
        /// <summary>
        /// This stub declares 4 attributes but maps only thresholds (2). The monitored value (3)
        /// and the actions (4) go to the base class here, while Gurux maps them.
        /// </summary>
        internal override int GetAttributeCount() => 4;
        internal override object GetValue(int index)
        {
            if (index != 2) return base.GetValue(index);
            var a = new GXArray();
            a.AddRange(Thresholds ?? System.Array.Empty<object>());
            return a;
        }
        internal override object SetValue(int index, object value) => index == 2 ? Thresholds = Items(value).ToArray() : base.SetValue(index, value);
    }
}
