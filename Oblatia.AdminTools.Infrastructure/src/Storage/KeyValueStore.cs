/*
 * Persists string values under string keys in the KeyValueItems table, scoped to one context
 * string fixed at construction. Each call opens a fresh storage from the factory and disposes it
 * before returning, so no tracked entity outlives a call. A row is matched on both Key and
 * Context; saving inserts the row when it is missing and otherwise overwrites its Value. All four
 * methods take one static semaphore, so calls from every instance, whatever their context and
 * whether sync or async, run one at a time.
 */
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;
namespace Oblatia.AdminTools.Infrastructure.Storage;

public class KeyValueStore : IKeyValueStore
{
   public KeyValueStore(string context, IAdminToolsStorageFactory storageFactory)
   {
      _context = context;
      _storageFactory = storageFactory;
   }

   /// <summary>
   /// Static with a count of one: a single lock shared by every KeyValueStore in the process, not
   /// one per context.
   /// </summary>
   private static readonly SemaphoreSlim _syncRoot = new(1, 1);

   public async Task SaveAsync(string key, string value, CancellationToken cancellation = new CancellationToken())
   {
      // The wait sits before the try block: if cancellation makes WaitAsync throw, the finally
      // block never releases a slot that was not taken.
      await _syncRoot.WaitAsync(cancellation);
      try
      {
         using IAdminToolsStorage storage = _storageFactory.CreateAdminToolsStorage();
         KeyValueItem? item =
            storage.KeyValueItems.Values.FirstOrDefault(x => x.Key == key && x.Context == _context);
         // Example: saving key "k" in context "a" when only a row ("k", "b") exists inserts a new
         // row, because both fields must match.
         if (item is null)
         {
            item = new()
            {
               Context = _context,
               Key = key,
               Value = value
            };
            storage.KeyValueItems.Add(item);
            await storage.SaveChangesAsync(default);
            return;
         }

         item.Value = value;
         storage.KeyValueItems.Update(item);
         await storage.SaveChangesAsync(default);
      }
      catch (Exception)
      {
      }
      finally
      {
         _syncRoot.Release();
      }
   }

   public async Task<string?> LoadAsync(string key, CancellationToken cancellation = new CancellationToken())
   {
      await _syncRoot.WaitAsync(cancellation);
      try
      {
         using IAdminToolsStorage storage = _storageFactory.CreateAdminToolsStorage();
         KeyValueItem? item =
            storage.KeyValueItems.Values.FirstOrDefault(x => x.Key == key && x.Context == _context);
         // Returns null when no row has this key in this store's context.
         return item?.Value;
      }
      finally
      {
         _syncRoot.Release();
      }
   }

   public void Save(string key, string value)
   {
      _syncRoot.Wait();
      try
      {
         using IAdminToolsStorage storage = _storageFactory.CreateAdminToolsStorage();
         KeyValueItem? item = storage.KeyValueItems.Values.FirstOrDefault(x => x.Key == key && x.Context == _context);
         if (item is null)
         {
            item = new()
            {
               Context = _context,
               Key = key,
               Value = value
            };
            storage.KeyValueItems.Add(item);
            storage.SaveChanges();
            return;
         }

         item.Value = value;
         storage.KeyValueItems.Update(item);
         storage.SaveChanges();
      }
      catch (Exception)
      {
      }
      finally
      {
         _syncRoot.Release();
      }
   }

   public string? Load(string key)
   {
      _syncRoot.Wait();
      try
      {
         using IAdminToolsStorage storage = _storageFactory.CreateAdminToolsStorage();
         KeyValueItem? item = storage.KeyValueItems.Values.FirstOrDefault(x => x.Key == key && x.Context == _context);
         return item?.Value;
      }
      finally
      {
         _syncRoot.Release();
      }
   }

   private readonly string _context;
   private readonly IAdminToolsStorageFactory _storageFactory;
}
