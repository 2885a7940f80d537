/*
 * Hands out one KeyValueStore per context string and caches it for the provider's lifetime, so
 * repeated calls with the same context return the same instance.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
namespace Oblatia.AdminTools.Infrastructure.Storage;

public sealed class KeyValueStoreProvider : IKeyValueStoreProvider
{
   public KeyValueStoreProvider(ILogger<KeyValueStoreProvider> logger, IAdminToolsStorageFactory storageFactory)
   {
      _logger = logger;
      _storageFactory = storageFactory;
   }

   private readonly ConcurrentDictionary<string, IKeyValueStore> _storage = new();
   private readonly object _syncRoot = new();
   private readonly ILogger<KeyValueStoreProvider> _logger;
   private readonly IAdminToolsStorageFactory _storageFactory;

   public IKeyValueStore GetStore(string context = "")
   {
      if (_storage.TryGetValue(context, out IKeyValueStore? value))
         return value;
      lock (_syncRoot)
      {
         // Second check under the lock: two threads that both missed above for a new context still
         // end up sharing one store.
         if (_storage.TryGetValue(context, out value))
            return value;

         IKeyValueStore storage = new KeyValueStore(context, _storageFactory);
         _storage[context] = storage;
         return storage;
      }
   }
}
