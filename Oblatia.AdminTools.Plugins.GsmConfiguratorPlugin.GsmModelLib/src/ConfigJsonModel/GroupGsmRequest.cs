/*
 * Plain data holder for a request group: a string-keyed title, parameter names, a control header
 * string and two flags.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel
{
    public class GroupGsmRequest
    {
        public Dictionary<string, string> Title { get; set; } = [];

        public List<string> ParamNames { get; set; } = [];

        public string CtrlHeader { get; set; } = "";

        public bool Send { get; set; }

        public bool LastSend { get; set; }
    }
}
