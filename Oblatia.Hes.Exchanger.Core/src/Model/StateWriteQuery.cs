/*
 * Write query that sets one state symbol to a string value.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class StateWriteQuery: WriteQuery
{
    public string StateSymbol { get; set; } = string.Empty;
    public string Value { get; set; } = string.Empty;
}
