/*
 * Non-abstract base for read queries that adds nothing to the priority.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class ReadQuery: ExchangeQuery
{
    
}
