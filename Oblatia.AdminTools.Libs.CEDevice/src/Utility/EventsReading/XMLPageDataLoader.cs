/*
 * Reads journal descriptions from an XML stream and keeps only those meant for a given device
 * version. Each journal and each parameter gets a caption from the localizer under its symbol.
 * Each parameter also gets a value converter built from its valueFormat attribute through the
 * formatter registry. The loader owns the stream and disposes it when it is disposed itself.
 */
using System.Xml;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading.ValueFormatters;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDevice.Utility.EventsReading
{
    public class XMLPageDataLoader: IDisposable, IAsyncDisposable
    {
        private readonly ICEStringLocalizer _stringLocalizer;
        private readonly Stream _xmlFileStream;
        private readonly EventParameterFormattersRegistry _formattersRegistry;

        public XMLPageDataLoader(Stream xmlFileStream, ICEStringLocalizer stringLocalizer)
        {
            _xmlFileStream = xmlFileStream;
            _stringLocalizer = stringLocalizer;
            _formattersRegistry = new EventParameterFormattersRegistry(_stringLocalizer);
        }

        public IEnumerable<JournalDescription> Load(DeviceVersion deviceVersion)
        {
            var result = new List<JournalDescription>();
            
            var readerSettings = new XmlReaderSettings { IgnoreComments = true };
            // The reader is disposed at the end of Load, but XmlReaderSettings does not close its
            // input by default, so the stream stays open until the loader is disposed. Parsing
            // starts at the stream's current position.
            using var xmlReader = XmlReader.Create(_xmlFileStream, readerSettings);
            
            var xmlDocument = new XmlDocument();
            xmlDocument.Load(xmlReader);
            
            // Journals are the children of the first child of the first entity element. If there
            // is no entity element or it has no child, an empty list is returned.
            var nodes = xmlDocument.GetElementsByTagName("entity")[0]?.ChildNodes[0]?.ChildNodes;
            if (nodes == null)
                return result;
            
            foreach (XmlNode node in nodes)
            {
                var versions = new List<string>();
                
                // Non-element nodes have no attributes, so they are skipped along with elements
                // that lack a symbol.
                var symbol = node.Attributes?["symbol"]?.Value ?? "";
                if (string.IsNullOrEmpty(symbol))
                    continue;
                
                var versionsTag = node["versions"];

                if (versionsTag != null)
                {
                    foreach (XmlElement versionElem in versionsTag)
                    {
                        if (versionElem.Name != "item")
                            continue;

                        var version = versionElem.Attributes["value"]?.Value;
                        if (string.IsNullOrEmpty(version))
                            continue;
                        versions.Add(version);
                    }
                }
                // An empty version list means the journal applies to every device version;
                // otherwise the device's version symbol must be listed exactly.
                if (versions.Count != 0 && !versions.Contains(deviceVersion.Symbol))
                    continue;
                
                var parameters = new List<JournalParameterDescription>();
                
                var paramsTag = node["params"];
                
                if (paramsTag != null)
                {
                    foreach (XmlElement paramElem in paramsTag)
                    {
                        if (paramElem.Name != "item")
                            continue;
                        
                        var paramVersions = new List<string>();

                        var paramSimbol = paramElem.Attributes["symbol"]?.Value;
                        if (string.IsNullOrEmpty(paramSimbol))
                            continue;
                        
                        if (paramVersions.Count != 0 && !paramVersions.Contains(deviceVersion.Symbol))
                            continue;

                        var paramValueFormat = paramElem.Attributes["valueFormat"]?.Value ?? "";
                        // A missing valueFormat is treated as an empty string. The formatter is
                        // chosen, and its Format called, once per parameter, with the full format
                        // string so prefix formatters can extract their argument.
                        var paramFormatter = _formattersRegistry.GetFormatter(paramValueFormat);
                        var formater = paramFormatter?.Format(paramValueFormat);
                        
                        // Values with no matching formatter, or for which the formatter returns
                        // null, pass through unchanged.
                        parameters.Add(new JournalParameterDescription
                        {
                            Symbol = paramSimbol,
                            Caption = _stringLocalizer[paramSimbol],
                            Versions = paramVersions.ToArray(),
                            ValueConverter = val => formater?.Invoke(val) ?? val
                        });
                    }   
                }
                // Every loaded journal starts selected, and its parameters keep document order.
                result.Add(new JournalDescription
                {
                    Symbol = symbol,
                    Caption = _stringLocalizer[symbol],
                    Versions = versions.ToArray(),
                    Parameters = new System.Collections.ObjectModel.ObservableCollection<JournalParameterDescription>(parameters),
                    IsSelected = true
                });
            }

            return result;
        }
        
        public void Dispose()
        {
            // Disposing the loader closes the stream it was given.
            _xmlFileStream.Dispose();
        }

        public async ValueTask DisposeAsync()
        {
            await _xmlFileStream.DisposeAsync();
        }
    }
}
