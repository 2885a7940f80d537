/*
 * Wraps a sequence of port and profile pairs; record equality compares the sequence reference, not
 * its items.
 */
using System.Collections.Generic;

namespace Oblatia.Cloud.Primitives.Exchange
{
    public record PortActiveComProfileDTO(IEnumerable<PortActiveComProfile> PortActiveComProfile);
}
