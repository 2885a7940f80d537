/*
 * Parses a proto-map name into a device type and protocol version, then builds from them the
 * driver DLL path, dotted XML-map base names and runtime file paths. The constructor parses once
 * and stores the results in fields, and each Get method only joins those fields with its
 * arguments. If the name doesn't match the pattern, the device type stays null and every built
 * name simply lacks it.
 */
using System;
using System.Text.RegularExpressions;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes
{
    /// <summary>
    /// Класс формирует полные пути к файлам локализации.
    /// </summary>
    internal class LibMapName
    {
        private string? _libFullPath;
        private string? _protoDeviceType;                          // только CE318S_1 для путей
        private string? _protoVersion;                                 // только 2 для путей
        private string? _protoMap;
        private DeviceEmbeddedSoftwareVersion? _version;                    // только для файла ассоциации, но предусмотреть совместимость.
        private string? _libName;                                  // имя dll
        private string? _xmlMapsFullPath;                          // путь к последней версии XML карт, которые в общем случае не совпадают с библиотекой.
        private const string _associationFileNameLast = "_OBJECTS.xml";

        public string LibFullPath
        {
            get
            {
                return _libFullPath;
            }
        }

        public string ProtoDeviceType
        {
            get
            {
                return _protoDeviceType;
            }
        }

        public string AssociationFileNameLast
        {
            get
            {
                return _associationFileNameLast;
            }
        }

        public DeviceEmbeddedSoftwareVersion VersionInfo
        {
            get
            {
                return _version;
            }
        }

        public LibMapName(string protoMap)
        {
            _protoMap = protoMap;

            string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // If this text is absent, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            int dirEnd = location.IndexOf("Oblatia.Hes.Exchanger.Drivers");
            string commonPath = location.Substring(0, dirEnd);

            // Group 2 is greedy and allows underscores. PROTO_MAP_SPODES_X_1_V2 gives type X_1 and
            // version 2, while PROTO_MAP_SPODES_A_V1_V3 gives type A_V1 and version 3.
            Regex protoFile = new Regex("^(PROTO_MAP_SPODES_)([0-9A-Z_]*)(_V)([0-9]*)$");
            Match matchProto = protoFile.Match(protoMap);
            if (matchProto.Success)
            {
                _protoDeviceType = matchProto.Groups[2].Value;
                _protoVersion = matchProto.Groups[4].Value;
            }

            _libName = "Oblatia.Hes.Exchanger.Drivers." + _protoDeviceType;
            // The driver library is expected in a sibling folder named after itself, e.g.
            // <root>Oblatia.Hes.Exchanger.Drivers.X/Oblatia.Hes.Exchanger.Drivers.X.dll.
            _libFullPath = $"{commonPath}{_libName}/{_libName}.dll";
            // A dotted name, not a folder path; the GetXmlMap methods append dot-separated parts
            // to it.
            _xmlMapsFullPath = "Oblatia.Hes.Exchanger.Drivers." + _protoDeviceType + ".Map.Versions";
        }

        public string GetXmlMapVersionFullName()
        {
            // Built from the whole proto-map name, not from the parsed type.
            return _xmlMapsFullPath + "." + _protoMap + "_VERSION.xml";
        }

        public string GetXmlMapName()
        {
            // Returns only a prefix ending in "_S.", which callers must complete.
            return $"{_xmlMapsFullPath}.PROTO_MAP_SPODES_{_protoDeviceType}_S.";
        }

        public string GetXmlMapAssociation(string firware)
        {
            return $"{_xmlMapsFullPath}.PROTO_MAP_SPODES_{_protoDeviceType}_V{firware}_OBJECTS.xml";
        }

        /// <summary>
        /// Получаем xml карты ассоциаций для устройства указанного типа.
        /// </summary>
        public string GetLastXmlMapAssociation()
        {
            // Only a prefix: appending a firmware string and AssociationFileNameLast gives exactly
            // what GetXmlMapAssociation returns.
            return $"{_xmlMapsFullPath}.PROTO_MAP_SPODES_{_protoDeviceType}_V";
        }

        public string GetRuntimeFullFolder(string libFilesDir)
        {
            return $"{libFilesDir}/Oblatia.Hes.Exchanger.Drivers.{_protoDeviceType}";
        }

        public string GetRuntimeAssociationFullPath(string libFilesDir, string firware)
        {
            // Same file name as GetXmlMapAssociation, placed as a file inside
            // GetRuntimeFullFolder(libFilesDir).
            return $"{libFilesDir}/Oblatia.Hes.Exchanger.Drivers.{_protoDeviceType}/PROTO_MAP_SPODES_{_protoDeviceType}_V{firware}_OBJECTS.xml";
        }
    }
}
