/*
 * Reads XML maps embedded as resources in a driver assembly and turns each entry into a HesSmpm
 * that pairs an SMPM packet id with a HES object, which is either a plain string or a measurement
 * setting. Both public loaders open the resource, load it without comments, check the root's name
 * and type attribute, then walk its children. Failures are passed to the runtime and rethrown as
 * UnsupportedDataException, and a missing resource or an empty result also throws, so no caller
 * receives an empty list.
 */
using System.Reflection;
using System.Xml;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Map;

public class SmpmHesMap
{
    private readonly Runtime _runtime;

    public SmpmHesMap(Runtime runtime)
    {
        _runtime = runtime;
    }
        
    /// <summary>
    /// Загружает карту объекта конфигурации
    /// </summary>
    /// <param name="mapLib">Путь до библиотеки конфигурации</param>
    /// <param name="mapXml">Имя ресурса карты</param>
    /// <returns></returns>
    /// <exception cref="UnsupportedDataException"></exception>
    public List<HesSmpm> LoadFromXml(string mapLib, string mapXml)
    {
        try
        {
            // The driver libraries stand flat in one folder, not each in a folder of its own: then
            // the maps are the ones this core carries under the driver's resource names.
            var exe = File.Exists(mapLib) ? Assembly.LoadFrom(mapLib) : typeof(SmpmHesMap).Assembly;
            // GetManifestResourceStream gives null when no resource has this name, which falls
            // through to the missing-or-empty exception below.
            using var stream = exe.GetManifestResourceStream(mapXml);
            
            if (stream is not null)
            {
                var settings = new XmlReaderSettings();
                // Comments must be dropped: a comment node among the entries has no Name child, so
                // it would parse as an empty id and abort the load.
                settings.IgnoreComments = true; 

                using var reader = XmlReader.Create(stream, settings); 
            
                var document = new XmlDocument(); 
                document.Load(reader); 
                var result = LoadMap(document);
                if (result is not null && result.Any())
                {
                    _runtime.LogInfo($"Загружена карта объектов для устройства {mapXml}");
                    return result;
                }
            }
        }
        catch (Exception e)
        {
            // Every failure in the block, including UnsupportedDataException from ReadMap, is
            // reported to the runtime and rethrown wrapped, with the full exception text in the
            // message.
            _runtime.HandleException(e);
            throw new UnsupportedDataException($"При загрузке файла карты устройства {mapXml} возникла ошибка {e}");
        }

        // This throw sits outside the try, so it is not wrapped a second time.
        throw new UnsupportedDataException($"Карта объектов {mapXml} отсутствует либо пустая");
    }

    /// <summary>
    /// The root must be an element named Map whose type attribute is HesSmpmMap. A missing
    /// attribute reads as an empty string and fails the check.
    /// </summary>
    private List<HesSmpm> LoadMap(XmlDocument document, CancellationToken cancellationToken = default)
    {   
        const string expectedVersion = "Map";
        const string expectedType = "HesSmpmMap";

        var root = document[expectedVersion] ?? throw new Exception("Root element not found in document");
        var actualType = GetAttribute(root, "type");
        if (actualType != expectedType) throw new Exception($"Bad schema expect '{expectedType}' but '{actualType}' provided");
        
        return ReadMap(root, cancellationToken);
    }
    
    /// <summary>
    /// Returns an empty string, never null, so callers can compare the result directly.
    /// </summary>
    private string GetAttribute(XmlNode? node, string name)
    {
        return node?.Attributes?[name]?.Value ?? String.Empty;
    }

    /// <summary>
    /// Only the first direct child with this name is read. A missing node or child yields an empty
    /// string.
    /// </summary>
    private string GetChildNodeValue(XmlNode? node, string name)
    {
        return node?[name]?.InnerText ?? String.Empty;
    }
    
    /// <summary>
    /// Метод для получения значения из узлов (для множественного конфигурирования)
    /// </summary>
    /// <param name="node">Node</param>
    /// <param name="name">Имя узла</param>
    /// <returns>Массив значений из узлов</returns>
    private string[] GetChildNodeValues(XmlNode? node, string name)
    {
        var responses = new List<string>();

        if (node is null) return responses.ToArray();
        
        // Collects only direct children whose name matches exactly, in document order. A null node
        // gives an empty array.
        XmlNodeList nameChildes = node.ChildNodes;
        foreach (XmlNode control in nameChildes)
            if (control.Name == name)
                responses.Add(control.InnerText);
        return responses.ToArray();
    }

