using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Oblatia.AdminTools.DataModel.AbstractUI;

/// <summary>
/// Base for observable model objects: SetAndNotify stores a value and raises PropertyChanged only
/// when it changed.
/// </summary>
public abstract class ReactiveObject : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    protected bool SetAndNotify<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
            return false;
        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }
}
