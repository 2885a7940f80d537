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
}
