/*
 * Protocol built on the given runtime; it keeps the driver configuration in _config and adds no
 * behavior of its own.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21
{
    public sealed class Iec62056_21Protocol(Runtime runtime, Iec62056_21ProtocolConfig config) : Protocol(runtime)
    {
        Iec62056_21ProtocolConfig _config = config;
    }
}
