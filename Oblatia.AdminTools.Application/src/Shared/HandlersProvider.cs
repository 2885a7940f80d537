using Oblatia.AdminTools.Core.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace Oblatia.AdminTools.Application.Shared;

/// <summary>
/// Resolves handlers from the container; a handler type that is not registered throws.
/// </summary>
public sealed class HandlersProvider(IServiceProvider serviceProvider) : IHandlersProvider
{
    public T GetHandler<T>() where T : IOperationHandler => serviceProvider.GetRequiredService<T>();
}
