namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// The two texts by which the module recognises a positive and a negative balance in the
    /// operator's reply; sent as two strings, plus first.
    /// </summary>
    public class GsmValueBalanceTemplate : GsmValue
    {
        public GsmValueBalanceTemplate()
        {
            MaxValue = 63;
        }

        public Dictionary<string, string> TemplatePlusName { get; set; } = [];
        public Dictionary<string, string> TemplateMinusName { get; set; } = [];
        public string TemplatePlusValue { get; set; } = "";
        public string TemplateMinusValue { get; set; } = "";

        public override string GetSmsText() => GsmValueString.ToHex(TemplatePlusValue) + GsmValueString.ToHex(TemplateMinusValue);

        public override void SetValue(ref List<byte> data)
        {
            TemplatePlusValue = GsmValueString.ReadString(ref data);
            TemplateMinusValue = GsmValueString.ReadString(ref data);
            Value = TemplatePlusValue;
        }

        public override string GetCtrlText() => TemplatePlusValue + "," + TemplateMinusValue;
    }
}
