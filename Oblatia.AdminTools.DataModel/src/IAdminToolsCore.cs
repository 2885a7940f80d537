/*
 * Declares the core facade that callers reach the application through. The generic Get, List, Add,
 * Clone, Update, Delete and Cancel methods choose the operation by the entity type T, which must
 * itself implement the matching operation interface. Each returns an OperationResult typed by that
 * interface and, where there is one, the produced value. The facade also exposes request sending,
 * the event bus, the extension registry, device session and channel control, tree exchanges,
 * scheduled jobs and key-value stores.
 */
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.DataModel
{
    /// <summary>
    /// Общий интерфейс для всей библиотеки
    /// </summary>   
    public interface IAdminToolsCore
    {
        /// <summary>
        /// Коллекция задач по расписанию
        /// </summary>
        ReadOnlyObservableCollection<AtJob> Jobs { get; }

        AtApplicationState RootState { get; }
        /// <summary>
        /// T names the entity and also supplies the lookup contract through
        /// IGetSingleInstance&lt;T&gt;; the criteria overload adds a typed filter.
        /// </summary>
        Task<OperationResult<IGetSingleInstance<T>, T>> Get<T>() where T : class, IGetSingleInstance<T>;
        IEventBus EventBus { get; }
        IDeviceLibraryExtensionRegistry ExtensionRegistry { get; }
        Task<OperationResult<IGetSingleInstance<T, TCriteria>, T>> Get<T, TCriteria>(TCriteria criteria)
            where T : class, IGetSingleInstance<T, TCriteria>;

        Task<OperationResult<IListItems<T>, List<T>>> List<T>()
            where T : class, IListItems<T>;

        Task<OperationResult<IListItems<T, TCriteria>, List<T>>> List<T, TCriteria>(TCriteria criteria)
            where T : class, IListItems<T, TCriteria>;

        Task<OperationResult<IAdd<T, TRequest>, T>> Add<T, TRequest>(TRequest input)
            where T : class, IAdd<T, TRequest>;

        /// <summary>
        /// T must support both cloning and adding; newItemName defaults to an empty string.
        /// </summary>
        Task<OperationResult<IClone<T>, T>> Clone<T>(T item, string newItemName = "")
            where T : class, IClone<T>, IAdd<T>;

        Task<OperationResult<IUpdate<T>, T>> Update<T>(T item)
            where T : class, IUpdate<T>;

        /// <summary>
        /// Delete and Cancel return an OperationResult that has no value type and carries only the
        /// outcome.
        /// </summary>
        Task<OperationResult<IDelete<T>>> Delete<T>(T item)
            where T : class, IDelete<T>;

        Task<OperationResult<ICancel<T>>> Cancel<T>(T item)
            where T : class, ICancel<T>;


        /// <summary>
        /// One overload awaits a TResponse fixed by IRequest&lt;TResponse&gt;; the other awaits
        /// completion of a plain IRequest.
        /// </summary>
        Task<TResponse> Send<TRequest, TResponse>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest<TResponse>;
        Task Send<TRequest>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest;

        /// <summary>
        /// Сохранение состояния приложения.
        /// </summary>
        Task ApplicationStateSave(CancellationToken cancellationToken = default);

        /// <summary>
        /// Sessions are opened and closed per AtNetDevice and channels per AtNetCommChannel, and
        /// all four calls accept cancellation.
        /// </summary>
        Task OpenSession(AtNetDevice device, CancellationToken cancellationToken = default);
        Task CloseSession(AtNetDevice device, CancellationToken cancellationToken = default);

        Task OpenChannel(AtNetCommChannel channel, CancellationToken cancellationToken = default);
        Task CloseChannel(AtNetCommChannel channel, CancellationToken cancellationToken = default);
        

        /// <summary>
        /// The optional factory builds a progress callback from an AtNetDevice and defaults to
        /// null.
        /// </summary>
        Task RunExchangeCommon(DeviceActionType action, TreeNode rootNode, Func<AtNetDevice, UpdateProgressDelegate>? progressUpdateDelegateFactory = null, CancellationToken cancellation = default);

        /// <summary>
        /// Добавить задание в расписание
        /// </summary>
        /// <param name="job">Объект описывающий задание</param>
        Task ScheduleJob(AtJob job);

        /// <summary>
        /// Удаляет задание из расписания
        /// </summary>
        /// <param name="job">Объект описывающий задание</param>
        void RemoveJob(AtJob job);

        /// <summary>
        /// Возвращает постоянное или временное хранилище параметров
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <seealso cref="IKeyValueStore"/>
        IKeyValueStore GetStore(string context = "");
    } 
}
