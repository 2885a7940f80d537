/*
 * Plain data holder pairing a string-keyed name map with an untyped value that defaults to a bare
 * object.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    public class FixedValue
    {
        public Dictionary<string, string> Name { get; set; } = [];

        public object Value { get; set; } = new object();


    }
}
