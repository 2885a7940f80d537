namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// One choice of a combo box: the value it stands for and its shown name.
    /// </summary>
    public class ComboBoxItem
    {
        public object Key { get; set; }
        public string Name { get; set; }
    }
}
