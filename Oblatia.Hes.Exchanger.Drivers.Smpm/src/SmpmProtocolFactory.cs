/*
 * Builds SMP-M protocol instances that are bound to the runtime given to the factory.
 */
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm;

internal class SmpmProtocolFactory : ProtocolFactory
{
    private Runtime _runtime;
    
    public SmpmProtocolFactory(Runtime runtime)
    {
        _runtime = runtime;
    }
    
    /// <summary>
    /// The settings argument is not read here, and each call returns a new protocol sharing that
    /// one runtime.
    /// </summary>
    public override Core.Abstractions.Protocol CreateProtocol(Dictionary<string, string> settings)
    {
        return new SmpmProtocol(_runtime);
    }
}
