/*
 * Declares the central facade of the admin tools core. It exposes the shared root state, event bus
 * and extension registry. It offers typed get, list, add, clone, update, delete and cancel
 * operations that return an OperationResult, plus request messaging, key-value stores, the job
 * list and a save call. The DataModel interface that constrains each operation's entity type
 * decides which operations that type supports.
 */
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IAdminToolsCore
{
    AtApplicationState RootState { get; }
    IAdminToolsEventBus EventBus { get; }
    IDeviceLibraryExtensionRegistry ExtensionRegistry { get; }


    Task<OperationResult<IGetSingleInstance<T>, T>> Get<T>()
        where T : class, IGetSingleInstance<T>;
    Task<OperationResult<IGetSingleInstance<T, TCriteria>, T>> Get<T, TCriteria>(TCriteria criteria)
        where T : class, IGetSingleInstance<T, TCriteria>;
    Task<OperationResult<IListItems<T>, List<T>>> List<T>()
        where T : class, IListItems<T>;
    Task<OperationResult<IListItems<T, TCriteria>, List<T>>> List<T, TCriteria>(TCriteria criteria)
        where T : class, IListItems<T, TCriteria>;
    Task<OperationResult<IAdd<T, TRequest>, T>> Add<T, TRequest>(TRequest input)
        where T : class, IAdd<T, TRequest>;
    /// <summary>
    /// Clone requires T to support both IClone and IAdd, and newItemName defaults to an empty
    /// string.
    /// </summary>
    Task<OperationResult<IClone<T>, T>> Clone<T>(T item, string newItemName = "")
        where T : class, IClone<T>, IAdd<T>;
    Task<OperationResult<IUpdate<T>, T>> Update<T>(T item)
        where T : class, IUpdate<T>;
    Task<OperationResult<IDelete<T>>> Delete<T>(T item)
        where T : class, IDelete<T>;
    Task<OperationResult<ICancel<T>>> Cancel<T>(T item)
        where T : class, ICancel<T>;

    /// <summary>
    /// The TRequest constraint ties each request type to its response type, so TResponse is fixed
    /// by the request.
    /// </summary>
    Task<TResponse> Send<TRequest, TResponse>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest<TResponse>;
    Task Send<TRequest>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest;
    IKeyValueStore GetStore(string context = "");

    ReadOnlyObservableCollection<AtJob> Jobs { get; }

    void SaveChanges();
}
