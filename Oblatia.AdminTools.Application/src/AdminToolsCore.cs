/*
 * A facade over the services held by the injected config. It runs generic get, list, add, clone,
 * update, delete and cancel operations, schedules jobs, opens sessions and channels, saves
 * application state, dispatches requests and gives out key-value stores. Each generic operation
 * finds its handler in config.HandlersProvider by a closed handler interface type, awaits it and
 * wraps the result in an OperationResult. After Add, Clone, Update, Delete or Cancel succeeds, it
 * emits a CoreOperationCompleteSuccessEvent on EventHub. Update, Delete and Cancel turn exceptions
 * into logged error results, while Get, List, Add and Clone let them reach the caller.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.DataModel.Events;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Exchange;
using Oblatia.AdminTools.Application.Shared;
using Oblatia.AdminTools.Application.Shared.Entities;
using Oblatia.AdminTools.Application.Shared.Entities.Device;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;
using Oblatia.AdminTools.Core.Abstractions;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Application
{
    public class AdminToolsCore : IAdminToolsCore
    {
        private readonly ILogger<AdminToolsCore> logger;
        private readonly IAdminToolsCoreConfig config;

        public AdminToolsCore(ILogger<AdminToolsCore> logger, IAdminToolsCoreConfig config) 
        {
            this.logger = logger;
            this.config = config;
        }

        /// <summary>
        /// EventHub and EventBus return the same config object under two interfaces, and both are
        /// read from config on each access.
        /// </summary>
        public IAdminToolsEventBus EventHub => config.EventHub;

        public IEventBus EventBus => config.EventHub;

        public IDeviceLibraryExtensionRegistry ExtensionRegistry => config.DeviceLibraryExtensionRegistry;

        /// <summary>
        /// The state is read through the provider on each access, so callers see whatever state the
        /// provider holds at that moment.
        /// </summary>
        public AtApplicationState RootState => config.RootStateProvider.State;

        public async Task<OperationResult<IGetSingleInstance<T>, T>> Get<T>() where T : class, IGetSingleInstance<T>
        {
            // Get always reports success. An exception from the handler lookup or from the handler
            // reaches the caller instead of becoming an error result.
            return OperationResult<IGetSingleInstance<T>, T>.CreateSuccessResult(await config.HandlersProvider.GetHandler<IGetSingleInstanceOperationHandler<T>>().Get());
        }

        public async Task<OperationResult<IGetSingleInstance<T, TCriteria>, T>> Get<T, TCriteria>(TCriteria criteria) where T : class, IGetSingleInstance<T, TCriteria>
        {
            return OperationResult<IGetSingleInstance<T, TCriteria>, T>.CreateSuccessResult(await config.HandlersProvider.GetHandler<IGetSingleInstanceOperationHandler<T, TCriteria>>().Get(criteria));
        }

        public async Task<OperationResult<IListItems<T>, List<T>>> List<T>() where T : class, IListItems<T>
        {
            // Like Get, both List overloads only wrap the handler's list in a success result and
            // never build an error result themselves.
            return OperationResult<IListItems<T>, List<T>>.CreateSuccessResult(await config.HandlersProvider.GetHandler<IListOperationHandler<T>>().List());
        }

        public async Task<OperationResult<IListItems<T, TCriteria>, List<T>>> List<T, TCriteria>(TCriteria criteria) where T : class, IListItems<T, TCriteria>
        {
            return OperationResult<IListItems<T, TCriteria>, List<T>>.CreateSuccessResult(await config.HandlersProvider.GetHandler<IListOperationHandler<T, TCriteria>>().List(criteria));
        }

        public async Task<OperationResult<IAdd<T, TRequest>, T>> Add<T, TRequest>(TRequest request) where T : class, IAdd<T, TRequest>
        {
            var createdItem = await config.HandlersProvider.GetHandler<IAddOperationHandler<T, TRequest>>().Create(request);
            // The event is typed with IAdd<T>, not IAdd<T, TRequest>, so subscribers to
            // CoreOperationCompleteSuccessEvent<T, IAdd<T>> are notified by Add and by Clone
            // alike.
            if (createdItem is not null) EventHub.Emit(this, new CoreOperationCompleteSuccessEvent<T, IAdd<T>>(createdItem));
            // A null item from the handler is the only failure Add reports through the result, and
            // in that case no event is emitted.
            return createdItem is not null ? OperationResult<IAdd<T, TRequest>, T>.CreateSuccessResult(createdItem) : OperationResult<IAdd<T, TRequest>, T>.CreateErrorResult("Fail to createItem");
        }

        public async Task<OperationResult<IClone<T>, T>> Clone<T>(T itemToClone, string newItemName = "") where T : class, IClone<T>, IAdd<T> 
        {
            var clonedItem = await config.HandlersProvider.GetHandler<ICloneOperationHandler<T>>().Clone(itemToClone, newItemName);
            // Clones raise the same IAdd<T> event as Add, so subscribers cannot tell a clone from
            // a newly added item.
            EventHub.Emit(this, new CoreOperationCompleteSuccessEvent<T, IAdd<T>>(clonedItem));
            return OperationResult<IClone<T>, T>.CreateSuccessResult(clonedItem);
        }

        public async Task<OperationResult<IUpdate<T>, T>> Update<T>(T item) where T : class, IUpdate<T>
        {
            // The try block covers the handler lookup, the handler call and the Emit call, so an
            // exception from any of them turns into the error result.
            try
            {
                var updatedItem = await config.HandlersProvider.GetHandler<IUpdateOperationHandler<T>>().UpdateAsync(item);
                EventHub.Emit(this, new CoreOperationCompleteSuccessEvent<T, IUpdate<T>>(updatedItem));
                return OperationResult<IUpdate<T>, T>.CreateSuccessResult(updatedItem);
            }
            catch (AtValidationException exception)
            {
                // Validation failures are logged as warnings with a localized prefix, and any
                // other exception is logged as an error. Both then fall through to the same
                // "Update fail" result, so the caller cannot tell them apart.
                CommonValidationErrorHandler(exception);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error during operation: Error: {ex}", ex);
            }

            return OperationResult<IUpdate<T>, T>.CreateErrorResult("Update fail");
        }

        public async Task<OperationResult<IDelete<T>>> Delete<T>(T item)  where T : class, IDelete<T>
        {
            try
            {
                // If the handler returns false, no event is emitted and the method returns the
                // same "Delete fail" result as when an exception is thrown.
                if(await config.HandlersProvider.GetHandler<IDeleteOperationHandler<T>>().Delete(item))
                {
                    EventHub.Emit(this, new CoreOperationCompleteSuccessEvent<T, IDelete<T>>(item));
                    return OperationResult<IDelete<T>>.CreateSuccessResult();
                }
            }
            catch (AtValidationException exception)
            {
                CommonValidationErrorHandler(exception);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error during operation: Error: {ex}", ex);
            }

            return OperationResult<IDelete<T>>.CreateErrorResult("Delete fail");
        }

        public async Task<OperationResult<ICancel<T>>> Cancel<T>(T item) where T : class, ICancel<T>
        {
            try
            {
                // Cancel follows the same pattern as Delete: true emits the event and returns
                // success, while false or an exception returns "Cancel fail".
                if (await config.HandlersProvider.GetHandler<ICancelOperationHandler<T>>().Cancel(item))
                {
                    EventHub.Emit(this, new CoreOperationCompleteSuccessEvent<T, ICancel<T>>(item));
                    return OperationResult<ICancel<T>>.CreateSuccessResult();
                }
            }
            catch (AtValidationException exception)
            {
                CommonValidationErrorHandler(exception);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error during operation: Error: {ex}", ex);
            }

            return OperationResult<ICancel<T>>.CreateErrorResult("Cancel fail");
        }

        /// <summary>
        /// Jobs exposes the jobs service's read-only collection itself, so its change notifications
        /// come straight from that service.
        /// </summary>
        public ReadOnlyObservableCollection<AtJob> Jobs => config.JobsService.Jobs;

        public Task ScheduleJob(AtJob job)
        {
            return config.JobsService.ScheduleJob(job);
        }

        public void RemoveJob(AtJob job)
        {
            config.JobsService.RemoveJob(job);
        }

        public Task RunExchangeCommon(DeviceActionType action, TreeNode rootNode, Func<AtNetDevice, UpdateProgressDelegate>? progressUpdateDelegateFactory = null,
                                                                                                            CancellationToken cancellation = default)
        {
            // The cancellation token is not used. The returned task is already complete once the
            // job is created, and it says nothing about how the exchange turns out.
            var parameters = new CreateExchangeJobRequest(action, rootNode, progressUpdateDelegateFactory);
            config.ExchangeJobHandler.CreateExchangeJob(parameters);
            return Task.CompletedTask;
        }

        public Task OpenSession(AtNetDevice device, CancellationToken cancellationToken = default)
        {
            // Devices that are not AtNetDeviceImpl are skipped without notice. The
            // session opens later as a scheduled job, so the returned task says nothing about its
            // outcome.
            if (device is not AtNetDeviceImpl platformDevice) return Task.CompletedTask;

            // The title is passed as a lambda, so the localized text is looked up each time the
            // job invokes it, not once here.
            var openSessionJob = new AtJob(() => config.LocalizedStringsProvider["SessionOpenText"], platformDevice.OpenSession)
            {
                Description = platformDevice.Caption ?? string.Empty
            };

            config.JobsService.ScheduleJob(openSessionJob);
            return Task.CompletedTask;
        }

        public Task CloseSession(AtNetDevice device, CancellationToken cancellationToken = default)
        {
            // Close mirrors OpenSession: devices that are not AtNetDeviceImpl are skipped, and the
            // session closes later as a scheduled job with the "SessionCloseText" title.
            if (device is not AtNetDeviceImpl platformDevice) return Task.CompletedTask;

            var openSessionJob = new AtJob(() => config.LocalizedStringsProvider["SessionCloseText"], platformDevice.CloseSession)
            {
                Description = platformDevice.Caption ?? string.Empty
            };

            config.JobsService.ScheduleJob(openSessionJob);
            return Task.CompletedTask;
        }

        public async Task OpenChannel(AtNetCommChannel channel, CancellationToken cancellationToken = default)
        {
            // Unlike sessions, channels are opened and closed inline, with the cancellation token
            // passed through, so the returned task finishes with the channel operation.
            await config.ChannelService.OpenChannel(channel, cancellationToken);
        }

        public async Task CloseChannel(AtNetCommChannel channel, CancellationToken cancellationToken = default)
        {
            await config.ChannelService.CloseChannel(channel, cancellationToken);
        }

        public Task ApplicationStateSave(CancellationToken cancellationToken = default)
        {
            return config.ApplicationRootStateService.SaveRootState(cancellationToken);
        }

        public Task Send<TRequest>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest
        {
            // The handler is found by the closed type IHandler<TRequest>. The overload below
            // instead uses IHandler<TRequest, TResponse> and returns the handler's response task.
            return config.HandlersProvider.GetHandler<IHandler<TRequest>>().Handle(request, canellation);
        }

        public Task<TResponse> Send<TRequest, TResponse>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest<TResponse>
        {
            return config.HandlersProvider.GetHandler<IHandler<TRequest, TResponse>>().Handle(request, canellation);
        }

        public IKeyValueStore GetStore(string context = "")
        {
            return config.KeyValueStoreManager.GetStore(context);
        }

        // Внутренние методы
        private void CommonValidationErrorHandler(AtValidationException validationException)
        {
            // Joins the prefix and the exception message with ". ". For example, prefix
            // "Validation error" and message "Name required" become "Validation error. Name
            // required".
            var message = string.Join(". ", config.LocalizedStringsProvider["VALIDATION_ERROR_PREFIX"], validationException.Message);
            logger.LogWarning(validationException, message);
        }
    }
}
