using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// An element of the net built from a channel or protocol library: its caption and its settings.
/// </summary>
public abstract partial class NetDirectoryLib : ObservableObject
{
    [ObservableProperty]
    private string _caption = string.Empty;

    public DirectoryLibData? Data { get; set; }

    /// <summary>
    /// Switches the texts of the element to the culture; the base does nothing.
    /// </summary>
    public virtual void LanguageSet(CultureInfo culture)
    {
    }
}
