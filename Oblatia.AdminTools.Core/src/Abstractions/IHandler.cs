/*
 * Request handler contracts: one returns no result, the other returns a TResponse bound to the
 * request by IRequest.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IHandler<in TRequest> : IOperationHandler
{
    Task Handle(TRequest request, CancellationToken cancellationToken);
}

public interface IHandler<in TRequest, TResponse> : IOperationHandler
    where TRequest : IRequest<TResponse>
{
    Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken);
}
