// Stand-in for the Gurux DLMS library (not served here): renders frames, notifications and A-XDR data as simple XML.
using System.Text;
using System.Xml;
using Gurux.DLMS.Enums;

namespace Gurux.DLMS
{
    public class GXDLMSTranslatorMessage
    {
        public GXByteBuffer Message { get; set; }
        public InterfaceType InterfaceType { get; set; }
        public string Xml { get; set; }
    }

    /// <summary>
    /// Values are elements named after their data type with a Value attribute: integers and octet strings in hex,
    /// strings as text, structures and arrays as containers with Qty.
    /// </summary>
    public class GXDLMSTranslator
    {
        /// <summary>
        /// The output type is ignored, so this always writes the one simple XML form; the Gurux
        /// translator uses it to choose between simple and standard XML.
        /// </summary>
        public GXDLMSTranslator(TranslatorOutputType type) { }

        

        public void DataToXml(GXByteBuffer data, out string xml)
        {
            var sb = new StringBuilder();
            var bb = new GXByteBuffer(data.Data) { Position = data.Position };
            using (var w = Writer(sb)) { WriteData(w, bb); }
            xml = sb.ToString();
        }

        /// <summary>Translates one message (an HDLC frame sequence or a WRAPPER frame) into Message.Xml.</summary>
        public void MessageToXml(GXDLMSTranslatorMessage message)
        {
            var bb = new GXByteBuffer(message.Message.Data) { Position = message.Message.Position };
            var sb = new StringBuilder();
            using (var w = Writer(sb))
            {
                var apdu = new GXByteBuffer();
                GXFrame first = null;
                while (GXFrames.TryRead(bb, message.InterfaceType, out var frame))
                {
                    if (first == null) first = frame;
                    apdu.Set(apdu.Size == 0 && frame.Interface == InterfaceType.HDLC ? GXFrames.StripLlc(frame.Info) : frame.Info);
                    if (!frame.Segmented) break;
                }
                if (first == null) throw new ArgumentException("No complete frame.");
                w.WriteStartElement(message.InterfaceType == InterfaceType.HDLC ? "HDLC" : "WRAPPER");
                w.WriteAttributeString("len", bb.Position.ToString());
                Value(w, "TargetAddress", first.Target.ToString());
                Value(w, "SourceAddress", first.Source.ToString());
                if (apdu.Size > 0) WritePdu(w, apdu);
                w.WriteEndElement();
            }
            message.Xml = sb.ToString();
        }

        private static XmlWriter Writer(StringBuilder sb) =>
            XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true, ConformanceLevel = ConformanceLevel.Fragment });

        private static void Value(XmlWriter w, string name, string value)
        {
            w.WriteStartElement(name);
            w.WriteAttributeString("Value", value);
            w.WriteEndElement();
        }

        private static void WritePdu(XmlWriter w, GXByteBuffer bb)
        {
            byte tag = bb.GetUInt8();
            if (tag == GXApdu.DataNotification)
            {
                w.WriteStartElement("DataNotification");
                Value(w, "LongInvokeIdAndPriority", bb.GetUInt32().ToString("X8"));
                int len = bb.GetUInt8();
                if (len != 0) Value(w, "DateTime", GXCommonCore.ToHex(bb.GetBytes(len), false));
                w.WriteStartElement("NotificationBody");
                w.WriteStartElement("DataValue");
                WriteData(w, bb);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                return;
            }
            w.WriteStartElement("Pdu");
            w.WriteAttributeString("Tag", tag.ToString("X2"));
            w.WriteString(GXCommonCore.ToHex(bb.Remaining(), false));
            w.WriteEndElement();
        }

        private static void WriteData(XmlWriter w, GXByteBuffer bb)
        {
            var type = (DataType)bb.GetUInt8();
            switch (type)
            {
                case DataType.Array:
                case DataType.Structure:
                    {
                        int n = GXDataCodec.GetLength(bb);
                        w.WriteStartElement(type.ToString());
                        w.WriteAttributeString("Qty", n.ToString("X2"));
                        for (int i = 0; i < n; ++i) WriteData(w, bb);
                        w.WriteEndElement();
                        return;
                    }
                case DataType.None:
                    w.WriteStartElement("None");
                    w.WriteEndElement();
                    return;
            }
            int start = bb.Position;
            object v = GXDataCodec.GetValue(bb, type);
            string text = v switch
            {
                string s => s,
                GXBitString b => b.Value,
                byte[] b => GXCommonCore.ToHex(b, false),
                GXDateTime => GXCommonCore.ToHex(bb.SubArray(start, bb.Position - start), false),
                bool b => b ? "01" : "00",
                _ => GXCommonCore.ToHex(bb.SubArray(start, bb.Position - start), false)
            };
            Value(w, type.ToString(), text);
        }
    }
}
