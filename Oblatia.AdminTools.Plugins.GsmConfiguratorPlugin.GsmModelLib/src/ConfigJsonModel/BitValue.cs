/*
 * Plain data holder with a display index, a string-keyed name map and a further integer index.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    public class BitValue
    {
        public int ShowIndex { get; set; }

        public Dictionary<string, string> Name { get; set; } = [];

        public int ValuableIndex { get; set; }

    }
}
