/*
 * Cancellable asynchronous operations, with and without a result, that report progress through the
 * callback they receive.
 */
namespace Oblatia.AdminTools.DataModel.Contracts;

public delegate Task LongRunningOperationDelegate(
    UpdateProgressDelegate updateProgressDelegate,
    CancellationToken cancellationToken = default);

public delegate Task<T> LongRunningOperationDelegate<T>(
    UpdateProgressDelegate updateProgressDelegate,
    CancellationToken cancellationToken = default);
