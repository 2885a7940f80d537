namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// A number chosen from a list of named values.
    /// </summary>
    public class GsmValueFixed : GsmValueUInt8
    {
        public List<FixedValue> FixedValues { get; set; } = [];
    }
}
