/*
 * Groups the device, channel, protocol and UI library stores and lets callers fetch one by its
 * element type through default interface methods.
 */
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Core.Abstractions
{
    /// <summary>
    /// Representing admin tools library store collection.
    /// </summary>
    public interface IAdminToolsLibraryStore
    {
        LibraryStore<IDeviceLibrary> Devices { get; }

        LibraryStore<IChannelLibrary> Channels { get; }

        LibraryStore<IProtocolLibrary> Protocols { get; }

        LibraryStore<AtLibraryUI> DevicesLibraryUI { get; }

        /// <summary>
        /// Get store by generic type.
        /// </summary>
        public LibraryStore<T>? GetStoreOf<T>() where T : class, ILibrary, IHasSettings
        {
            // The as-cast yields null when GetStore finds no store for T.
            return GetStore<T>(typeof(T)) as LibraryStore<T>;
        }

        private object? GetStore<T>(Type t)
            where T : class, ILibrary, IHasSettings
        {
            if (t == typeof(IDeviceLibrary))
            {
                return Devices;
            }
            else if (t == typeof(IChannelLibrary))
            {
                return Channels;
            }
            else if (t == typeof(IProtocolLibrary))
            {
                return Protocols;
            }
            if (t == typeof(AtLibraryUI))
            {
                return DevicesLibraryUI;
            }

            // Types are compared by exact equality, so a concrete class implementing one of the
            // library interfaces matches no branch and gets null here.
            return default;
        }
    }
}
