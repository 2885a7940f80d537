using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Channel element of the net; a channel library gives the transport.
/// </summary>
public abstract partial class AtNetCommChannel : NetDirectoryLib, IAtNetCommChannel
{
    [ObservableProperty]
    private ConnectionStates _connectionState = ConnectionStates.Disconnected;

    public abstract ActionResult Connect(CancellationToken cancellation = default);
    public abstract ActionResult Disconnect();
    public abstract ValueTask<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default);
    public abstract ValueTask<int> WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default);

    /// <summary>
    /// Settings that the device protocol asks of the channel; the base ignores them.
    /// </summary>
    public virtual void SpecialSettingsSet(CommChanSpecialSettings specSettings)
    {
    }
}
