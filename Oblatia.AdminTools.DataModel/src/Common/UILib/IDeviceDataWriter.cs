/*
 * Writes a string value to a named device state and returns a boolean result.
 */
namespace Oblatia.AdminTools.DataModel.Common.UILib;

public interface IDeviceDataWriter
{
    Task<bool> WriteState(string state, string value, CancellationToken cancellation = default);
}
