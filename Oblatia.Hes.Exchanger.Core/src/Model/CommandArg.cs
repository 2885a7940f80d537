/*
 * Immutable name, type and value of one command argument, all kept as plain strings without
 * parsing or checks.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public readonly struct CommandArg
{
    public readonly string Name;
    public readonly string Type;
    public readonly string Value;

    public CommandArg(string name, string type, string value)
    {
        this.Name = name;
        this.Type = type;
        this.Value = value;
    }
};
