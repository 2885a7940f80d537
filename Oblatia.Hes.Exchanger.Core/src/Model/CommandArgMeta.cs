/*
 * Describes one argument a command accepts: its name and type string, whether it is required, and
 * the value to use by default.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public struct CommandArgMeta
{
    public readonly string Name;
    public readonly string Type;
    /// <summary>
    /// The constructor always overwrites this initializer, and unlike Name and Type this field and
    /// IsRequired stay mutable.
    /// </summary>
    public string DefaultValue = null;
    public bool IsRequired;

    public CommandArgMeta(
        string name,
        string type,
        bool isRequired,
        string defaultValue)
    {
        this.Name = name;
        this.Type = type;
        this.IsRequired = isRequired;
        this.DefaultValue = defaultValue;
    }
}
