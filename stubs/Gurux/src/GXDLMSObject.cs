// Stand-in for the Gurux DLMS library (not served here): the COSEM object base, attribute settings and the object factory.
using System.Collections;
using System.Text;
using Gurux.DLMS.Enums;
using Gurux.DLMS.ManufacturerSettings;

namespace Gurux.DLMS.ManufacturerSettings
{
    /// <summary>Type, UI type and access of one attribute (or method) of an object.</summary>
    public class GXDLMSAttributeSettings
    {
        public GXDLMSAttributeSettings() { }
        public GXDLMSAttributeSettings(int index) { Index = index; }
        public int Index { get; set; }
        public DataType Type { get; set; }
        public DataType UIType { get; set; }
        public AccessMode Access { get; set; } = AccessMode.ReadWrite;
        public MethodAccessMode MethodAccess { get; set; } = MethodAccessMode.Access;
        internal bool AccessSet;
    }

    public class GXAttributeCollection : List<GXDLMSAttributeSettings>
    {
        public GXDLMSAttributeSettings Find(int index) => this.FirstOrDefault(a => a.Index == index);

        internal GXDLMSAttributeSettings Get(int index)
        {
            var a = Find(index);
            if (a == null) { a = new GXDLMSAttributeSettings(index); Add(a); }
            return a;
        }
    }
}

namespace Gurux.DLMS.Objects
{
    public class GXDLMSObject
    {
        private readonly Dictionary<int, object> _values = new();

        public GXDLMSObject() : this(ObjectType.None, null) { }

        protected GXDLMSObject(ObjectType type, string logicalName)
        {
            ObjectType = type;
            LogicalName = logicalName ?? "0.0.0.0.0.0";
        }

        public ObjectType ObjectType { get; set; }

        public string LogicalName { get; set; }

        internal string Description { get; set; }

        internal int Version { get; set; }

        public GXAttributeCollection Attributes { get; } = new();

        internal GXAttributeCollection MethodAttributes { get; } = new();

        public DataType GetDataType(int index) => Attributes.Find(index)?.Type ?? DataType.None;

        public void SetDataType(int index, DataType type) => Attributes.Get(index).Type = type;

        public DataType GetUIDataType(int index) => Attributes.Find(index)?.UIType ?? DataType.None;

        public void SetUIDataType(int index, DataType type) => Attributes.Get(index).UIType = type;

        internal AccessMode GetAccess(int index) => Attributes.Find(index)?.Access ?? AccessMode.ReadWrite;

        internal void SetAccess(int index, AccessMode access) { var a = Attributes.Get(index); a.Access = access; a.AccessSet = true; }

        internal MethodAccessMode GetMethodAccess(int index) => MethodAttributes.Find(index)?.MethodAccess ?? MethodAccessMode.Access;

        internal void SetMethodAccess(int index, MethodAccessMode access) => MethodAttributes.Get(index).MethodAccess = access;

        internal virtual int GetAttributeCount() => Math.Max(1, _values.Keys.DefaultIfEmpty(1).Max());

        public override string ToString() => LogicalName + (string.IsNullOrEmpty(Description) ? "" : " " + Description);

        /// <summary>The value to put on the wire for an attribute (before A-XDR encoding).</summary>
        internal virtual object GetValue(int index) => index == 1 ? GXLn.ToBytes(LogicalName) : _values.GetValueOrDefault(index);

        /// <summary>Takes a decoded attribute value into the object; returns the value as the object now holds it.</summary>
        internal virtual object SetValue(int index, object value)
        {
            if (index == 1)
            {
                LogicalName = GXLn.ToString(value);
                return LogicalName;
            }
            return _values[index] = UI(index, value);
        }

        /// <summary>The A-XDR type an attribute is written with when neither the map nor a read gave one.</summary>
        internal virtual DataType GetDefaultType(int index) => index == 1 ? DataType.OctetString : DataType.None;

        internal DataType WireType(int index)
        {
            var t = GetDataType(index);
            return t != DataType.None ? t : GetDefaultType(index);
        }

        /// <summary>Applies the attribute's UI type (octet strings to dates or text).</summary>
        internal object UI(int index, object value) => GXDataCodec.ChangeType(value, GetUIDataType(index));

        internal static List<object> Items(object value) => value is IEnumerable e && value is not string && value is not byte[] ? e.Cast<object>().ToList() : new List<object>();

        internal static GXDateTime Date(object value) => value switch
        {
            null => null,
            GXDateTime d => d,
            byte[] b when b.Length == 12 => GXDateTimeCodec.ReadDateTime(new GXByteBuffer(b)),
            byte[] b when b.Length == 5 => GXDateTimeCodec.ReadDate(new GXByteBuffer(b)),
            byte[] b when b.Length == 4 => GXDateTimeCodec.ReadTime(new GXByteBuffer(b)),
            byte[] => null,
            _ => GXDataCodec.AsDateTime(value)
        };

