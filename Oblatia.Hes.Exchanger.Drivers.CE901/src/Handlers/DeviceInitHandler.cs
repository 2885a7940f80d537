/*
 * Sets up what one device needs before a session: the channel from the library named by
 * ChannelSymbol, the command map, and a CommandExecutor built over both. InitializeAsync must run
 * first, because these properties stay null until it does.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.CE901.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CE901.Services;

namespace Oblatia.Hes.Exchanger.Drivers.CE901.Handlers;

/// <summary>
/// Хандлер отвечающий за инициализацию драйвера на примере IecDevice
/// </summary>
public class DeviceInitHandler
{
    private readonly Runtime _runtime;
    public Channel Channel { get; private set; }
    public CommandExecutor CommandExecutor { get; private set; }
    public DeviceConfiguration DeviceConfiguration { get; private set; }
    public Dictionaries.DeviceCommandMap CommandMap { get; private set; }
    /// <summary>
    /// Created once in the constructor and never replaced, so every later initialisation shares
    /// this state.
    /// </summary>
    public IecDeviceState DeviceState { get; }

    public DeviceInitHandler(Runtime runtime)
    {
        _runtime = runtime;
        DeviceState = new IecDeviceState();
    }

    /// <summary>
    /// Only this property changes. The CommandExecutor keeps its own map and validator until its
    /// own UpdateCommandMap is called as well.
    /// </summary>
    public void UpdateCommandMap(Dictionaries.DeviceCommandMap newMap) => CommandMap = newMap;

    public async Task InitializeAsync(
        DeviceConfiguration deviceConfiguration, 
        LibraryStoreBase<IProtocolLibrary> protocols, 
        LibraryStoreBase<IChannelLibrary> channels,
        CancellationToken cancellationToken = default)
    {
        DeviceConfiguration = deviceConfiguration;

        var channelLib = channels[deviceConfiguration.ChannelSymbol];

        Channel = channelLib.GetChannelFactory().CreateChannel(deviceConfiguration.ChannelConfig);

        CommandMap = DeviceMapHandler.Load(deviceConfiguration.ProtocolMapSymbol, DeviceState.DeviceMap, _runtime);
        
        // Built last because it needs the channel and the map. Its constructor reads the retry
        // count, wait time and message delay from the protocol configuration.
        CommandExecutor = new CommandExecutor(Channel, DeviceConfiguration, _runtime, CommandMap);
    }
}
