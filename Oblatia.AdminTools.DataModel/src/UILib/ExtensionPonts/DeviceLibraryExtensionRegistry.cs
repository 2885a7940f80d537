/*
 * Declares how device-library extensions are registered, unregistered and looked up by library id
 * and version, along with the extension point kinds and a callback delegate.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.DataModel.UILib.ExtensionPonts
{
    /// <summary>
    /// Receives the device library, a reader for its data and a cancellation token.
    /// </summary>
    public delegate Task AfterAuthCompleteDelegate(
        AtLibraryDevice libraryDevice, IDeviceDataReader deviceDataReader, CancellationToken cancellationToken
    );

    public enum DevicesLibExtensionPoint
    {
        CommunicationModule,
        Service
    }

    public interface IDeviceLibraryExtensionRegistry
    {
        void RegisterExtension(DeviceLibraryExtensionDescription extensionDescription);
        void UnregisterExtension(DeviceLibraryExtensionDescription extensionDescription);
        IEnumerable<DeviceLibraryExtensionDescription> GetExtensions(string deviceLibraryId, string deviceLibraryVersion);
    }
}
