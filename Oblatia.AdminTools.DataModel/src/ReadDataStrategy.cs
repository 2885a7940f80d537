/*
 * Ways of choosing which data to read. The lowercase none is the default, zero.
 */
namespace Oblatia.AdminTools.DataModel
{
    public enum ReadDataStrategy
    {
        none,
        Single,
        All,
        Depth,
        Interval
    }
}
