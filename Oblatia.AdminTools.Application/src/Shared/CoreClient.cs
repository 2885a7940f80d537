/*
 * Events go straight to the event bus. Each request is dispatched to the handler the provider
 * resolves for its request type, or its request and response types, and that handler's task is
 * returned.
 */
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Shared;

public class CoreClient(IAdminToolsEventBus eventBus, IHandlersProvider handlersProvider) : ISingletonServiceOf<ICoreClient>, ICoreClient
{
	public void Emit<T>(object source, T @event) where T : IAtEvent
	{
		eventBus.Emit(source, @event);
	}

	public Task Send<TRequest>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest
	{
		return handlersProvider.GetHandler<IHandler<TRequest>>().Handle(request, canellation);
	}

	/// <summary>
	/// The handler is resolved again on every call.
	/// </summary>
	public Task<TResponse> Send<TRequest, TResponse>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest<TResponse>
	{
		return handlersProvider.GetHandler<IHandler<TRequest, TResponse>>().Handle(request, canellation);
	}
}
