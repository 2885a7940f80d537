using System.Reflection;
using System.Text.RegularExpressions;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process
{
    /// <summary>
    /// Derives resource names and library paths from a map name such as PROTO_MAP_SPODES_X1_V2.
    /// </summary>
    internal class LibPathes
    {
        internal const string _mapFullPath = "Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.PROTO_MAP_SPODES.xml";
        internal string ProtoDeviceType;
        internal string MapFullPath => _mapFullPath;
        internal string LibPath { get; }
        internal string LibDevicePath { get; }

        internal LibPathes(string protoMap)
        {
            // The folder is everything before the first "Oblatia.Hes.Exchanger.Drivers" in this
            // assembly's path; the path must contain it.
            var libPath = Assembly.GetExecutingAssembly().Location;
            var index = libPath.IndexOf("Oblatia.Hes.Exchanger.Drivers");
            var folder = libPath.Substring(0, index);
            // Group 2 is the device type: digits, capital letters and underscores, e.g. CE318S_1.
            var regex = new Regex("^(PROTO_MAP_SPODES_)([0-9A-Z_]*)(_V)([0-9]*)$");
            var match = regex.Match(protoMap);
            if (match.Success)
            {
                ProtoDeviceType = match.Groups[2].Value;
            }
            else
            {
                throw new NotSupportedException($"Неподдерживаемый тип устройства в карте {protoMap}");
            }
            LibPath = Assembly.GetExecutingAssembly().Location;
            var folderDevice = $"Oblatia.Hes.Exchanger.Drivers.{ProtoDeviceType}";
            // The device library sits in a sibling folder named like its assembly, e.g.
            // folder/Oblatia.Hes.Exchanger.Drivers.X1/Oblatia.Hes.Exchanger.Drivers.X1.dll.
            LibDevicePath = $"{folder}{folderDevice}/{folderDevice}.dll";
            // Libraries placed side by side in one folder: the device library is the one loaded under that name.
            if (!File.Exists(LibDevicePath))
                LibDevicePath = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == folderDevice)?.Location ?? LibDevicePath;
        }

        internal string GetXmlMapAssociation(string firware)
        {
            return $"Oblatia.Hes.Exchanger.Drivers.{ProtoDeviceType}.Map.Versions.PROTO_MAP_SPODES_{ProtoDeviceType}_V{firware}_OBJECTS.xml";
        }
        internal string GetLastXmlMapAssociation()
        {
            // Ends just before the firmware number, so it serves as a prefix for finding version
            // maps.
            return $"Oblatia.Hes.Exchanger.Drivers.{ProtoDeviceType}.Map.Versions.PROTO_MAP_SPODES_{ProtoDeviceType}_V";
        }
        internal string GetRuntimeFullFolder(string libFilesDir)
        {
            return $"{libFilesDir}/Oblatia.Hes.Exchanger.Drivers.{ProtoDeviceType}";
        }
        internal string GetRuntimeAssociationFullPath(string libFilesDir, string firware)
        {
            return $"{libFilesDir}/Oblatia.Hes.Exchanger.Drivers.{ProtoDeviceType}/PROTO_MAP_SPODES_{ProtoDeviceType}_V{firware}_OBJECTS.xml";
        }
    }
}
