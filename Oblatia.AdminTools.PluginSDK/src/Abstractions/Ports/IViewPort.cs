using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.PluginSDK.Abstractions.Ports
{
    /// <summary>
    /// A place that holds views; AddView returns false when the view is refused or held already.
    /// </summary>
    public interface IViewPort
    {
        string Name { get; }
        bool AddView(PluginViewBase view);
        void RemoveView(PluginViewBase view);
        ReadOnlyObservableCollection<PluginViewBase> RegisteredViews { get; }
    }
}
