using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Plugins.PushListener;

public static class AtNetDeviceId
{
    extension(AtNetDevice device)
    {
        /// <summary>The id the core keeps the device under (the notifications' source).</summary>
        public Guid Id => (device as AtNetDeviceImpl)?.Id ?? Guid.Empty;
    }
}
