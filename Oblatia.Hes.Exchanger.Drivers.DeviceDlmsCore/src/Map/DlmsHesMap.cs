/*
 * Builds the in-memory DLMS object map for a device from XML files embedded as resources in a
 * separately loaded assembly. LoadFromXml chooses the resource by appending the device's Spodes
 * version and ".xml" to a base name. LoadMap then checks the root Map element, and ReadMap turns
 * three sections, HesDlmsObjects, CaptureObjects and ProfileScaler, into HesDlms entries that each
 * carry one DlmsObjectInfo. An object tagged with a version is kept only when CheckVerion accepts
 * the device firmware, and a successful load replaces the list exposed by MapObjects.
 * LoadLibVersionXml follows the same resource-and-root pattern for a "LibVersion" map and wraps
 * its entries in a DlmsHesVersion without touching MapObjects.
 */
using System.Reflection;
using System.Xml;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map;

    public class DlmsHesMap
    {
        /// <summary>
        /// Used only for debug logging and for passing caught exceptions to HandleException before
        /// they are rethrown wrapped.
        /// </summary>
        private readonly Runtime _runtime;

        /// <summary>
        /// Exposes the live list from the most recent successful LoadFromXml; it is an empty list
        /// until then.
        /// </summary>
        public List<HesDlms> MapObjects => _map;

        /// <summary>
        /// Replaced as a whole, never merged, and only after a non-empty result, so a failed load
        /// leaves the previous map in place.
        /// </summary>
        private List<HesDlms> _map = new();

        public DlmsHesMap(Runtime runtime)
        {
            _runtime = runtime;
        }

        #region Device mapping
        /// <summary>
        /// Returns the parsed entries and stores them as the current map. For example, a base name
        /// ending in "Map_" with a Spodes value of 3 looks up "...Map_3.xml", and the name must
        /// match the embedded resource name exactly. It throws UnsupportedDataException when the
        /// resource is absent, yields no entries, or any step fails.
        /// </summary>
        internal List<HesDlms> LoadFromXml(string mapLib, string mapXml, DeviceEmbeddedSoftwareVersion version)
        {
            var xmlName = mapXml;

            // Any exception inside this block is passed to the runtime handler and rethrown as
            // UnsupportedDataException, including the schema exceptions from LoadMap and a
            // FormatException from a bad Index.
            try
            {
                var assembly = Assembly.LoadFrom(mapLib);

                xmlName += version.Spodes;
                xmlName += ".xml";

                // A null stream means no resource has that name; control then falls through to the
                // "missing or empty" exception after the try block.
                using (var stream = assembly.GetManifestResourceStream(xmlName))
                {
                    if (stream != null)
                    {
                        // Comments are dropped during loading so they never show up among the
                        // child nodes that the readers iterate as entries.
                        var settings = new XmlReaderSettings { IgnoreComments = true };
                        using (var reader = XmlReader.Create(stream, settings))
                        {
                            var document = new XmlDocument();

                            document.Load(reader);

                            var mapObjects = LoadMap(document, version);

                            // An empty result is treated the same as a missing file rather than
                            // accepted as a valid map.
                            if (mapObjects != null && mapObjects.Any())
                            {
                                _runtime.LogDebug($"Загружена карта объектов для устройства {xmlName}");
                                _map = mapObjects;
                                return mapObjects;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _runtime.HandleException(exception);
                throw new UnsupportedDataException($"При загрузке файла карты устройства {xmlName} возникла ошибка {exception.Message}", false);
            }

            // Reached only when the stream was null or ReadMap returned no entries; because this
            // line is outside the try block, the exception is not wrapped a second time.
            throw new UnsupportedDataException($"Карта объектов {xmlName} отсутствует либо пустая", false);
        }

        /// <summary>
        /// Requires the document root to be &lt;Map type="HesDlmsMap"&gt;. A missing root or any
        /// other type throws, and LoadFromXml wraps that exception.
        /// </summary>
        private List<HesDlms> LoadMap(XmlDocument document, DeviceEmbeddedSoftwareVersion version = default,
            CancellationToken cancellationToken = default)
        {
            const string rootElementTag = "Map";
            const string expectedType = "HesDlmsMap";
            var root = document[rootElementTag];
            if (root == null)
            {
                throw new Exception("Root element not found in document");
            }

            var type = GetAttribute(root, "type");
            if (type != expectedType)
            {
                throw new Exception($"Bad schema expect '{expectedType}' but '{type}' provided");
            }

            return ReadMap(root, version, cancellationToken);
        }

        /// <summary>
        /// Returns an empty string, never null, when the node, its attribute collection or the
        /// attribute is missing, so callers can compare or parse the result without null checks.
        /// </summary>
        private string GetAttribute(XmlNode node, string name)
        {
            var result = node?.Attributes?[name]?.Value;
            return result ?? string.Empty;
        }

        /// <summary>
        /// Returns the inner text of the first direct child element with this name, with nested
        /// markup flattened into text. It returns an empty string if the node or the child is
        /// missing.
        /// </summary>
        private string GetChildNodeValue(XmlNode node, string name)
        {
            var result = node?[name]?.InnerText;
            return result ?? string.Empty;
        }

        /// <summary>
        /// Collects the text of every direct child with the given name, in document order, and
        /// returns an empty array for a null node.
        /// </summary>
        private string[] GetChildNodeValues(XmlNode node, string name)
        {
            var result = new List<string>();
            if (node == null) return result.ToArray();

            var childs = node.ChildNodes;
            foreach (XmlNode child in childs)
            {
                if (child.Name == name) result.Add(child.InnerText);
            }

            return result.ToArray();
        }



        /// <summary>
        /// Reads the sections in a fixed order, HesDlmsObjects, CaptureObjects and then
        /// ProfileScaler, into one list, so entries keep document order within each section.
        /// Malformed entries are mostly skipped without notice. A missing or non-numeric Index
        /// instead makes Convert.ToInt32 throw FormatException, which aborts the whole read, and a
        /// cancelled token raises OperationCanceledException.
        /// </summary>
        private List<HesDlms> ReadMap(XmlElement root, DeviceEmbeddedSoftwareVersion version = default, CancellationToken ct = default)
        {
            var list = new List<HesDlms>();

            var hesDlmsObjectList = root["HesDlmsObjects"]?.ChildNodes;
            if (hesDlmsObjectList != null)
            {
                // Each child describes one mapped object: a DLMS element holding IC, LogicalName,
                // Attribute or Method, and Extended, plus a Symbol element for the HES side.
                foreach (XmlNode nodeObject in hesDlmsObjectList)
                {
                    var nodeObjectDlms = nodeObject["DLMS"];

                    // IC may be an ObjectType name or a number. Anything else, including a missing
                    // DLMS element (which reads as an empty string), skips the object.
                    if (!Enum.TryParse(GetChildNodeValue(nodeObjectDlms, "IC"), out ObjectType objectType))
                    {
                        continue;
                    }

                    MapObjectVersion? objectVersion = null;

                    // Without a version attribute, objectVersion stays null and CheckVerion
                    // accepts the object for every device.
                    var strVersion = GetAttribute(nodeObjectDlms, "version");

                    if (!string.IsNullOrWhiteSpace(strVersion))
                        objectVersion = new MapObjectVersion(strVersion);

                    if (!CheckVerion(version, objectVersion)) continue;

                    var logicalName = GetChildNodeValue(nodeObjectDlms, "LogicalName");

                    // Attribute and Method are read independently, and one object may define both.
                    var nodeAttribute = nodeObjectDlms["Attribute"];
                    var nodeMethod = nodeObjectDlms["Method"];

                    Dictionary<string, string>? ext = null;

                    // Every XML attribute on the Extended element is copied verbatim. Only the
                    // attribute info receives this dictionary; the method info is built without
                    // it.
                    var extendedAttrs = nodeObjectDlms["Extended"];
                    if (extendedAttrs != null)
                    {
                        var attributes = extendedAttrs.Attributes;
                        ext = new Dictionary<string, string>();
                        foreach (XmlNode attribute in attributes)
                        {
                            ext.Add(attribute.Name, attribute.Value ?? string.Empty);
                        }

                    }

                    string refValue = null;

                    DlmsObjectInfo dlmsObjectAttributeInfo = null;
                    DlmsObjectInfo dlmsObjectMethodInfo = null;

                    // An object with neither an Attribute nor a Method element produces no entry.
                    if (nodeAttribute == null && nodeMethod == null)
                    {
                        continue;
                    }

                    if (nodeAttribute != null)
                    {
                        // A Type that does not parse as DataType drops the whole object, including
                        // any Method it also defines.
                        if (!Enum.TryParse(GetChildNodeValue(nodeAttribute, "Type"), out DataType dataType))
                        {
                            continue;
                        }

                        // A missing Index reads as an empty string, which Convert.ToInt32 rejects
                        // with FormatException rather than treating as zero.
                        var index = Convert.ToInt32(GetChildNodeValue(nodeAttribute, "Index"));
                        refValue = GetChildNodeValue(nodeAttribute, "Value");

                        // A blank Value is stored as null, so consumers see either a real
                        // reference value or none.
                        dlmsObjectAttributeInfo = new DlmsObjectInfo(InfoType.Attribute, logicalName, objectType, index,
                            dataType, string.IsNullOrWhiteSpace(refValue) ? null : refValue, objectVersion, ext);
                    }

                    if (nodeMethod != null)
                    {
                        // The same rule applies as for Attribute, and a bad Type here also
                        // discards an attribute info that was already built.
                        if (!Enum.TryParse(GetChildNodeValue(nodeMethod, "Type"), out DataType dataType))
                        {
                            continue;
                        }

                        var index = Convert.ToInt32(GetChildNodeValue(nodeMethod, "Index"));

                        refValue = GetChildNodeValue(nodeMethod, "Value");

                        dlmsObjectMethodInfo = new DlmsObjectInfo(InfoType.Method, logicalName, objectType,
                            index, dataType, string.IsNullOrWhiteSpace(refValue) ? null : refValue, objectVersion);
                    }

                    // Without a Symbol element, the object is dropped even if its DLMS side parsed
                    // correctly.
                    var hesSymbol = nodeObject["Symbol"];
                    if (hesSymbol == null)
                        continue;

                    // type="Meas" marks a measurement: the HES object becomes a HesObjectMeasType
                    // instead of a plain string, and only the attribute info is used, so a
                    // method-only measurement yields no entry.
                    var isMeas = GetAttribute(hesSymbol, "type") == "Meas";
                    if (isMeas)
                    {
                        var measType = GetChildNodeValue(hesSymbol, "MeasType");
                        var period = GetChildNodeValue(hesSymbol, "Period");
                        // When there is no single MeasType, a MeasTypes list fans out into one
                        // entry per child. All of these entries share the same DlmsObjectInfo
                        // instance, read sequence and capture flag.
                        if (string.IsNullOrEmpty(measType))
                        {
                            var measTypes = hesSymbol["MeasTypes"]?.ChildNodes;
                            if (measTypes == null)
                            {
                                continue;
                            }

                            // readSeq on MeasTypes and capture on the LogicalName element are both
                            // optional. A failed parse leaves 0 and false; for example,
                            // capture="true" sets needCapture.
                            Int32.TryParse(GetAttribute(hesSymbol["MeasTypes"], "readSeq"), out int readSequence);
                            Boolean.TryParse(GetAttribute(nodeObjectDlms["LogicalName"], "capture"), out bool needCapture);

                            foreach (XmlNode childNode in measTypes)
                            {
                                // Each child's inner text becomes the measurement type, while
                                // Period is shared by all the children.
                                measType = childNode.InnerText;
                                var hesObjectMeasType = new HesObjectMeasType(measType, period);
                                var hesDlms = new HesDlms(hesObjectMeasType, readSequence, needCapture);
                                if (dlmsObjectAttributeInfo != null)
                                    hesDlms.AddDlmsObjectInfo(dlmsObjectAttributeInfo);
                                else
                                    continue;

                                list.Add(hesDlms);
                            }
                        }
                        else
                        {
                            // The single-MeasType form reads readSeq from the MeasType element
                            // itself and never requests capture.
                            Int32.TryParse(GetAttribute(hesSymbol["MeasType"], "readSeq"), out int readSequence);
                            var hesObjectMeasType = new HesObjectMeasType(measType, period);
                            var hesDlms = new HesDlms(hesObjectMeasType, readSequence, false);
                            if (dlmsObjectAttributeInfo != null)
                                hesDlms.AddDlmsObjectInfo(dlmsObjectAttributeInfo);
                            else
                                continue;

                            list.Add(hesDlms);
                        }
                    }
                    else
                    {
                        // A non-measurement symbol uses the Symbol element's text as the HES
                        // object.
                        var hesObject = GetChildNodeValue(nodeObject, "Symbol");

                        if (hesObject == null) continue;
                        if (dlmsObjectAttributeInfo == null && dlmsObjectMethodInfo == null)
                            continue;

                        // The attribute and the method get separate entries with the same symbol,
                        // attribute first, because each HesDlms holds only one DlmsObjectInfo.
                        if (dlmsObjectAttributeInfo != null)
                        {
                            var hesDlms = new HesDlms(hesObject, 0);
                            hesDlms.AddDlmsObjectInfo(dlmsObjectAttributeInfo);

                            list.Add(hesDlms);
                        }

                        if (dlmsObjectMethodInfo != null)
                        {
                            var hesDlms = new HesDlms(hesObject, 0);
                            hesDlms.AddDlmsObjectInfo(dlmsObjectMethodInfo);

                            list.Add(hesDlms);
                        }                        

                        // Within this section the token is polled only here, after a
                        // non-measurement object has been handled.
                        if (IsCancelOperation(ct))
                        {
                            throw new OperationCanceledException("Загрузка карты DLMS была отменена");
                        }
                    }
                }
            }

            // Capture objects
            var hesCaptureList = root["CaptureObjects"]?.ChildNodes;
            if (hesCaptureList != null)
            {
                // Each capture node carries its class in a type attribute and LogicalName, Index
                // and Type as children. It becomes an entry tagged InfoType.Capture with read
                // sequence 0; a node whose type does not parse adds nothing.
                foreach (XmlNode hesObject in hesCaptureList)
                {
                    if (Enum.TryParse(GetAttribute(hesObject, "type"), out ObjectType objectType))
                    {
                        var logicalName = GetChildNodeValue(hesObject, "LogicalName");

                        if (!Enum.TryParse(GetChildNodeValue(hesObject, "Type"), out DataType dataType))
                        {
                            continue;
                        }

                        var index = Convert.ToInt32(GetChildNodeValue(hesObject, "Index"));

                        object description;
                        var nodeHesObject = hesObject["HesObject"];
                        // A HesObject element with type="Meas" becomes a HesObjectMeasTag built
                        // from PhysType and the Tag element's Category and Value. Otherwise the
                        // element's text is used as a plain string, and a missing HesObject
                        // element falls into that string case with an empty value.
                        bool isMeas = GetAttribute(nodeHesObject, "type") == "Meas";
                        if (isMeas)
                        {
                            string physType = GetChildNodeValue(nodeHesObject, "PhysType");

                            var tag = nodeHesObject["Tag"];
                            string categoryTag = GetChildNodeValue(tag, "Category");
                            string valueTag = GetChildNodeValue(tag, "Value");

                            description = new HesObjectMeasTag(physType, categoryTag, valueTag);
                        }
                        else
                        {
                            description = GetChildNodeValue(hesObject, "HesObject");
                        }

                        if (description == null)
                        {
                            continue;
                        }

                        Dictionary<string, string> ext = null;
                        var strViewType = hesObject["Extended"];
                        // Only the viewType attribute of Extended is kept. A value that parses as
                        // ExtendedPropertyViewTypes is stored under "viewType" via ToString, so a
                        // numeric value of a defined member becomes its name. A value that does
                        // not parse leaves an empty dictionary rather than null.
                        var viewType = strViewType == null ? string.Empty : GetAttribute(strViewType, "viewType");
                        if (!string.IsNullOrWhiteSpace(viewType))
                        {
                            ext = new Dictionary<string, string>();
                            if (Enum.TryParse(viewType, out ExtendedPropertyViewTypes extViewType))
                            {
                                ext.Add("viewType", extViewType.ToString());
                            }
                        }

                        var hesDlms = new HesDlms(description, 0);
                        hesDlms.AddDlmsObjectInfo(new DlmsObjectInfo(InfoType.Capture, logicalName, objectType, index, dataType, extended: ext));

                        list.Add(hesDlms);
                    }

                    // The token is checked for every capture node, including nodes whose type did
                    // not parse.
                    if (IsCancelOperation(ct))
                    {
                        throw new OperationCanceledException("Загрузка карты DLMS была отменена");
                    }
                }
            }
            
            // ProfileScaler
            var profileScalerList = root["ProfileScaler"]?.ChildNodes;
            if (profileScalerList != null)
            {
                // ProfileScaler entries carry only a class and a logical name. They get an empty
                // HES object, index 0 and DataType.None, and are tagged InfoType.ProfileScaler.
                foreach (XmlNode profileScaler in profileScalerList)
                {
                    if (Enum.TryParse(GetAttribute(profileScaler, "type"), out ObjectType objectType))
                    {
                        var logicalName = GetChildNodeValue(profileScaler, "LogicalName");

                        var hesDlms = new HesDlms(String.Empty, 0);
                        hesDlms.AddDlmsObjectInfo(new DlmsObjectInfo(InfoType.ProfileScaler, logicalName, objectType, 0, DataType.None));

                        list.Add(hesDlms);
                    }

                    if (IsCancelOperation(ct))
                    {
                        throw new OperationCanceledException("Загрузка карты DLMS была отменена");
                    }
                }
            }

            return list;
        }


        private bool IsCancelOperation(CancellationToken cancellationToken = default)
        {
            return cancellationToken.IsCancellationRequested;
        }

        /// <summary>
        /// Decides whether a versioned map object applies to the device; a null version on either
        /// side accepts the object. When the object's V4 is "*", its V0 is compared with the device
        /// firmware's V0; otherwise V4 is compared with V4. Both values must parse as bytes (0 to
        /// 255). A '+' anywhere in the map value turns the exact match into a minimum: "5+" against
        /// a device value of "7" gives 5 &lt;= 7 and keeps the object, while "5" against "7" drops
        /// it.
        /// </summary>
        private bool CheckVerion(DeviceEmbeddedSoftwareVersion deviceFirmware, MapObjectVersion objectVersion)
        {
            if (objectVersion == null || deviceFirmware == null)
                return true;

            var version4mapObject = objectVersion.V4;
            var version0mapObject = objectVersion.V0;

            if (version4mapObject == "*")
            {
                var plusSign = false; // Признак символа '+'
                if (version0mapObject.Contains("+"))
                {
                    version0mapObject = version0mapObject.Replace("+", "");
                    plusSign = true;
                }
                if (byte.TryParse(version0mapObject.Replace("+", ""), out byte verMapObject) && byte.TryParse(deviceFirmware.Firmware.V0, out byte verDevice))
                {
                    if (plusSign) return verMapObject <= verDevice;
                    return verMapObject == verDevice;
                }
            }
            else
            {
                var plusSign = false; // Признак символа '+'
                if (version4mapObject.Contains("+"))
                {
                    version4mapObject = version4mapObject.Replace("+", "");
                    plusSign = true;
                }

                // A device with no V4 accepts every V4-specific object. The "*" branch has no such
                // shortcut, so a blank device V0 fails the byte parse and the object is rejected.
                if (string.IsNullOrWhiteSpace(deviceFirmware.Firmware.V4)) return true;

                if (byte.TryParse(version4mapObject, out byte verMapObject) && byte.TryParse(deviceFirmware.Firmware.V4, out byte verDevice))
                {
                    if (plusSign) return verMapObject <= verDevice;
                    return verMapObject == verDevice;
                }
            }

            // Reached only when a byte parse failed on either side, and the object is then
            // excluded.
            _runtime.LogDebug($"При формировании карты объектов возникла необрабатываемая ситуация: " +
                              $"версия объекта в карте {objectVersion.V}, версия устройства {deviceFirmware.Firmware.V}");
            return false;
        }
        #endregion Device mapping

        #region Library version xml
            /// <summary>
            /// Loads a library-version map whose resource name is used exactly as given, with no
            /// version suffix, and returns it paired with libVersion. MapObjects is left unchanged.
            /// Failures and empty results throw UnsupportedDataException in the same way as
            /// LoadFromXml.
            /// </summary>
            public DlmsHesVersion LoadLibVersionXml(string libPath, string xmlName, string libVersion = "")
            {
                try
                {
                    var assembly = Assembly.LoadFrom(libPath);

                    using (var stream = assembly.GetManifestResourceStream(xmlName))
                    {
                        if (stream != null)
                        {
                            var settings = new XmlReaderSettings { IgnoreComments = true };
                            using (var reader = XmlReader.Create(stream, settings))
                            {
                                var document = new XmlDocument();

                                document.Load(reader);

                                var objectsVersionInfo = LoadMapVersion(document);

                                if (objectsVersionInfo != null && objectsVersionInfo.Any())
                                {
                                    _runtime.LogDebug($"Загружена карта версии {xmlName}");

                                    return new DlmsHesVersion(libVersion, objectsVersionInfo);
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    _runtime.HandleException(exception);
                    throw new UnsupportedDataException($"При загрузке карты версии {libPath},{xmlName} возникла ошибка {exception.Message}", false);
                }

                throw new UnsupportedDataException($"Карта версии {libPath},{xmlName} отсутствует либо пустая", false);
            }

            /// <summary>
            /// Requires the root &lt;Map type="LibVersion"&gt;, and each child of Objects becomes
            /// one attribute entry named by its Name. An unparseable DlmsType or DlmsAttributeType
            /// falls back to the enum's zero value without notice. An empty DlmsAttributeIndex
            /// throws FormatException.
            /// </summary>
            private List<HesDlms> LoadMapVersion(XmlDocument document, CancellationToken ct = default)
            {
                const string rootElementTag = "Map";
                const string expectedType = "LibVersion";

                var root = document[rootElementTag];
                if (root == null)
                {
                    throw new Exception("Root element not found in document");
                }

                var type = GetAttribute(root, "type");
                if (type != expectedType)
                {
                    throw new Exception($"Bad schema expect '{expectedType}' but '{type}' provided");
                }

                var list = new List<HesDlms>();

                var objectsList = root["Objects"]?.ChildNodes;

                if (objectsList != null)
                {
                    foreach (XmlNode objectNode in objectsList)
                    {
                        var nameObject = GetChildNodeValue(objectNode, "Name");
                        var dlmsObject = GetChildNodeValue(objectNode, "DlmsObject");
                        var dlmsType = GetChildNodeValue(objectNode, "DlmsType");
                        var dlmsIndex = GetChildNodeValue(objectNode, "DlmsAttributeIndex");
                        var dlmsAttrType = GetChildNodeValue(objectNode, "DlmsAttributeType");

                        Enum.TryParse(dlmsType, out ObjectType typeObject);
                        int index = Convert.ToInt32(dlmsIndex);
                        Enum.TryParse(dlmsAttrType, out DataType attributeTypeObject);

                        // The string constructor is used here, so the read sequence is 0 and
                        // capture is off.
                        var hesDlms = new HesDlms(nameObject);
                        hesDlms.AddDlmsObjectInfo(new DlmsObjectInfo(InfoType.Attribute, dlmsObject, typeObject, index, attributeTypeObject));
                        list.Add(hesDlms);

                        if (IsCancelOperation(ct))
                        {
                            throw new OperationCanceledException("Загрузка карты версионности DLMS была отменена");
                        }
                    }
                }

                return list;
            }
        #endregion Library version xml
    }
