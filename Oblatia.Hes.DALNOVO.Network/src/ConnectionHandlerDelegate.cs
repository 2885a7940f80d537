/*
 * An asynchronous handler that runs service logic on a connection and honours a cancellation
 * token.
 */
using Oblatia.Hes.DALNOVO.Network.Abstractions;

namespace Oblatia.Hes.DALNOVO.Network;

public delegate Task ConnectionHandlerDelegate(IConnection connection, CancellationToken cancellationToken);
