using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Layout;
using Avalonia.Themes.Fluent;
using Res = AdminTools.Common.Strings;

namespace AdminTools.Desktop;

/// <summary>
/// What a second start of the program shows: a notice that another copy runs, and nothing else.
/// </summary>
public class OtherInstanceIsRunningApp : Application
{
    /// <summary>
    /// The theme is added in code because controls without a theme have no templates and draw
    /// nothing.
    /// </summary>
    public override void Initialize() => Styles.Add(new FluentTheme());

    public override void OnFrameworkInitializationCompleted()
    {
        // Under any other lifetime no window is made.
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            var ok = new Button { Content = "OK", HorizontalAlignment = HorizontalAlignment.Center };
            var window = new Window
            {
                Title = "AdminTools",
                Width = 420,
                SizeToContent = SizeToContent.Height,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Content = new StackPanel
                {
                    Margin = new Thickness(16),
                    Spacing = 12,
                    Children = { new TextBlock { Text = Res.OtherInstanceIsRunning, TextWrapping = Avalonia.Media.TextWrapping.Wrap }, ok }
                }
            };
            // Closing the only window ends the desktop lifetime, so the second copy exits.
            ok.Click += (_, _) => window.Close();
            desktop.MainWindow = window;
        }
        base.OnFrameworkInitializationCompleted();
    }
}
