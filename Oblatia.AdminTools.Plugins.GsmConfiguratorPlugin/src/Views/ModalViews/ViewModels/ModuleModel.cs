using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// One module model the configurator offers: the model of the first firmware range and the
    /// models of the later ranges, which are sent along.
    /// </summary>
    public class ModuleModel
    {
        public GsmModel GsmModel { get; set; }
        public List<GsmModel> AdditionalVersionsModels { get; set; } = [];
        public string ModulName => GsmModel.ModulName;
        public string ModulNameShow => GsmModel.ModulNameShow;
        public override string ToString() => ModulNameShow;
    }
}
