
/*
 * Two sealed marker types; their private constructors make each static Selector field the only
 * instance anyone can obtain.
 */
namespace Oblatia.AdminTools.DataModel;

public sealed class DeviceModeSelector
{
    private DeviceModeSelector() { }
    public static readonly DeviceModeSelector Selector = new();
}

public sealed class NetModeSelector
{
    private NetModeSelector() { }
    public static readonly NetModeSelector Selector = new();
}
