/*
 * Exchange query that calls a named function with concrete argument values; Args stays null when
 * omitted, so callers must check it before iterating.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class CommandQuery: ExchangeQuery
{
    public readonly string FunctionName;
    public readonly CommandArg[] Args;

    public CommandQuery(string functionName, CommandArg[] args = null)
    {
        this.FunctionName = functionName;
        this.Args = args;
    }
}
