/*
 * Emits events and sends requests, with or without awaiting a response. The request type fixes the
 * response type.
 */
namespace Oblatia.AdminTools.DataModel;

public interface ICoreClient
{
    void Emit<T>(object source, T @event) where T : IAtEvent;
    Task Send<TRequest>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest;
    Task<TResponse> Send<TRequest, TResponse>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest<TResponse>;
}