    /// <summary>
    /// If the HesSmpmObjects element is missing, the list stays empty, and LoadFromXml then rejects
    /// it.
    /// </summary>
    private List<HesSmpm> ReadMap(XmlElement root, CancellationToken ct = default)
    {
        var hesSmpm = new List<HesSmpm>();
        var hesSmpmObjects = root["HesSmpmObjects"]?.ChildNodes;

        if (hesSmpmObjects is not null)
        {
            foreach (XmlNode node in hesSmpmObjects)
            {
                // Enum.TryParse here is case-sensitive and also accepts numeric text. A name that
                // does not parse stops the whole load instead of skipping the entry.
                var smpmToHesTypeParse = Enum.TryParse<SmpmPacketsUlId>(GetChildNodeValue(node, "Name"), out var smpmToHesType);
                if (!smpmToHesTypeParse)
                    throw new UnsupportedDataException($"Не удалось распарсить SmpmPacketsId {node.Name}");

                var smpmObjectInfo = new SmpmObjectInfo(smpmToHesType);
                var hes = node["HesObject"];

                if(smpmObjectInfo is null) continue;
                
                object? hesObject = null;
                // A HesObject whose type attribute is Meas becomes a HesObjectMeasType. Any of
                // MeasType, Period or PhysType that is missing becomes an empty string.
                if (GetAttribute(hes, "type") == "Meas")
                {
                    var measType = GetChildNodeValue(hes, "MeasType");
                    var period = GetChildNodeValue(hes, "Period");
                    var physType = GetChildNodeValue(hes, "PhysType");
                    hesObject = new HesObjectMeasType(measType, period, physType);
                }
                else
                {
                    // Any other HesObject is kept as its inner text. A missing HesObject element
                    // yields an empty string, and the entry is still kept.
                    hesObject = GetChildNodeValue(node, "HesObject");
                }

                if (hesObject is null)
                    continue;
                
                var map = new HesSmpm(hesObject);
                map.AddSmpmObjectInfo(smpmObjectInfo);
                hesSmpm.Add(map);
                // The token is checked after each entry is added, so a cancelled load throws
                // instead of returning a partial map.
                if (IsCancelOperation(ct)) throw new OperationCanceledException("Загрузка карты SMP_M была отменена");
            }
        }

        return hesSmpm;
    }
    
    private bool IsCancelOperation(CancellationToken cancellationToken = default) => cancellationToken.IsCancellationRequested;
    
    /// <summary>
    /// Загружает карту соответствий объектов конфигурации библиотеки с позицией в карте стека.
    /// </summary>
    /// <param name="libPath">Путь до библиотеки.</param>
    /// <param name="xmlName">Ресурс карты</param>
    /// <param name="libVersion">Версия библиотеки</param>
    /// <returns>Версия библиотеки.</returns>
    public SmpmHesVersion LoadLibVersionXml(string libPath, string xmlName, string libVersion ="")
    {
        try
        {
           // Unlike LoadFromXml, this has no fallback to the core's own assembly, so a bad libPath
           // always ends in the wrapped exception.
           var exe = Assembly.LoadFrom(libPath); 
            using var stream = exe.GetManifestResourceStream(xmlName);

            if (stream is not null)
            {
                var settings = new XmlReaderSettings();
                settings.IgnoreComments = true; 

                using var reader = XmlReader.Create(stream, settings); 
            
                var document = new XmlDocument(); 
                document.Load(reader); 
                var loadMapVersion = LoadMapVersion(document);
                if (loadMapVersion is not null && loadMapVersion.Any())
                {
                    _runtime.LogInfo($"Загружена карта версии {xmlName}");
                    // libVersion, empty by default, becomes the result's FirmwareVersion.
                    return new SmpmHesVersion(libVersion, loadMapVersion);
                }
            }
        }
        catch (Exception e)
        {
            _runtime.HandleException(e);
            // Only the original error's message is kept here, not its full text.
            throw new UnsupportedDataException($"При загрузке карты версии {libPath},{xmlName} возникла ошибка {e.Message}");
        }

        throw new UnsupportedDataException($"Карта версии {libPath},{xmlName} отсутствует либо пустая");
    }

    private List<HesSmpm> LoadMapVersion(XmlDocument document, CancellationToken ct = default)
    {
        const string expectedVersion = "Map";
        const string expectedType = "LibVersion";
        var root = document[expectedVersion] ?? throw new Exception("Root element not found in document");
        var actualType = GetAttribute(root, "type");

        if (actualType != expectedType) throw new Exception($"Bad schema expect '{expectedType}' but '{actualType}' provided");
        
        var hesSmpmObjects = new List<HesSmpm>();
        var objects = root["Objects"]?.ChildNodes;

        if (objects is not null)
        {
            foreach (XmlNode node in objects)
            {
                if (IsCancelOperation(ct)) throw new OperationCanceledException("Загрузка карты версионности SMPM была отменена");
            }
        }

        return hesSmpmObjects;
    }
}
