using AdminTools.ViewModels;
using Avalonia.Controls.ApplicationLifetimes;

namespace AdminTools.Common.Utils;

public static class ApplicationLifetimeExtensions
{
    /// <summary>
    /// The view model of the program's main window; null before the window is filled or without a
    /// desktop lifetime.
    /// </summary>
    public static MainViewModel? GetMainViewModel(this IApplicationLifetime? lifetime)
        => (lifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow?.DataContext as MainViewModel;
}
