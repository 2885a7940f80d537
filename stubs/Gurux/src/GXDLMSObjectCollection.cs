// Stand-in for the Gurux DLMS library (not served here): the object list, its lookups and its XML form.
using System.Xml;
using System.Xml.Linq;
using Gurux.DLMS.Enums;

namespace Gurux.DLMS
{
    public class GXXmlWriterSettings
    {
        /// <summary>Leaves out attributes that hold no value.</summary>
        public bool IgnoreDefaultValues { get; set; }

        /// <summary>Writes attribute values (A-XDR, hex).</summary>
        public bool Values { get; set; } = true;
    }
}

namespace Gurux.DLMS.Objects
{
    /// <summary>
    /// XML form (one element per object, named after its class):
    /// &lt;Objects&gt;&lt;GXDLMSRegister&gt;&lt;LN&gt;1.0.1.8.0.255&lt;/LN&gt;&lt;Description&gt;..&lt;/Description&gt;
    /// &lt;Attribute Index="2" Type="UInt32" UIType="None" Access="Read" /&gt;
    /// &lt;Value Index="3"&gt;02 02 0F FF 16 1E&lt;/Value&gt;&lt;/GXDLMSRegister&gt;&lt;/Objects&gt;.
    /// A Value holds the attribute's A-XDR encoding in hex. Also read: &lt;Scaler&gt;/&lt;Unit&gt; (registers) and
    /// &lt;CaptureObject ObjectType="Clock" LN="0.0.1.0.0.255" Index="2" DataIndex="0" /&gt; (profiles, push setups).
    /// </summary>
    public class GXDLMSObjectCollection : List<GXDLMSObject>
    {
        public GXDLMSObject FindByLN(ObjectType type, string ln) =>
            this.FirstOrDefault(o => (type == ObjectType.None || o.ObjectType == type) && o.LogicalName == ln);

        public GXDLMSObjectCollection GetObjects(ObjectType type)
        {
            var r = new GXDLMSObjectCollection();
            r.AddRange(this.Where(o => o.ObjectType == type));
            return r;
        }

        /// <summary>Builds objects from an association's object_list value.</summary>
        internal static GXDLMSObjectCollection FromObjectList(object value, bool onlyKnownObjects)
        {
            var r = new GXDLMSObjectCollection();
            foreach (var it in GXDLMSObject.Items(value))
            {
                var s = GXDLMSObject.Items(it);
                if (s.Count < 3) continue;
                var type = (ObjectType)Convert.ToInt32(s[0]);
                if (onlyKnownObjects && !GXDLMSObject.IsKnown(type)) continue;
                var o = GXDLMSObject.Create(type, GXLn.ToString(s[2]));
                o.Version = Convert.ToInt32(s[1]);
                if (s.Count > 3 && GXDLMSObject.Items(s[3]) is { Count: > 0 } rights)
                {
                    foreach (var a in GXDLMSObject.Items(rights[0]).Select(GXDLMSObject.Items).Where(a => a.Count >= 2))
                        o.SetAccess(Convert.ToInt32(a[0]), (AccessMode)GXDLMSObject.EnumByte(a[1]));
                }
                r.Add(o);
            }
            return r;
        }

