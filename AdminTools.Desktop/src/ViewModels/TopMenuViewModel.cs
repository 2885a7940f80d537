using System.Collections.ObjectModel;
using AdminTools.Common;
using AdminTools.Common.Overlay;
using AdminTools.Panels.TopMenu;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Layout;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginShell;
using Oblatia.AdminTools.Utils;

namespace AdminTools.ViewModels;

/// <summary>
/// The main menu: database backup and restore, exit; the languages; the plugins (on/off); the
/// utility commands of plugins; About.
/// </summary>
public class TopMenuViewModel(TopMenuManager manager, IAdminToolsCore core, OverlayManager overlay, IMessageWindowProvider messages,
    IStatusBarAccessor statusBar)
{
    public TopMenuManager Manager { get; } = manager;

    /// <summary>
    /// Built on first read and kept.
    /// </summary>
    public ObservableCollection<MenuItemViewModel> Items => _items ??= Build();
    private ObservableCollection<MenuItemViewModel>? _items;

    /// <summary>
    /// Builds the items again (their texts follow the language).
    /// </summary>
    public void Rebuild() => _items = Build();

    private ObservableCollection<MenuItemViewModel> Build() =>
    [
        new()
        {
            Header = Strings.File,
            Items =
            [
                new() { Header = Strings.BackupDatabase, Command = new AsyncRelayCommand(Backup) },
                new() { Header = Strings.RestoreDatabase, Command = new RelayCommand(ShowRestore) },
                new() { Header = Strings.Exit, Command = new RelayCommand(() => (Avalonia.Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.Shutdown()) },
            ]
        },
        new()
        {
            Header = Strings.Language,
            Items = new(Manager.Config.AppSettings.Cultures.Select(culture => new MenuItemViewModel
            {
                Header = culture.NativeName,
                IsToggle = true,
                IsChecked = core.RootState.CultureInfo.TwoLetterISOLanguageName == culture.TwoLetterISOLanguageName,
                Command = new RelayCommand(() => core.RootState.CultureInfo = culture)
            }))
        },
        new() { Header = Strings.Plugins, Items = Manager.PluginItems },
        new() { Header = Strings.Utilities, Items = Manager.UtilityItems },
        new() { Header = Strings.Help, Items = [new() { Header = Strings.About, Command = new RelayCommand(ShowAbout) }] },
    ];

    public async Task Backup()
    {
        try
        {
            await Manager.Config.Backuper.Backup();
            // Reported only when the backup returned without throwing.
            statusBar.SetMessage(Strings.BackupDone, MessageType.Information);
        }
        catch (Exception ex) { Manager.Config.ExceptionHandler.HandleException(ex); }
    }

    /// <summary>
    /// The backups, newest first; the chosen one replaces the database (the program uses it after a
    /// restart).
    /// </summary>
    private void ShowRestore()
    {
        var files = Manager.Config.Backuper.BackupFiles;
        // With no backups, a message replaces the dialog.
        if (files.Length == 0)
        {
            _ = messages.ShowMessage(Strings.NoBackups, MessageType.Information);
            return;
        }
        // The texts are built in the order of files, so an index in the list is an index in files.
        // Index 0 preselects the first.
        var list = new ListBox { ItemsSource = files.Select(x => $"{x.CreationTime:g}  {x.Name}").ToList(), SelectedIndex = 0, MaxHeight = 300 };
        // Trailing dots are dropped from the button text, as in "Restore database..." giving
        // "Restore database".
        var ok = new Button { Content = Strings.RestoreDatabase.TrimEnd('.') };
        var cancel = new Button { Content = Strings.Cancel };
        ok.Click += (_, _) =>
        {
            // SelectedIndex is -1 when nothing is selected, which falls back to the first file.
            var file = files[Math.Max(0, list.SelectedIndex)];
            // The dialog is closed before restoring, also when restoring then fails.
            overlay.Hide();
            Restore(file.FullName);
        };
        cancel.Click += (_, _) => overlay.Hide();
        overlay.SetOverlay(new StackPanel
        {
            Spacing = 8,
            Children = { new TextBlock { Text = Strings.RestoreDatabase }, list, new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8, Children = { ok, cancel } } }
        }, null);
        overlay.Show();
    }

    public void Restore(string backupFile)
    {
        try
        {
            Manager.Config.Backuper.RestoreBackup(backupFile);
            _ = messages.ShowMessage(Strings.RestoreDone, MessageType.Information);
        }
        catch (Exception ex) { Manager.Config.ExceptionHandler.HandleException(ex); }
    }

    private void ShowAbout()
    {
        var info = About.GetAssemblyAboutInfo(typeof(TopMenuViewModel).Assembly);
        var lines = new[]
        {
            $"{info.Name} {info.ProductVersion}", info.Description, info.Company, info.Copyright,
            $"{Strings.FileVersion}: {info.FileVersion}",
            info.BuildDate == default ? null : $"{Strings.BuildDate}: {info.BuildDate:g}",
            $"{info.HashAlgorithm}: {info.HashCode}",
        }.Concat(Manager.Config.PluginManager.Plugins.Select(p => $"{Strings.Plugins}: {p.Name}"));
        // Null and blank lines are dropped, so missing assembly attributes leave no gaps.
        _ = messages.ShowMessage(string.Join(Environment.NewLine, lines.Where(x => !string.IsNullOrWhiteSpace(x))), MessageType.Information);
    }
}
