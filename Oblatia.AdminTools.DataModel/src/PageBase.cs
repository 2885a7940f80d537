using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Base of every device page: its symbol and caption, the device context it works in, and the
/// three jobs a page does: load and save its state through the key-value store and exchange with
/// the device.
/// </summary>
public abstract class PageBase : ObservableObject
{
    private string _caption = "";

    public string Symbol { get; set; } = "";

    public string Caption
    {
        get => _caption;
        set => SetProperty(ref _caption, value);
    }

    /// <summary>
    /// Set by the device (AtUILibraryDevice.DeviceContext) for every page of its tree.
    /// </summary>
    public AtDeviceContext? DeviceContext { get; set; }

    public virtual void Load(IKeyValueStore store)
    {
    }

    public virtual void Save(IKeyValueStore store)
    {
    }

    public virtual Task Exchange(PageExchangeContext context, CancellationToken cancellationToken) => Task.CompletedTask;
}
