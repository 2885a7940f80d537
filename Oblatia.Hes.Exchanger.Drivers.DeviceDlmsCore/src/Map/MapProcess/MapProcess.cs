/*
 * Loads a DLMS object map from an XML resource embedded in a driver assembly and answers lookups
 * against it. The public LoadXml(protoMap) must run first: it sets Pathes, whose device type
 * LoadMap reads while parsing. LoadMap turns each unit under the map root into one MapObject per
 * child element that carries an Object definition. It also records the lowest SPODES version
 * listed for the current device type. GetMapObjectsByDeviceVersion then narrows that list in
 * place, and the lookup methods all search the narrowed list. _mapObjects, MapObjectsCaptures and
 * _minSupportedVersion are the shared state; the capture list is rebuilt after each load or
 * filter.
 */
using System.Reflection;
using System.Xml;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.MapProcess
{
    internal sealed class MapProcess :IMap
    {
        /// <summary>
        /// Replaced wholesale by LoadXml and narrowed in place by GetMapObjectsByDeviceVersion, so
        /// every lookup reflects the last load and filter.
        /// </summary>
        private List<MapObject> _mapObjects;
        internal List<MapObject> MapObjects => _mapObjects;
        /// <summary>
        /// Subset of _mapObjects recomputed by GetMapObjectsCaptures; it is stale if _mapObjects
        /// changes by any other route.
        /// </summary>
        internal List<MapObject> MapObjectsCaptures = [];
        internal LibPathes Pathes;
        /// <summary>
        /// Empty until LoadXml(protoMap) assigns Pathes.
        /// </summary>
        internal string ProtoDeviceType => Pathes != null ? Pathes.ProtoDeviceType : string.Empty;
        private Runtime _runtime;
        /// <summary>
        /// Lowest SPODES value from SupportedDeviceTypes entries whose Devices text contains
        /// ProtoDeviceType; stays empty if none match.
        /// </summary>
        private string _minSupportedVersion = string.Empty;
        internal string MinSupportedVersion => _minSupportedVersion;

        internal MapProcess(Runtime runtime)
        {
            _mapObjects = [];
            _runtime = runtime;
        }


        /// <summary>
        /// Throws UnsupportedDataException when the resource is missing, when it parses to no
        /// objects, or when parsing fails. A parse failure is first passed to the runtime's
        /// exception handler and then rethrown with its message.
        /// </summary>
        private void LoadXml(string libPath, string xmlName)
        {
            try
            {
                Assembly assembly = Assembly.LoadFrom(libPath);
                using Stream? stream = assembly.GetManifestResourceStream(xmlName);
                if (stream != null)
                {

                    XmlReaderSettings settings = new()
                    {
                        IgnoreComments = true
                    };
                    using XmlReader? reader = XmlReader.Create(stream, settings);
                    XmlDocument document = new();
                    document.Load(reader);
                    // _mapObjects is overwritten even when the result is empty, and execution then
                    // falls through to the throw after the try block.
                    _mapObjects = LoadMap(document);
                    if (_mapObjects != null && _mapObjects.Any())
                    {
                        _runtime.LogDebug("Карта загружена");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                _runtime.HandleException(ex);
                throw new UnsupportedDataException($"При загрузке карты версии {libPath},{xmlName} возникла ошибка {ex.Message}");
            }
            // Reached when the stream is null or the map is empty; this throw sits outside the
            // try, so it is not wrapped again.
            throw new UnsupportedDataException($"Карта версии {libPath},{xmlName} отсутствует либо пустая");
        }



        /// <summary>
        /// The root must be Map with Type="HesDlmsMap", otherwise it throws. A unit without Symbol
        /// is skipped. A unit without Type becomes a plain symbol. MeasTag needs PhysType plus a
        /// TagValue attribute, which may be empty. MeasType needs a MeasType value plus a
        /// MeasPeriod attribute. Any other Type is skipped.
        /// </summary>
        private List<MapObject> LoadMap(XmlDocument document)
        {
            string rootElementName = "Map";
            string expectedType = "HesDlmsMap";
            string objectRootElementName = "Units";

            XmlElement? roorElement = document[rootElementName];
            if (roorElement == null)
            {
                throw new Exception("Root element not found in document");
            }
            string actualType = GetAttributeValue(roorElement, "Type");
            if (actualType != expectedType)
            {
                throw new Exception($"Bad schema expect '{expectedType}' but '{actualType}' provided");
            }


            //чтобы при запросе мы могли узнать минимальную версию протокола, необходимую для работы с текущим устройством
            XmlNodeList? supportedDeviceTypes = roorElement["SupportedDeviceTypes"]?.ChildNodes;
            if (supportedDeviceTypes != null)
                foreach (XmlNode node in supportedDeviceTypes)
                {
                    string currentSpodes = GetAttributeValue(node, "Spodes");
                    string devices = GetAttributeValue(node, "Devices");
                    // Substring match on the raw Devices text, not a split list.
                    if (devices.Contains(ProtoDeviceType))
                    {
                        if (string.IsNullOrEmpty(_minSupportedVersion))
                        {
                            _minSupportedVersion = currentSpodes;
                        }
                        else
                        {
                            // Plain string comparison, not a numeric one: with entries "3.0" and
                            // then "2.5" the result is "2.5".
                            if (_minSupportedVersion.CompareTo(currentSpodes) > 0)
                            {
                                _minSupportedVersion = currentSpodes;
                            }
                        }
                    }
                }
            List<MapObject> mapObjects = [];

            XmlNodeList? objectsList = roorElement[objectRootElementName]?.ChildNodes;
            // A map with no Units element yields an empty list, which makes LoadXml throw.
            if (objectsList == null)
            {
                return [];
            }
            if (objectsList != null)
                foreach (XmlNode node in objectsList)
                {
                    MapObject mapObject;
                    string objectSymbol = GetAttributeValue(node, "Symbol");

                    if (string.IsNullOrWhiteSpace(objectSymbol))
                    {
                        continue;
                    }
                    string objectType = GetAttributeValue(node, "Type");
                    if (string.IsNullOrWhiteSpace(objectType))
                    {
                        mapObject = new MapObject(objectSymbol);
                    }
                    else if (objectType == "MeasTag")
                    {
                        string physType = GetAttributeValue(node, "PhysType");
                        if (string.IsNullOrWhiteSpace(physType) || GetAttribute(node, "TagValue") == null)
                        {
                            continue;
                        }
                        mapObject = new MapObject(objectSymbol, new MapObject.MeasTag(physType, GetAttributeValue(node, "TagValue")));
                    }
                    else if (objectType == "MeasType")
                    {
                        string dataType = GetAttributeValue(node, "MeasType");
                        if (string.IsNullOrWhiteSpace(dataType) || GetAttribute(node, "MeasPeriod") == null)
                        {
                            continue;
                        }
                        mapObject = new MapObject(objectSymbol, new MapObject.MeasType(dataType, GetAttributeValue(node, "MeasPeriod")));
                    }
                    else
                    {
                        continue;
                    }

                    XmlNodeList? objectAttributes = node.ChildNodes;
                    if (objectAttributes != null)
                        foreach (XmlNode objectAttribute in objectAttributes)
                        {

                            // Each child element of a unit gets its own clone of the unit's
                            // MapObject. So one symbol can yield several MapObjects, for example
                            // one per version range or one for an attribute and one for a method.
                            if (objectAttribute != null)
                            {
                                //Extended
                                MapObject newMapObject = (MapObject)mapObject.Clone();
                                XmlAttributeCollection? extendedAttributes = objectAttribute.Attributes;
                                if (extendedAttributes != null)
                                    foreach (XmlAttribute xmlAttribute in extendedAttributes)
                                    {
                                        // Only attribute names that parse as ExtendedType are
                                        // considered. Their value must match, by ToString, a
                                        // member listed in Common.ExtendedDictionary, so
                                        // View="CaptureObject" is kept and an unlisted value is
                                        // ignored.
                                        if (Enum.TryParse(xmlAttribute.Name, out MapObject.ExtendedType extendedProperty))
                                        {
                                            if (string.IsNullOrWhiteSpace(xmlAttribute.Value) || !Common.ExtendedDictionary.TryGetValue(extendedProperty, out var value)
                                                || !value.Select(s => s.ToString()).Contains(xmlAttribute.Value))
                                            {
                                                continue;
                                            }
                                            // If a key repeats, the first value wins.
                                            if (!newMapObject.Extended.ContainsKey(extendedProperty.ToString()))
                                            {
                                                newMapObject.Extended.Add(extendedProperty.ToString(), xmlAttribute.Value ?? string.Empty);
                                            }
                                        }
                                    }

                                //Versions
                                Dictionary<DlmsVersion, string[]>? versionsXmlNode = GetVersions(objectAttribute);
                                // GetVersions returns an empty dictionary rather than null, so a
                                // child without Versions still goes on to the Object checks.
                                if (versionsXmlNode != null)
                                {
                                    foreach (KeyValuePair<DlmsVersion, string[]> versionXmlNode in versionsXmlNode)
                                    {
                                        newMapObject.Version.Add(versionXmlNode.Key, versionXmlNode.Value);
                                    }


                                    //DlmsObject
                                    XmlElement? dlmsObjectElement = objectAttribute["Object"];
                                    if (dlmsObjectElement == null)
                                    {
                                        continue;
                                    }

                                    string logicalName = GetAttributeValue(dlmsObjectElement, "Ln");
                                    if (string.IsNullOrWhiteSpace(logicalName))
                                    {
                                        continue;
                                    }
                                    string objectClass = GetAttributeValue(dlmsObjectElement, "Ic");
                                    if (string.IsNullOrWhiteSpace(objectClass) || !Enum.TryParse(objectClass, out ObjectType objectClassType))
                                    {
                                        continue;
                                    }


                                    string indexType = GetAttributeValue(dlmsObjectElement, "IndexType");
                                    if (string.IsNullOrWhiteSpace(indexType) || !Enum.TryParse(indexType, out MapObject.IndexType indexTypeValue))
                                    {
                                        continue;
                                    }
                                    string index = GetAttributeValue(dlmsObjectElement, "Index");
                                    if (string.IsNullOrWhiteSpace(index) || !int.TryParse(index, out int indexValue))
                                    {
                                        continue;
                                    }
                                    string dataType = GetAttributeValue(dlmsObjectElement, "DataType");
                                    if (string.IsNullOrWhiteSpace(dataType) || !Enum.TryParse(dataType, out DataType dataTypeValue))
                                    {
                                        continue;
                                    }


                                    // The attribute is fetched separately so that an absent Value
                                    // (stored as null) can be told apart from a present but blank
                                    // one, which rejects the whole child.
                                    XmlAttribute? valueAttribute = GetAttribute(dlmsObjectElement, "Value");
                                    string value = GetAttributeValue(dlmsObjectElement, "Value");
                                    if (valueAttribute != null && string.IsNullOrWhiteSpace(value))
                                    {
                                        continue;
                                    }

                                    List<(Dictionary<DlmsVersion, string[]>,
                                    Dictionary<string, string>)> attributesValues = [];
                                    // Only the first AttributeValues element under Object is read.
                                    // Each of its children pairs its own Versions with a map from
                                    // a Values item's Symbol to its Ln.
                                    XmlNode[]? attributesValuesList = GetChildNodes(objectAttribute["Object"], "AttributeValues");
                                    if (attributesValuesList != null)
                                        foreach (XmlNode attributeValue in attributesValuesList)
                                        {
                                            versionsXmlNode = GetVersions(attributeValue);
                                            Dictionary<string, string> attributesValuesRaw = [];
                                            foreach (XmlNode attributesValuesItem in GetChildNodes(attributeValue, "Values"))
                                            {
                                                string attributesValuesItemValue =
                                                GetAttributeValue(attributesValuesItem, "Ln");
                                                string attributesValuesItemSymbol =
                                                GetAttributeValue(attributesValuesItem, "Symbol");
                                                // If a Symbol repeats within one group, the first Ln
                                                // wins.
                                                if (!attributesValuesRaw.ContainsKey(attributesValuesItemSymbol))
                                                {
                                                    attributesValuesRaw.Add(attributesValuesItemSymbol, attributesValuesItemValue);
                                                }
                                            }
                                            attributesValues.Add((versionsXmlNode, attributesValuesRaw));
                                        }

                                    // Every MapObject added to the list gets DlmsObjectInfo set
                                    // here, which the lookups below rely on when they dereference
                                    // it.
                                    newMapObject.DlmsObjectInfo = new MapObject.DlmsObject(logicalName, objectClassType, indexTypeValue, indexValue, dataTypeValue, string.IsNullOrEmpty(value) ? null : value, attributesValues);

                                    mapObjects.Add(newMapObject);
                                }
                            }
                        }

                }
            return mapObjects;
        }
        /// <summary>
        /// Returns an empty string for a missing attribute or node, so callers cannot tell absent
        /// from empty; GetAttribute exists for that case.
        /// </summary>
        private string GetAttributeValue(XmlNode node, string name)
        {
            return node?.Attributes?[name]?.Value ?? string.Empty;
        }

        private XmlAttribute? GetAttribute(XmlNode node, string name)
        {
            return node?.Attributes?[name];
        }

        /// <summary>
        /// Flattens the children of the first child element with the given name; later elements
        /// with that name are ignored. A null node gives an empty array.
        /// </summary>
        private XmlNode[] GetChildNodes(XmlNode node, string name)
        {
            List<XmlNode> childNodes = [];
            if (node != null)
            {
                foreach (XmlNode curNode in node.ChildNodes)
                {
                    if (curNode.Name == name)
                    {
                        foreach (XmlNode item in curNode.ChildNodes)
                        {
                            childNodes.Add(item);
                        }
                        break;
                    }
                }
            }
            return [.. childNodes];
        }

        /// <summary>
        /// Each Versions child needs Spodes and Devices, while Firmware may be empty. Devices is
        /// split on commas without trimming, so "A,B" becomes ["A","B"]. If a DlmsVersion key
        /// repeats, the first entry wins.
        /// </summary>
        private Dictionary<DlmsVersion, string[]>? GetVersions(XmlNode xmlNode)
        {
            Dictionary<DlmsVersion, string[]> versions = [];
            XmlElement? versionElement = xmlNode["Versions"];
            if (versionElement == null)
            {
                return versions;
            }

            foreach (XmlNode childNode in versionElement)
            {
                string spodesVersion = GetAttributeValue(childNode, "Spodes");
                if (string.IsNullOrWhiteSpace(spodesVersion))
                {
                    continue;
                }
                string firmwareVersion = GetAttributeValue(childNode, "Firmware");

                string devices = GetAttributeValue(childNode, "Devices");
                if (string.IsNullOrWhiteSpace(devices))
                {
                    continue;
                }
                DlmsVersion version = new(spodesVersion, firmwareVersion);
                if (!versions.ContainsKey(version))
                {
                    versions.Add(version, devices.Split(","));
                }
            }

            return versions;
        }

        /// <summary>
        /// The filter is destructive: objects for which the version check returns null are removed
        /// for good, and a second call narrows the already filtered list. Captures are recomputed
        /// so they match the narrowed list.
        /// </summary>
        internal void GetMapObjectsByDeviceVersion(DeviceEmbeddedSoftwareVersion version, Dictionary<DeviceCommon.ModelAdditionalInfo, bool>? additionalInfo = null)
        {
            _mapObjects = _mapObjects.Where(w => w.Version.CheckSupportObjectInCurrentVersion
            (version.Spodes, version.Firmware, version.DeviceType) != null).ToList();
            GetMapObjectsCaptures();
        }

        private void GetMapObjectsCaptures()
        {
            // Capture objects are MeasTag entries whose View is CaptureObject: the registers a
            // profile or a display list captures, which their readers match by logical name.
            MapObjectsCaptures = _mapObjects.Where(w => w.Extended.ContainsKey(MapObject.ExtendedType.View.ToString()) &&
w.Extended[MapObject.ExtendedType.View.ToString()] == MapObject.View.CaptureObject.ToString() &&
w.SymbolObject is MapObject.MeasTag).Distinct().ToList();
        }

        /// <summary>
        /// Pathes must be assigned before parsing, because LoadMap reads ProtoDeviceType to compute
        /// the minimum SPODES version.
        /// </summary>
        public void LoadXml(string protoMap)
        {
            Pathes = new LibPathes(protoMap);
            LoadXml(Pathes.LibPath, Pathes.MapFullPath);
            GetMapObjectsCaptures();
        }

        public bool GetDlmsBySymbolObject(string SymbolObject, out MapObject dlmsObject)
        {
            dlmsObject = DlmsObjectByHes(SymbolObject);
            return dlmsObject != null;
        }

        public bool GetDlmsBySymbolObjectByCommand(string SymbolObject, string command, out MapObject dlmsObject)
        {
            dlmsObject = DlmsObjectByHesByCommand(SymbolObject, command);
            return dlmsObject != null;
        }

        public bool GetDlmsObjectsByHesObject(IEnumerable<Cloud.Primitives.Common.Models.MeasurementDescriptor> descriptors, out List<MapObject> dlmsObjects)
        {
            // The data type comes from the first descriptor only, while physical types come from
            // all descriptors. An object matches if it is a MeasType with that data type or a
            // MeasTag with any of those physical types.
            string? measType = descriptors.Select(s => s.DataType).FirstOrDefault();
            IEnumerable<string?> physTypes = descriptors.Select(s => s.PhysType);
            dlmsObjects = MapObjects.Where(s => (s.SymbolObject is MapObject.MeasType &&
                                                        ((MapObject.MeasType)s.SymbolObject).DataType == measType)
                                                        || (s.SymbolObject is MapObject.MeasTag &&
                                                        physTypes.Contains(((MapObject.MeasTag)s.SymbolObject).PhysType))).ToList();
            return dlmsObjects.Any();
        }

        public MapObject DlmsObjectByHes(string SymbolObject)
        {
            // Returns the first match in map order, or null.
            return MapObjects.FirstOrDefault(s => s.Symbol == SymbolObject);
        }

        //При сковке в карте есть вероятность что может быть 2 объекта с одинаковым символами - attr и method. 
        //Необходимо выбрать тот, который соответствует запрашиваемой команде, например w
        public MapObject DlmsObjectByHesByCommand(string SymbolObject, string command)
        {
            // Only string symbol objects are compared. For "w", a Method entry is preferred and an
            // Attribute entry is the fallback. Every other command returns only an Attribute
            // entry, so a symbol mapped only to a method gives null for it.
            IEnumerable<MapObject> objects = MapObjects.Where(s => (s.SymbolObject is string && s.SymbolObject.ToString() == SymbolObject));
            if (command == "w")
            {
                MapObject res = objects.FirstOrDefault(s => s.DlmsObjectInfo.IndexType == MapObject.IndexType.Method);
                if (res != null)
                {
                    return res;
                }
            }
            return objects.FirstOrDefault(s => s.DlmsObjectInfo.IndexType == MapObject.IndexType.Attribute);
        }



        /// <summary>
        /// Resolves hesArg to its first map object, then returns the DLMS info of the first
        /// hesFunction entry with the same logical name. Example: if the function has entries with
        /// Ln A and B and the argument's Ln is B, the second entry is returned. It returns null if
        /// the argument is unknown or nothing matches.
        /// </summary>
        public MapObject.DlmsObject DlmsObjectByHes(string hesFunction, string hesArg)
        {
            IEnumerable<MapObject> mapObjectsFunction = MapObjects.Where(s => (s.SymbolObject is string && s.SymbolObject.ToString() == hesFunction));

            MapObject mapObjectArg = MapObjects.FirstOrDefault(s => (s.SymbolObject is string && s.SymbolObject.ToString() == hesArg));

            if (mapObjectArg != null && mapObjectArg.DlmsObjectInfo != null)
            {
                foreach (MapObject mapObjectItem in mapObjectsFunction)
                {
                    MapObject.DlmsObject dlmsFunction = mapObjectItem.DlmsObjectInfo;
                    if (dlmsFunction.LogicalName == mapObjectArg.DlmsObjectInfo.LogicalName)
                    {
                        return dlmsFunction;
                    }
                }
            }
            return null;
        }

        public bool DlmsMeasObjectByHes(string dataType, PeriodType? period, out MapObject dlmsHes)
        {
            var b = MapObjects.Where(s => s.SymbolObject is MapObject.MeasType &&
                                                        ((MapObject.MeasType)s.SymbolObject).DataType == dataType);

            // The period narrows the search only for DT_INTEGRAL. It is compared as the PeriodType
            // name against the map's MeasPeriod text; other data types take the first object with
            // that data type.
            if (dataType == "DT_INTEGRAL" && period != null)
            {
                b = b.Where(s => ((MapObject.MeasType)s.SymbolObject).Period == period.ToString());
            }

            dlmsHes = b.FirstOrDefault();
            return dlmsHes != null;
        }
    }
}
