/*
 * Pairs a Port with its ActiveComProfile in one immutable record that compares by value.
 */
using Oblatia.Cloud.Primitives.Exchange.MasterMeter;

namespace Oblatia.Cloud.Primitives.Exchange
{
    public record PortActiveComProfile(Port Port, ActiveComProfile ActiveComProfile);
}
