// Stand-in for a DLMS meter (a device): the meter's COSEM objects, each attribute held as its A-XDR encoding.
using Gurux.DLMS;
using Gurux.DLMS.Enums;

namespace MeterStandIn.Dlms;

/// <summary>One COSEM object of the meter: class id, logical name and attribute values (attribute 1 is the logical name).</summary>
public sealed class DlmsObject
{
    private readonly Dictionary<int, byte[]> _attributes = new();
    private readonly object _lock = new();

    internal DlmsObject(ObjectType classId, string logicalName, int version)
    {
        ClassId = classId;
        LogicalName = logicalName;
        Version = version;
    }

    public ObjectType ClassId { get; }

    public string LogicalName { get; }

    public int Version { get; }

    /// <summary>A profile whose buffer (attribute 2) is computed when read, from its capture objects at that moment; null: the buffer held.</summary>
    public Func<DlmsObject, GXArray> Buffer { get; set; }

    /// <summary>A clock's time runs from the machine clock plus this offset (set by writing attribute 2, moved by method 6 shift_time).</summary>
    internal TimeSpan ClockOffset { get; set; }

    /// <summary>Sets an attribute; DataType.None takes the type from the value (GXStructure, GXArray, GXDateTime, numbers, strings, byte[]).</summary>
    public void Set(int attribute, object value, DataType type = DataType.None)
    {
        var bb = new GXByteBuffer();
        GXDataCodec.SetData(bb, type, value);
        SetRaw(attribute, bb.Data);
    }

    /// <summary>The attribute's decoded value (null when unset).</summary>
    public object Get(int attribute)
    {
        var raw = GetRaw(attribute);
        return raw == null ? null : GXDataCodec.GetData(new GXByteBuffer(raw));
    }

    public IReadOnlyCollection<int> Attributes { get { lock (_lock) return _attributes.Keys.ToArray(); } }

    internal void SetRaw(int attribute, byte[] encoded) { lock (_lock) _attributes[attribute] = encoded; }

    internal byte[] GetRaw(int attribute) { lock (_lock) return _attributes.TryGetValue(attribute, out var v) ? v : null; }
}

/// <summary>The meter's object table, keyed by logical name.</summary>
public sealed class DlmsObjectTable
{
    private readonly Dictionary<string, DlmsObject> _objects = new();

    public DlmsObject Add(ObjectType classId, string logicalName, int version = 0)
    {
        var o = new DlmsObject(classId, logicalName, version);
        lock (_objects) _objects[logicalName] = o;
        return o;
    }

    public DlmsObject Find(string logicalName)
    {
        lock (_objects) return _objects.TryGetValue(logicalName, out var o) ? o : null;
    }

    public IReadOnlyList<DlmsObject> All { get { lock (_objects) return _objects.Values.ToList(); } }
}
