namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// A number whose bits are named options; bit ValuableIndex - 1 belongs to each BitValue.
    /// </summary>
    public class GsmValueBitField : GsmValueUInt8
    {
        public List<BitValue> BitValues { get; set; } = [];
    }
}