        internal static byte[] DateBytes(GXDateTime value)
        {
            if (value == null) return System.Array.Empty<byte>();
            var bb = new GXByteBuffer();
            if (value is GXDate) GXDateTimeCodec.WriteDate(bb, value);
            else if (value is GXTime) GXDateTimeCodec.WriteTime(bb, value);
            else GXDateTimeCodec.WriteDateTime(bb, value);
            return bb.Data;
        }

        internal static byte[] Bytes(object value) => value switch
        {
            null => System.Array.Empty<byte>(),
            byte[] b => b,
            string s => Encoding.ASCII.GetBytes(s),
            _ => GXCommonCore.GetAsByteArray(value)
        };

        internal static string Text(object value) => value switch
        {
            null => null,
            byte[] b => Encoding.ASCII.GetString(b),
            _ => value.ToString()
        };

        internal static byte EnumByte(object value) => value is GXEnum e ? e.Value : Convert.ToByte(value);

        /// <summary>Creates the object class for a class id; unknown classes get a plain GXDLMSObject.</summary>
        internal static GXDLMSObject Create(ObjectType type, string ln = null)
        {
            // Only these class ids get a concrete class in this stub. The Gurux library has
            // classes for many more, such as IP4 setup and GPRS setup. Here those become plain
            // GXDLMSObject instances and count as unknown for IsKnown and onlyKnownObjects.
            GXDLMSObject o = type switch
            {
                ObjectType.Data => new GXDLMSData(),
                ObjectType.Register => new GXDLMSRegister(),
                ObjectType.ExtendedRegister => new GXDLMSExtendedRegister(),
                ObjectType.DemandRegister => new GXDLMSDemandRegister(),
                ObjectType.ProfileGeneric => new GXDLMSProfileGeneric(),
                ObjectType.Clock => new GXDLMSClock(),
                ObjectType.ScriptTable => new GXDLMSScriptTable(),
                ObjectType.SpecialDaysTable => new GXDLMSSpecialDaysTable(),
                ObjectType.AssociationLogicalName => new GXDLMSAssociationLogicalName(),
                ObjectType.ImageTransfer => new GXDLMSImageTransfer(),
                ObjectType.IecLocalPortSetup => new GXDLMSIECLocalPortSetup(),
                ObjectType.ActivityCalendar => new GXDLMSActivityCalendar(),
                ObjectType.RegisterMonitor => new GXDLMSRegisterMonitor(),
                ObjectType.ActionSchedule => new GXDLMSActionSchedule(),
                ObjectType.IecHdlcSetup => new GXDLMSHdlcSetup(),
                ObjectType.PushSetup => new GXDLMSPushSetup(),
                ObjectType.TcpUdpSetup => new GXDLMSTcpUdpSetup(),
                ObjectType.SecuritySetup => new GXDLMSSecuritySetup(),
                ObjectType.Arbitrator => new GXDLMSArbitrator(),
                ObjectType.DisconnectControl => new GXDLMSDisconnectControl(),
                ObjectType.Limiter => new GXDLMSLimiter(),
                _ => new GXDLMSObject(type, null)
            };
            if (ln != null) o.LogicalName = ln;
            return o;
        }

        internal static bool IsKnown(ObjectType type) => Create(type).GetType() != typeof(GXDLMSObject);

        /// <summary>structure{class_id, logical_name, attribute_index[, data_index]} to an object of that class.</summary>
        internal static GXDLMSObject FromReference(GXStructure s, out int attributeIndex, out int dataIndex)
        {
            var o = Create((ObjectType)Convert.ToInt32(s[0]), GXLn.ToString(s[1]));
            attributeIndex = s.Count > 2 ? Convert.ToInt32(s[2]) : 0;
            dataIndex = s.Count > 3 ? Convert.ToInt32(s[3]) : 0;
            return o;
        }

        internal static GXStructure Reference(GXDLMSObject target, int attributeIndex, int? dataIndex)
        {
            var s = new GXStructure { (ushort)(target?.ObjectType ?? ObjectType.None), GXLn.ToBytes(target?.LogicalName), (sbyte)attributeIndex };
            if (dataIndex.HasValue) s.Add((ushort)dataIndex.Value);
            return s;
        }
    }

    /// <summary>Logical name text (a.b.c.d.e.f) and its 6 bytes.</summary>
    internal static class GXLn
    {
        public static byte[] ToBytes(string ln)
        {
            var r = new byte[6];
            if (string.IsNullOrEmpty(ln)) return r;
            var parts = ln.Split('.');
            // In this stub, a name with fewer than six parts is padded with zero bytes and extra
            // parts are dropped. Gurux instead throws ArgumentException for a logical name that
            // does not have six parts.
            for (int i = 0; i < 6 && i < parts.Length; ++i) r[i] = byte.Parse(parts[i]);
            return r;
        }

        public static string ToString(object value) => value switch
        {
            byte[] b when b.Length == 6 => string.Join(".", b),
            string s => s,
            null => null,
            _ => value.ToString()
        };
    }
}
