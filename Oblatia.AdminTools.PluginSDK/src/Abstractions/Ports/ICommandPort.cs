using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.PluginSDK.Abstractions.Ports
{
    /// <summary>
    /// A place that holds commands; AddCommand returns false when the command is refused or held already.
    /// </summary>
    public interface ICommandPort
    {
        string Name { get; }
        bool AddCommand(IPluginCommandDescription command);
        void RemoveCommand(IPluginCommandDescription command);
        ReadOnlyObservableCollection<IPluginCommandDescription> RegisteredCommands { get; }
    }
}
