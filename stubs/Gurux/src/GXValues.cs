// Stand-in for the Gurux DLMS library (not served here): the value holders that A-XDR decoding gives and encoding takes.
namespace Gurux.DLMS
{
    public class GXStructure : List<object> { }

    public class GXArray : List<object> { }

    public class GXEnum
    {
        public GXEnum() { }
        public GXEnum(byte value) { Value = value; }
        public byte Value { get; set; }
        public override string ToString() => Value.ToString();
    }

    /// <summary>A bit string written as '0'/'1' characters, first bit first.</summary>
    public class GXBitString
    {
        public GXBitString() { Value = string.Empty; }
        public GXBitString(string value) { Value = value ?? string.Empty; }
        public string Value { get; set; }
        public override string ToString() => Value;
    }
}

namespace Gurux.DLMS.Objects
{
    public class GXKeyValuePair<TKey, TValue>
    {
        public GXKeyValuePair() { }
        public GXKeyValuePair(TKey key, TValue value) { Key = key; Value = value; }
        public TKey Key { get; set; }
        public TValue Value { get; set; }
        public override string ToString() => Key + " " + Value;
    }
}
