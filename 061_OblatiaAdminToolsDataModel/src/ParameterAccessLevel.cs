namespace Oblatia.AdminTools.DataModel
{
    /// <summary>
    /// Sequential values without the Flags attribute; ReadWrite is its own member with value 3.
    /// </summary>
    public enum ParameterAccessLevel
    {
        Show,
        Read,
        Write,
        ReadWrite,
        Execute
    }
}
