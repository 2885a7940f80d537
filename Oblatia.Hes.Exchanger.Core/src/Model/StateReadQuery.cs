/*
 * Read query listing the state symbols to fetch, empty by default.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class StateReadQuery : ReadQuery
{
    public string[] Symbols { get; set; } = Array.Empty<string>();
}