        public static GXDLMSObjectCollection Load(Stream stream)
        {
            var doc = XDocument.Load(stream);
            var r = new GXDLMSObjectCollection();
            foreach (var e in doc.Root?.Elements() ?? Enumerable.Empty<XElement>())
            {
                var o = CreateByName(e.Name.LocalName);
                if (o == null) continue;
                if (o.GetType() == typeof(GXDLMSObject) && e.Element("ObjectType") is { } ot) o.ObjectType = Enum.Parse<ObjectType>(ot.Value, true);
                o.LogicalName = (string)e.Element("LN") ?? o.LogicalName;
                o.Description = (string)e.Element("Description");
                o.Version = (int?)e.Element("Version") ?? 0;
                foreach (var a in e.Elements("Attribute"))
                {
                    int index = (int)a.Attribute("Index");
                    if (a.Attribute("Type") is { } t) o.SetDataType(index, Enum.Parse<DataType>(t.Value, true));
                    if (a.Attribute("UIType") is { } u) o.SetUIDataType(index, Enum.Parse<DataType>(u.Value, true));
                    if (a.Attribute("Access") is { } ac) o.SetAccess(index, Enum.Parse<AccessMode>(ac.Value, true));
                }
                if (o is GXDLMSRegister reg)
                {
                    if (e.Element("Scaler") is { } sc) reg.Scaler = double.Parse(sc.Value, System.Globalization.CultureInfo.InvariantCulture);
                    if (e.Element("Unit") is { } un) reg.Unit = int.TryParse(un.Value, out int n) ? (Unit)n : Enum.Parse<Unit>(un.Value, true);
                }
                var captures = e.Elements("CaptureObject").Select(c => new GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>(
                    GXDLMSObject.Create(Enum.Parse<ObjectType>((string)c.Attribute("ObjectType"), true), (string)c.Attribute("LN")),
                    new GXDLMSCaptureObject((int?)c.Attribute("Index") ?? 2, (int?)c.Attribute("DataIndex") ?? 0))).ToList();
                if (captures.Count > 0)
                {
                    if (o is GXDLMSProfileGeneric pg) pg.CaptureObjects = captures;
                    else if (o is GXDLMSPushSetup ps) ps.PushObjectList = captures;
                }
                foreach (var v in e.Elements("Value"))
                {
                    var bytes = GXCommonCore.HexToBytes(v.Value);
                    if (bytes.Length > 0) o.SetValue((int)v.Attribute("Index"), GXDataCodec.GetData(new GXByteBuffer(bytes)));
                }
                r.Add(o);
            }
            return r;
        }

        private static GXDLMSObject CreateByName(string name)
        {
            foreach (ObjectType t in Enum.GetValues<ObjectType>())
            {
                var o = GXDLMSObject.Create(t);
                if (o.GetType().Name == name) return o;
            }
            return name == nameof(GXDLMSObject) ? new GXDLMSObject() : null;
        }

        public void Save(Stream stream, GXXmlWriterSettings settings)
        {
            settings ??= new GXXmlWriterSettings();
            var root = new XElement("Objects");
            foreach (var o in this)
            {
                var e = new XElement(o.GetType().Name, new XElement("LN", o.LogicalName));
                if (o.GetType() == typeof(GXDLMSObject)) e.Add(new XElement("ObjectType", o.ObjectType));
                if (!string.IsNullOrEmpty(o.Description)) e.Add(new XElement("Description", o.Description));
                if (o.Version != 0) e.Add(new XElement("Version", o.Version));
                foreach (var a in o.Attributes.OrderBy(a => a.Index))
                {
                    var x = new XElement("Attribute", new XAttribute("Index", a.Index));
                    if (a.Type != DataType.None) x.Add(new XAttribute("Type", a.Type));
                    if (a.UIType != DataType.None) x.Add(new XAttribute("UIType", a.UIType));
                    if (a.AccessSet) x.Add(new XAttribute("Access", a.Access));
                    if (x.HasAttributes && x.Attributes().Count() > 1) e.Add(x);
                }
                if (settings.Values)
                {
                    for (int i = 2; i <= o.GetAttributeCount(); ++i)
                    {
                        object v;
                        try { v = o.GetValue(i); } catch (Exception) { continue; }
                        if (v == null && settings.IgnoreDefaultValues) continue;
                        var bb = new GXByteBuffer();
                        try { GXDataCodec.SetData(bb, o.WireType(i), v); } catch (Exception) { continue; }
                        e.Add(new XElement("Value", new XAttribute("Index", i), bb.ToHex(true)));
                    }
                }
                root.Add(e);
            }
            using var w = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false });
            new XDocument(root).Save(w);
        }
    }
}
