using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;

namespace AdminTools.ViewModels;

/// <summary>
/// An item of the main menu: its text, what it does, its sub-items and, for toggles, whether it is on.
/// </summary>
public partial class MenuItemViewModel : ObservableObject
{
    [ObservableProperty]
    private string _header = "";

    [ObservableProperty]
    private bool _isChecked;

    public ICommand? Command { get; init; }

    public bool IsToggle { get; init; }

    public ObservableCollection<MenuItemViewModel> Items { get; init; } = [];
}
