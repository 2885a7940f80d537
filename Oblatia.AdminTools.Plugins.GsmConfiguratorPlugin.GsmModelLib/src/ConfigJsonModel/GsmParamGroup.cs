namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    /// <summary>
    /// A named group of parameters; a group with ChildsGroup holds its parameters in the children.
    /// </summary>
    public class GsmParamGroup
    {
        public string GUID { get; set; } = "";
        public Dictionary<string, string> Name { get; set; } = [];
        public List<GsmParameter> GroupParam { get; set; } = [];
        public List<GsmParamGroup> ChildsGroup { get; set; }
    }
}
