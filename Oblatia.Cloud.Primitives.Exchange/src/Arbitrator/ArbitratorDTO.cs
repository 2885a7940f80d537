/*
 * Records carrying arbitrator settings keyed by control event type and then action type. The read
 * form adds the last request and its byte result; the write form leaves them out.
 */
namespace Oblatia.Cloud.Primitives.Exchange.Arbitrator
{
    public record ArbitratorDTO(
        Dictionary<DioControlEventType, Dictionary<ActionType, bool>> Permissions,
        Dictionary<DioControlEventType, Dictionary<ActionType, ArbitratorWeigh>> Weights,
        Dictionary<DioControlEventType, Dictionary<ActionType, bool>> LastRequest,
        byte LastResult);

    public record ArbitratorWriteDTO(
        Dictionary<DioControlEventType, Dictionary<ActionType, bool>> Permissions,
        Dictionary<DioControlEventType, Dictionary<ActionType, ArbitratorWeigh>> Weights);
}
