/*
 * Holds the configuration built by the factory and creates its own CcoProtocolHandler on
 * construction, passing the shared Runtime to the base Protocol.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Text.Json;

using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Handlers;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2;

public sealed class CcoProtocol : Protocol
{
    private readonly CcoProtocolConfig _config;
    private readonly CcoProtocolHandler _protocolHandler;

    public CcoProtocol(Runtime runtime, CcoProtocolConfig config) : base(runtime)
    {
        _config = config;
        _protocolHandler= new CcoProtocolHandler();
    }
}
