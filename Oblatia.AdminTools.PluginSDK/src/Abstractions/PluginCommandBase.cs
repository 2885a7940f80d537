using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.PluginSDK.Abstractions
{
    /// <summary>
    /// Base of a plugin's command; the caption may change (e.g. with the culture) and is announced.
    /// </summary>
    public abstract class PluginCommandBase : ObservableObject, IPluginCommandDescription
    {
        private string _caption = string.Empty;
        private byte[]? _icon;

        protected PluginCommandBase(PluginBase plugin)
        {
            Plugin = plugin;
        }

        public PluginBase Plugin { get; }

        public string Caption
        {
            get => _caption;
            set => SetProperty(ref _caption, value);
        }

        public byte[]? Icon
        {
            get => _icon;
            set => SetProperty(ref _icon, value);
        }

        public abstract Task InvokeAsync(object? context, CancellationToken cancellationToken = default);
    }
}
