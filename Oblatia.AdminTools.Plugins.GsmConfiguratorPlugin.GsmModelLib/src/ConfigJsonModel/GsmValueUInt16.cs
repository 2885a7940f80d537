namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// A two-byte number (ports, times).
    /// </summary>
    public class GsmValueUInt16 : GsmValueUInt8
    {
        public GsmValueUInt16()
        {
            Size = 2;
            MaxValue = ushort.MaxValue;
        }
    }
}
