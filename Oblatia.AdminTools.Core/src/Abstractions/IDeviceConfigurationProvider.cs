/*
 * Looks up a device configuration by id; the result is nullable.
 */
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IDeviceConfigurationProvider
{
    Task<DeviceConfiguration?> GetDeviceConfigurationById(Guid id);
}
