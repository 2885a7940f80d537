/*
 * Abstract base for write queries that adds nothing beyond the priority.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public abstract class WriteQuery: ExchangeQuery
{
    
}
