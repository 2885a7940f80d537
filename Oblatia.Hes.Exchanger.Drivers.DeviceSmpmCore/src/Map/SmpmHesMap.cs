using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Map
{
  
    /// <summary>
    /// Loads embedded XML maps from a plug-in assembly and turns them into lists of HesSmpm
    /// objects; every failure surfaces as UnsupportedDataException.
    /// </summary>
    public class SmpmHesMap
    {
        private Core.Abstractions.Runtime _runtime;

        public SmpmHesMap(Core.Abstractions.Runtime runtime)
        {
            _runtime = runtime;
        }

        /// <summary>
        /// Throws UnsupportedDataException when the resource is missing, the map parses to an empty
        /// list, or any step fails; it never returns an empty list.
        /// </summary>
        public List<HesSmpm> LoadFromXml(string mapLib, string mapXml)
        {
            try
            {
                // LoadFrom reads the library from a file path, so mapLib must be a path the
                // process can open; a bad path throws and is rewrapped below.
                // The driver libraries stand flat in one folder, not each in a folder of its own:
                // then the maps are the ones this core carries under the driver's resource names.
                var assembly = File.Exists(mapLib) ? Assembly.LoadFrom(mapLib) : typeof(SmpmHesMap).Assembly;
                // A null stream means no resource by that exact manifest name; control then falls
                // through to the "missing or empty" exception at the end.
                using var stream = assembly.GetManifestResourceStream(mapXml);

                if (stream != null)
                {
                    // Comments are skipped while reading, so XML comments never appear as child
                    // nodes and cannot be mistaken for map entries.
                    var settings = new XmlReaderSettings
                    {
                        IgnoreComments = true
                    };

                    using var reader = XmlReader.Create(stream, settings);

                    var document = new XmlDocument();
                    document.Load(reader);

                    var mapSmpmObjects = LoadMap(document);

                    // An empty map is rejected here as well, so a file with no recognised Meas,
                    // Event or State objects fails the same way as a missing one.
                    if (mapSmpmObjects != null && mapSmpmObjects.Any())
                    {
                        _runtime.LogDebug($"Загружена карта объектов для устройства {mapXml}");
                        return mapSmpmObjects;
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is reported to the runtime before it is rewrapped, so the original
                // stack trace is kept in the log even though callers only see
                // UnsupportedDataException.
                _runtime.HandleException(e);
                // Every exception is rewrapped here, including ones thrown inside this try block,
                // so callers never see the original exception type.
                throw new UnsupportedDataException($"При загрузке файла карты устройства {mapXml} возникла ошибка {e}");
            }

            // Reached only when no exception occurred but the stream was null or the map was
            // empty.
            throw new UnsupportedDataException($"Карта объектов {mapXml} отсутствует либо пустая");
        }

        /// <summary>
        /// Считывание карты
        /// </summary>
        /// <param name="document">Документ xml информации</param>
        /// <param name="cancellationToken">Токен отмены операции</param>
        /// <returns>Карта объетов для параметризации фрэймов</returns>
        /// <exception cref="Exception"></exception>
        /// <exception cref="OperationCanceledException"></exception>
        private List<HesSmpm> LoadMap(XmlDocument document, CancellationToken cancellationToken = default)
        {
            const string rootName = "Map";
            const string requiredType = "HesSmpmMap";

            // Only the document element named exactly "Map" counts; the name lookup is
            // case-sensitive.
            var root = document[rootName];
            if (root == null)
            {
                throw new Exception("Root element not found in document");
            }

            // A missing type attribute reads as an empty string, so it fails this check instead of
            // throwing a null reference.
            var mapSchema = GetAttribute(root, "type");
            if (mapSchema != requiredType)
            {
                throw new Exception($"Bad schema expect '{requiredType}' but '{mapSchema}' provided");
            }

            return ReadMap(root, cancellationToken);
        }

        /// <summary>
        /// Получить значение атрибута
        /// </summary>
        /// <param name="node">Текущий узел</param>
        /// <param name="name">Искомый атрибут</param>
        /// <returns>Возвращает значение атрибута</returns>
        private string GetAttribute(XmlNode? node, string name)
        {
            // Any missing link (node, attribute collection or attribute) yields an empty string,
            // never null.
            return node?.Attributes?[name]?.Value ?? string.Empty;
        }

        /// <summary>
        /// Получить значение дочернего атрибута
        /// </summary>
        /// <param name="node">Текущий узел </param>
        /// <param name="name">Искомый атрибут</param>
        /// <returns>Значение дочернего атрибута</returns>
        private string GetChildNodeValue(XmlNode? node, string name)
        {
            // Matches only the first direct child element with this name; nested descendants are
            // not searched.
            return node?[name]?.InnerText ?? string.Empty;
        }

        /// <summary>
        /// Получить значения дочерних атрибутов
        /// </summary>
        /// <param name="node">Текущий узел</param>
        /// <param name="name">Атрибут для поиска</param>
        /// <returns>Значения дочерних атреибутов</returns>
        private string[] GetChildNodeValues(XmlNode? node, string name)
        {
            var myArray = new List<string>();

            // A null node gives an empty array, never null.
            if (node == null) return myArray.ToArray();
            {
                var childNodes = node.ChildNodes;
                foreach (XmlNode childNode in childNodes)
                {
                    // Only direct children are compared, by exact name; matches keep document
                    // order and duplicates are all kept.
                    if (childNode.Name == name) myArray.Add(childNode.InnerText);
                }

                return myArray.ToArray();
            }
        }

        /// <summary>
        /// Чтение карты объектов из файла
        /// </summary>
        /// <param name="root">Корневой узел</param>
        /// <param name="ct">Токен отменены операции</param>
        /// <returns>Карта объектов для параметризации фрэймов</returns>
        /// <exception cref="OperationCanceledException"></exception>
        private List<HesSmpm> ReadMap(XmlElement root, CancellationToken ct = default)
        {
            List<HesSmpm> hesSmpmsOjects = new List<HesSmpm>();

            // A missing HesSmpmObjects section gives an empty list instead of an error.
            var smpmNodes = root["HesSmpmObjects"]?.ChildNodes;
            if (smpmNodes != null)
            {
                foreach (XmlNode xmlnode in smpmNodes)
                {
                    // Each entry must have a Name child that parses to SmpmPacketsUlId; otherwise
                    // the whole load aborts. The message reports the element name, not the value
                    // that failed to parse.
                    if (!Enum.TryParse(GetChildNodeValue(xmlnode, "Name"),
                                out SmpmPacketsUlId name))
                        throw new UnsupportedDataException($"Не удалось распарсить SmpmPacketsId {xmlnode.Name}");

                    var smpmObjectInfo = new SmpmObjectInfo(name);

                    object? objectType = null;

                    var hesObject = xmlnode["HesObject"];

                    //заполняем HesObjectMeasType, если тип объекта: Meas
                    if (GetAttribute(hesObject, "type") == "Meas")
                    {
                        var measType = GetChildNodeValue(hesObject, "MeasType");
                        // The value read from the Period element is passed to the constructor as
                        // the scale argument.
                        var scale = GetChildNodeValue(hesObject, "Period");
                        var physType = GetChildNodeValue(hesObject, "PhysType");

                        objectType = new HesObjectMeasType(measType, scale, physType);
                    }

                    //заполняем HesObjectEventType, если тип объекта:  Event
                    if (GetAttribute(hesObject, "type") == "Event")
                    {
                        var eventType = GetChildNodeValue(hesObject, "EventType");

                        objectType = new HesObjectEventType(eventType);
                    }

                    //заполняем HesObjectStateType, если тип объекта:  State

                    if (GetAttribute(hesObject, "type") == "State")
                    {
                        var stateType = GetChildNodeValue(hesObject, "StateType");

                        objectType = new HesObjectStateType(stateType);
                    }

                    // Если объект отсутствует, пропускаем создание класса HesSmpm.
                    if (objectType == null)
                    {
                        continue;
                    }

                    // Each map entry becomes its own HesSmpm holding exactly one SmpmObjectInfo.
                    var heshesSmpm = new HesSmpm(objectType);
                    heshesSmpm.AddSmpmObjectInfo(smpmObjectInfo);

                    hesSmpmsOjects.Add(heshesSmpm);

                    // Cancellation is checked only after an entry has been added, so entries
                    // skipped by continue are never checked.
                    if (IsCancelOperation(ct))
                        throw new OperationCanceledException("Загрузка карты SMP_M была отменена");
                }
            }

            return hesSmpmsOjects;
        }

        /// <summary>
        /// Проверка готовности к отмене операции
        /// </summary>
        /// <param name="cancellationToken">Токен отмены </param>
        private bool IsCancelOperation(CancellationToken cancellationToken = default)
        {
            if (cancellationToken.IsCancellationRequested)
                return true;
            return false;
        }


        /// <summary>
        /// Загрузка версии карты
        /// </summary>
        /// <param name="libPath"> Путь до библиотеки </param>
        /// <param name="xmlName"> Имя загружаемой карты </param>
        /// <param name="libVersion">версия библиотеки </param>
        /// <exception cref="UnsupportedDataException">Не удалось загрузить карту </exception>
        public SmpmHesVersion LoadLibVersionXml(string libPath, string xmlName, string libVersion = "")
        {
            try
            {
                var assembly = Assembly.LoadFrom(libPath);
                using var stream = assembly.GetManifestResourceStream(xmlName);

                if (stream != null)
                {
                    var settings = new XmlReaderSettings
                    {
                        IgnoreComments = true
                    };

                    using var reader = XmlReader.Create(stream, settings);

                    var document = new XmlDocument();
                    document.Load(reader);

                    var smpmLibVersion = LoadMapVersion(document);

                    if (smpmLibVersion != null && smpmLibVersion.Any())
                    {
                        _runtime.LogInfo($"Загружена карта версии {xmlName}");
                        // Reached only when LoadMapVersion returns a non-empty list.
                        return new SmpmHesVersion(libVersion, smpmLibVersion);
                    }
                }
            }
            catch (System.Exception e)
            {
                _runtime
                    .HandleException(e);
                // Unlike LoadFromXml, only e.Message goes into the text, so the inner stack trace
                // appears only in what HandleException records.
                throw new UnsupportedDataException($"При загрузке карты версии {libPath},{xmlName} возникла ошибка {e.Message}");
            }

            throw new UnsupportedDataException($"Карта версии {libPath},{xmlName} отсутствует либо пустая");
        }

        /// <summary>
        /// Загрузка карты версии
        /// </summary>
        /// <exception cref="Exception"></exception>
        /// <exception cref="OperationCanceledException"></exception>
        private List<HesSmpm> LoadMapVersion(XmlDocument document, CancellationToken ct = default)
        {
            const string rootName = "Map";
            const string requiredType = "LibVersion";

            var root = document[rootName];
            if (root == null)
            {
                throw new Exception("Root element not found in document");
            }

            var mapSchema = GetAttribute(root, "type");
            if (mapSchema != requiredType)
            {
                throw new Exception($"Bad schema expect '{requiredType}' but '{mapSchema}' provided");
            }

            List<HesSmpm> hesSmpmsOjects = new List<HesSmpm>();

            // The nodes under Objects are walked only so cancellation can be checked; no entries
            // are added, so the result is always empty and LoadLibVersionXml always ends by
            // throwing.
            var smpmObjectVersionNodes = root["Objects"]?.ChildNodes;
            if (smpmObjectVersionNodes != null)
            {
                foreach (XmlNode xmlnode in smpmObjectVersionNodes)
                {
                    if (IsCancelOperation(ct))
                        throw new OperationCanceledException("Загрузка карты версионности SMPM была отменена");
                }
            }

            return hesSmpmsOjects;
        }
    }

    /// <summary>
    /// Pairs a firmware version string with its object list; the list is stored and returned by
    /// reference, not copied.
    /// </summary>
    public class SmpmHesVersion
    {
        private readonly List<HesSmpm> objectsVersionInfo;

        /// <summary>
        /// Версия прошивки
        /// </summary>
        public string FirmwareVersion { get; }

        /// <summary>
        /// Получить объекты версии
        /// </summary>
        /// <returns>Список объектов</returns>
        public List<HesSmpm> GetObjectsVersionInfo()
        {
            // Returns the stored list itself, so callers that change it change this instance as
            // well.
            return objectsVersionInfo;
        }

        public SmpmHesVersion(string libVersion, List<HesSmpm> smpmVersion)
        {
            FirmwareVersion=libVersion;
            objectsVersionInfo = smpmVersion;
        }
    }
}
