/*
 * Wraps a device library and keeps the wrapped instance reachable through Original.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.DeviceLibrary;

internal sealed class EmptyDevice(DeviceLibraryFs original) : DeviceLibraryFs
{
    public DeviceLibraryFs Original { get; } = original;
}
