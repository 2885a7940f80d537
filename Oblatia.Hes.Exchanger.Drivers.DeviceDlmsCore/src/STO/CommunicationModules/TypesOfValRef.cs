/*
 * Shared JSON shapes. ModuleTypes names a module type and lists the hex platform strings that
 * select it, for both parsers, while the other classes describe the PLC bit fields and their value
 * tables.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.CommunicationModules;

internal class ModuleTypes
{
    public string? name { get; set; }

    public string? descr { get; set; }

    public string[]? platforms { get; set; }
}

internal class TypesOfVal
{
    /// <summary>
    /// Compared against the decoded TypeOfVal field to decide whether this layout applies.
    /// </summary>
    public byte index { get; set; }

    public TypeVals[]? typeVals { get; set; }
}

internal class TypeVals
{
    /// <summary>
    /// Bit positions are inclusive, with startBit the lower one, so endBit must not be below it.
    /// </summary>
    public required byte startBit { get; set; }

    public required byte endBit { get; set; }

    public required string name { get; set; }

    public required PossibleVals possibleVals { get; set; }
}

internal class PossibleVals
{
    /// <summary>
    /// Only "enum" and "number" produce entries; any other type leaves the field out.
    /// </summary>
    public required string type { get; set; }

    public string? format { get; set; }

    public Vals[]? vals { get; set; }
}

internal class Vals
{
    public uint val { get; set; }

    public string? descr { get; set; }
}
