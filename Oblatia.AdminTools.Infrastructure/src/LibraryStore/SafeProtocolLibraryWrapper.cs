/*
 * Wraps a protocol library so that a failing CreateProtocol yields a NullProtocol built on
 * StubRuntime.Instance instead of throwing. A new wrapping factory is created on each
 * GetProtocolFactory call.
 */
using Oblatia.AdminTools.Infrastructure.LibraryStore.Internal;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Stubs;
using System;
using System.Collections.Generic;

namespace Oblatia.AdminTools.Infrastructure.LibraryStore;

internal class SafeProtocolLibraryWrapper(IProtocolLibrary library) : CommonProtocolLib(library)
{
    public override ProtocolFactory GetProtocolFactory()
    {
        return new SafeFactory(base.GetProtocolFactory());
    }

    private class SafeFactory(ProtocolFactory factory) : ProtocolFactory
    {
        public override Protocol CreateProtocol(Dictionary<string, string> settings)
        {
            try { return factory.CreateProtocol(settings); }
            catch(Exception) { return new NullProtocol(StubRuntime.Instance); }
        }
    }

    /// <summary>
    /// Adds no members, so its behaviour is entirely that of the Protocol base class.
    /// </summary>
    private class NullProtocol(Runtime runtime) : Protocol(runtime)
    {
    }
}
