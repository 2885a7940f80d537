/*
 * Record wrapping an array of RelayType values as one object.
 */
namespace Oblatia.Cloud.Primitives.Exchange.DioControl
{
    public record RelayListDTO(RelayType[] RelayTypes);
}
