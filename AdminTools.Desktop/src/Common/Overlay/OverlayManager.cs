using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;

namespace AdminTools.Common.Overlay;

/// <summary>
/// The layer over the main window where forms and messages are shown one at a time; a new overlay
/// replaces the shown one, which then counts as hidden.
/// </summary>
public partial class OverlayManager : ObservableObject
{
    private Action? _onHidden;

    [ObservableProperty]
    private Control? _content;

    [ObservableProperty]
    private bool _isVisible;

    /// <summary>
    /// Puts the content in the layer; onHidden runs once when it leaves the layer.
    /// </summary>
    public void SetOverlay(Control content, Action? onHidden)
    {
        var previous = _onHidden;
        _onHidden = onHidden;
        Content = content;
        previous?.Invoke();
    }

    public void Show() => IsVisible = true;

    public void Hide()
    {
        IsVisible = false;
        Content = null;
        var onHidden = _onHidden;
        _onHidden = null;
        onHidden?.Invoke();
    }
}
