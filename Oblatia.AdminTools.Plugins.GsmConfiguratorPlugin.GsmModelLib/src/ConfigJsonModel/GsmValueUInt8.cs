namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// An unsigned number of Size bytes, most significant byte first.
    /// </summary>
    public class GsmValueUInt8 : GsmValue
    {
        public int Size { get; set; } = 1;

        public override string GetSmsText()
        {
            // A Size of 8 or more keeps all 64 bits, because 1UL << 64 would shift by 0. For
            // example, Size 2 gives mask 0xFFFF and 300 prints as "012C".
            var mask = Size >= 8 ? ulong.MaxValue : (1UL << (8 * Size)) - 1;
            return (ToNumber(Value) & mask).ToString("X" + Size * 2);
        }

        public override void SetValue(ref List<byte> data)
        {
            long n = 0;
            // Stops early if data runs out. Bytes read are removed from the front of the list.
            for (int i = 0; i < Size && data.Count > 0; i++)
            {
                n = (n << 8) | data[0];
                data.RemoveAt(0);
            }
            Value = (int)n;
        }
    }
}
