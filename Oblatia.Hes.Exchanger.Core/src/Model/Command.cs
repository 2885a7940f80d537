/*
 * Immutable pairing of a command name with its argument metadata; Args stays null when omitted.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public readonly struct Command
{
    public readonly string Name;
    public readonly CommandArgMeta[] Args;

    public Command(string name, CommandArgMeta[] args = null)
    {
        this.Name = name;
        this.Args = args;
    }
};
