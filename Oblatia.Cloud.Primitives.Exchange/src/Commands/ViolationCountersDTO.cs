/*
 * Record wrapping an array of ViolationCounter values as one object.
 */
namespace Oblatia.Cloud.Primitives.Exchange.Commands
{
    public record ViolationCountersDTO(ViolationCounter[] ViolationCounters);
}
