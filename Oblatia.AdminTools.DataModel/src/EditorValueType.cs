namespace Oblatia.AdminTools.DataModel;

public enum EditorValueType
{
    /// <summary>
    /// Values are implicit, from String at 0 through Object at 7.
    /// </summary>
    String,
    Int64,
    Double,
    DateTime,
    Image,
    TimeSpan,
    Boolean,
    Object,
    // Names callers use for the members above.
    Int = Int64, L = Int64,
    Real = Double, F64 = Double,
    Bool = Boolean, B = Boolean,
    PhysType = Object
}
