/*
 * Three control states with fixed integer values 0, 1 and 2.
 */
namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Constants;

public enum DioControlState
{
    Disconnect = 0,

    Connect = 1,

    WaitForReconnect = 2
};
