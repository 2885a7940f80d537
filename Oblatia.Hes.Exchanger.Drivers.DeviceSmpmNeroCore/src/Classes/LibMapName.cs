/*
 * Parses a protocol map name into a device type and version. From these it builds the device
 * library path next to the running assembly, dotted names of XML map files, and runtime folder and
 * file paths. The constructor sets every field, and each getter only joins them with the
 * constants.
 */
using System.Text.RegularExpressions;
using System.Reflection;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Classes;

using static LibConstants;


internal class LibMapName
{
    private string? _libFullPath;

    private string? _protoDeviceType;

    private string? _protoVersion;

    private string? _protoMap;

    private string? _libName;

    private string? _xmlMapsFullPath;

    public string LibFullPath => _libFullPath;

    public string ProtoDeviceType => _protoDeviceType;

    private const string _associationFileNameLast = "_OBJECTS.xml";

    public string AssociationFileNameLast => _associationFileNameLast;


    /// <summary>
    /// Создание именования библиотеки (dll), описывающей устройство со связанными объеток для интерпретации объектной модели
    /// </summary>
    /// <param name="protoMap">
    /// Карта протокола:
    /// Challenger_3Ph:
    /// PROTO_MAP_SMP_M_NERO_CH3PH_V0
    /// PROTO_MAP_SMP_M_NERO_CH23PH_V0
    /// SMA2_5K:
    /// PROTO_MAP_SMP_M_NERO_SMA2_5K_V0
    /// SMA2_5K_INTEGRA:
    /// PROTO_MAP_SMP_M_NERO_SMA2_5K_INTEGRA_V0
    /// MicroMet_1SL:
    /// PROTO_MAP_SMP_M_NERO_EMMICRO1SL
    /// General == SMA2_5K:
    /// PROTO_MAP_SMP_M_NERO_EM_V0
    /// </param>
    public LibMapName(string protoMap)
    {
        _protoMap = protoMap;

        // The location must contain LibNamePart; otherwise IndexOf returns -1 and Substring
        // throws.
        var codeBase = Assembly.GetExecutingAssembly().Location;

        var fileIndex = codeBase.IndexOf(LibNamePart);


        // Keeps the text before the first match, e.g.
        // "/app/Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.dll" gives "/app/".
        string _startLibFullPath = codeBase.Substring(0, fileIndex);

        //PROTO_MAP_SMP_M_NERO_CH3PH_V0
        const string pattern = @"^("+ProtoMapName+@"_)([0-9A-Z]*)(_V)([0-9]*)$";

        // The device type group accepts only digits and capital letters, so
        // PROTO_MAP_SMP_M_NERO_CH3PH_V0 yields CH3PH and 0, while a type containing an underscore
        // does not match and leaves both fields null.
        Regex regex = new(pattern);

        var match = regex.Match(protoMap);

        //PROTO_MAP_SMP_M_NERO_CH3PH_V0
        if (match.Success)
        {
            _protoDeviceType = match.Groups[2].Value;

            _protoVersion = match.Groups[4].Value;
        }


        // A null device type joins as empty text; for CH3PH this gives
        // "Oblatia.Hes.Exchanger.Drivers.CH3PH".
        _libName = LibNamePart + "." + _protoDeviceType;
        
        _libFullPath = $@"{_startLibFullPath}{_libName}/{_libName}.dll";

        _xmlMapsFullPath = LibNamePart + $@"." + _protoDeviceType + ".Map.Versions";
    }

    public string GetXmlMapVersionFullName()
    { 
        return _xmlMapsFullPath + @"." + _protoMap + @"_VERSION.xml";
    }

    /// <summary>
    /// For CH3PH and version 1 the name ends in ".PROTO_MAP_SMP_M_NERO_CH3PH_V1.xml".
    /// </summary>
    public string GetXmlMapName(byte protoVersion)
    {
        return $@"{_xmlMapsFullPath}.{ProtoMapName}_{_protoDeviceType}_V{protoVersion}.xml";
    }

    public string GetXmlMapAssociation(string firware)
    {
        return $@"{_xmlMapsFullPath}.{ProtoMapName}_{_protoDeviceType}_V{firware}{_associationFileNameLast}";
    }

    public string GetLastXmlMapAssociation(string firwareV0)
    {
        // Ends with a dot instead of a file suffix, giving a name prefix.
        return $@"{_xmlMapsFullPath}.{ProtoMapName}_{_protoDeviceType}_V{firwareV0}.";
    }

    public string GetRuntimeFullFolder(string libFilesDir)
    {
        return $@"{libFilesDir}/{LibNamePart}.{_protoDeviceType}";
    }


    /// <summary>
    /// The folder from GetRuntimeFullFolder plus the association file name.
    /// </summary>
    public string GetRuntimeAssociationFullPath(string libFilesDir, string firware)
    {
        return $@"{libFilesDir}/{LibNamePart}.{_protoDeviceType}/{ProtoMapName}_{_protoDeviceType}_V{firware}{_associationFileNameLast}";
    }
}
