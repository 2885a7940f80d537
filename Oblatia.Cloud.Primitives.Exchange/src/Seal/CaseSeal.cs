/*
 * Case seal state as ordinals 0 to 3, with NotDefined as 0.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.Seal;

public enum CaseSeal
{
    NotDefined,

    Crimped,

    Hacked,

    SubsequentOpenings, // Множество вскрытий
}
