using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.PluginSDK.Abstractions
{
    /// <summary>
    /// A command a port shows: its caption and icon, and what it does with the object it is run on
    /// (a tree node, a net object or device, or nothing).
    /// </summary>
    public interface IPluginCommandDescription
    {
        string Caption { get; }
        byte[]? Icon { get; }
        Task InvokeAsync(object? context, CancellationToken cancellationToken = default);
    }
}
