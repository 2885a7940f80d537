/*
 * Wraps a channel library so that its channel factory's two methods catch exceptions from the
 * library. Identifier creation then falls back to an empty string, and channel creation falls back
 * to a NullChannel that does nothing. Other members come from CommonChannelLib, which receives the
 * original library.
 */
using Oblatia.AdminTools.Infrastructure.LibraryStore.Internal;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Stubs;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Infrastructure.LibraryStore;

internal class SafeChannelLibraryWrapper(IChannelLibrary lib) : CommonChannelLib(lib)
{
    public override IChannelFactory GetChannelFactory()
    {
        // Each call wraps whatever factory the original library returns at that moment; nothing is
        // cached.
        return new SafeChannelFactory(Original.GetChannelFactory());
    }

    private class SafeChannelFactory(IChannelFactory original) : IChannelFactory
    {
        public string CreateIdentifier(Dictionary<string, string> commChannelSettings)
        {
            // Any exception from the wrapped factory is discarded, and the method then returns an
            // empty string.
            try { return original.CreateIdentifier(commChannelSettings); }
            catch (Exception) { }
            return "";
        }


        public Channel CreateChannel(Dictionary<string, string> commChannelSettings)
        {
            // The fallback channel is built on StubRuntime.Instance, not on the runtime the
            // library was loaded with.
            try { return original.CreateChannel(commChannelSettings); }
            catch { return new NullChannel(StubRuntime.Instance); }
        }


        /// <summary>
        /// Every flag stays false, and open, read and write all report nothing done, so callers see
        /// a closed channel that moves zero bytes.
        /// </summary>
        public class NullChannel(Runtime runtime) : Channel(runtime)
        {
            public override bool IsOpen
            {
                get;
                protected set;
            }
            public override bool AllowWrite { get; }
            public override bool AllowRead { get; }
            public override bool AllowAsyncOperation { get; }

            public override bool Open(CancellationToken cancellationToken)
            {
                return false;
            }

            public override void Close()
            { }

            public override int Read(byte[] buffer, int offset, int lenght)
            {
                return 0;
            }

            public override int Write(byte[] buffer, int offset, int lenght)
            {
                return 0;
            }

            public override ValueTask<int> ReadAsync(byte[] buffer, int offset, int lenght,
                CancellationToken cancellationToken = default)
            {
                return ValueTask.FromResult(0);
            }

            public override ValueTask<int> WriteAsync(byte[] buffer, int offset, int lenght,
                CancellationToken cancellationToken = default)
            {
                return ValueTask.FromResult(0);
            }

         }
    }
}
