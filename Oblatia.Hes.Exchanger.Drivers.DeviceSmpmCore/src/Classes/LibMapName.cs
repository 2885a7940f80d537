/*
 * Takes a proto map name such as "PROTO_MAP_SMP_M_CE207_V1" and derives the device type and
 * version from it. From that device type it builds the driver DLL path beside the executing
 * assembly and names for the XML map, version and association files. Every getter reads fields the
 * constructor sets, so all results depend on the device type parsed there.
 */
using System;
using System.Text.RegularExpressions;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Classes;

internal class LibMapName
{
    private string _libFullPath;

    private string _protoDeviceType;

    private string _protoVersion;

    private string _protoMap;

    private string _libName;

    private string _xmlMapsFullPath;

    private const string _associationFileNameLast = "_OBJECTS.xml";

    public string LibFullPath => _libFullPath;

    public string ProtoDeviceType => _protoDeviceType;

    public string AssociationFileNameLast => _associationFileNameLast;

    public LibMapName(string protoMap)
    {
        _protoMap = protoMap;
        string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
        int pathEnd = location.LastIndexOf("\\");
        // Everything before the first "Oblatia.Hes.Exchanger.Drivers" in the assembly location
        // becomes the base folder; the LastIndexOf result above is overwritten. If the marker is
        // absent, IndexOf gives -1 and Substring throws.
        pathEnd = location.IndexOf("Oblatia.Hes.Exchanger.Drivers");
        string the_path_to_current_folder = location.Substring(0, pathEnd);
        // Group 2 is the device type and group 4 the version, so "PROTO_MAP_SMP_M_CE207_V1" yields
        // "CE207" and "1". If there is no match, both stay null, and the concatenations below
        // treat null as empty, giving names that end in "Drivers.".
        Regex regex = new Regex("^(PROTO_MAP_SMP_M_)([0-9A-Z]*)(_V)([0-9]*)$");
        var match = regex.Match(protoMap);
        if (match.Success)
        {
            _protoDeviceType = match.Groups[2].Value;
            _protoVersion = match.Groups[4].Value;
        }

        _libName = "Oblatia.Hes.Exchanger.Drivers." + _protoDeviceType;
        // Gives a path of the form
        // "<base>Oblatia.Hes.Exchanger.Drivers.CE207/Oblatia.Hes.Exchanger.Drivers.CE207.dll".
        _libFullPath = $"{the_path_to_current_folder}{_libName}/{_libName}.dll";
        // This is a dot-separated name, not a folder path; the getters below append further dotted
        // segments to it.
        _xmlMapsFullPath = "Oblatia.Hes.Exchanger.Drivers." + _protoDeviceType + ".Map.Versions";
    }

    public string GetXmlMapVersionFullName()
    {
        // Uses the whole proto map name, e.g.
        // "...CE207.Map.Versions.PROTO_MAP_SMP_M_CE207_V1_VERSION.xml".
        return _xmlMapsFullPath + "." + _protoMap + "_VERSION.xml";
    }

    public string GetXmlMapName(byte firware)
    {
        // The byte is written in decimal, so firmware 3 gives "..._CE207_V3.xml".
        return $"{_xmlMapsFullPath}" + "." + $"PROTO_MAP_SMP_M" + "" + $"_{_protoDeviceType}_V{firware}" + ".xml";
    }

    public string GetXmlMapAssociation(string firware)
    {
        return $"{_xmlMapsFullPath}" + "." + $"PROTO_MAP_SMP_M" + "" + $"_{_protoDeviceType}_V{firware}"
            + $"{"_OBJECTS.xml"}";
    }

    /// <summary>
    /// Ends with a dot instead of an extension, leaving the name open after the firmware part.
    /// </summary>
    public string GetLastXmlMapAssociation(string firwareV0)
    {
        return $"{_xmlMapsFullPath}" + "." + $"PROTO_MAP_SMP_M" + "" + $"_{_protoDeviceType}_V{firwareV0}"
            + ".";
    }

    /// <summary>
    /// Uses "/" and names the folder without the ".dll" suffix, unlike the constructor's library
    /// path.
    /// </summary>
    public string GetRuntimeFullFolder(string libFilesDir)
    {
        return $"{libFilesDir}" + "/" + $"Oblatia.Hes.Exchanger.Drivers" + "." +
               $"{_protoDeviceType}";
    }

    public string GetRuntimeAssociationFullPath(string libFilesDir,
        string firware)
    {
        return $"{libFilesDir}" + "/" + $"Oblatia.Hes.Exchanger.Drivers" + "." +
               $"{_protoDeviceType}" + "/" + $"PROTO_MAP_SMP_M" +
               "" + $"_{_protoDeviceType}_V" + $"{firware}" +
               $"{"_OBJECTS.xml"}";
    }
}
