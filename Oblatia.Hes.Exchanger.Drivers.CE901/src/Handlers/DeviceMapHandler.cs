/*
 * Builds a DeviceCommandMap from an XML command map embedded in the assembly. Load picks the map
 * name, finds the resource and parses it with comments ignored. For each of three XPath sections
 * that has Command nodes, it hands the matching dictionary to LoadSection, which fills it by name
 * attribute after constant substitution. Failures are logged through the runtime and rethrown, a
 * missing resource as FileNotFoundException and anything else as InvalidOperationException with
 * the original message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE901.Dictionaries;
using Oblatia.Hes.Exchanger.Drivers.CE901.Services;

namespace Oblatia.Hes.Exchanger.Drivers.CE901.Handlers
{
    public static class DeviceMapHandler
    {
        public static DeviceCommandMap Load(string protocolMapName, string DeviceMapName, Runtime runtime)
        { 
            // A null, empty or whitespace device map name falls back to the protocol map name; a
            // non-blank one is used as is, so a missing device resource fails below instead of
            // falling back.
            string mapToUse = !string.IsNullOrWhiteSpace(DeviceMapName) ? DeviceMapName : protocolMapName;

            // Загрузка XML-файла карты устройства
            var assembly = Assembly.GetExecutingAssembly();
            var namespaceBase = typeof(DeviceMapHandler).Namespace; 
            // The last namespace segment is cut off, so the name becomes e.g.
            // Oblatia.Hes.Exchanger.Drivers.CE901.Maps.PROTO_MAP_IEC_X.xml.
            var resourceName = namespaceBase!.Substring(0, namespaceBase.LastIndexOf('.')) + ".Maps." + mapToUse + ".xml";

            var resourceStream = assembly.GetManifestResourceStream(resourceName);
            if (resourceStream == null)
            {
                var errorMessage = LocalizationHelper.Get("Error_DeviceMapLoading");
                runtime.LogError(errorMessage);
                // Thrown before the try block, so the caller receives it as FileNotFoundException
                // rather than wrapped.
                throw new FileNotFoundException(errorMessage);
            }

            using (resourceStream)
            {
                try
                {
                    var xmlDocument = new XmlDocument();
                    xmlDocument.Load(XmlReader.Create(resourceStream, new XmlReaderSettings { IgnoreComments = true }));

                    // Создаем карту команд устройства
                    var deviceCommandMap = new DeviceCommandMap();

                    var sections = new Dictionary<string, IDictionary<string, string>>
                    {
                        { "/CommandMap/SessionCommands/Command", deviceCommandMap.SessionCommands },
                        { "/CommandMap/ReadCommands/Command", deviceCommandMap.ReadCommands },
                        { "/CommandMap/WriteCommands/Command", deviceCommandMap.WriteCommands }
                    };

                    foreach (var section in sections)
                    {
                        var nodes = xmlDocument.SelectNodes(section.Key);
                        if (nodes != null && nodes.Count > 0)
                        {
                            // A section with no Command nodes is skipped and its dictionary stays
                            // empty; LoadSection repeats the same query itself.
                            LoadSection(xmlDocument, section.Key, section.Value, runtime);
                        }
                    }

                    return deviceCommandMap;
                }
                catch (Exception ex)
                {
                    runtime.LogError(ex.Message);
                    // Errors raised in LoadSection are logged there and logged again here before
                    // being rethrown with the same message.
                    throw new InvalidOperationException(ex.Message);
                }
            }
        }
        private static void LoadSection(XmlDocument sourceDocument, string xpath, IDictionary<string, string> targetDictionary, Runtime runtime)
        {
            try
            {
                var nodes = sourceDocument.SelectNodes(xpath);

                if (nodes == null)
                {
                    return;
                }

                foreach (XmlElement node in nodes)
                {
                    var name = node.GetAttribute("name");
                    var content = LibraryConstantReplacer.ReplaceConstants(node.InnerText,runtime);
                    // Indexer assignment means a repeated name keeps the last Command's text
                    // instead of throwing.
                    targetDictionary[name] = content;
                }
            }
            catch (Exception ex)
            {
                runtime.LogError(ex.Message);
                throw new InvalidOperationException(ex.Message);
            }
        }

    }
}
