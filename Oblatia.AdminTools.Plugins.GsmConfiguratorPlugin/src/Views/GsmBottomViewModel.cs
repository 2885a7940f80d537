/*
 * Bindable view model holding a text and a brush; the toolkit generates public change-notifying
 * properties from both private fields.
 */
using Avalonia.Media;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views;

    public partial class GsmBottomViewModel: ObservableObject
    {
        [ObservableProperty] private string text;
        [ObservableProperty] private Brush brush;
    }
