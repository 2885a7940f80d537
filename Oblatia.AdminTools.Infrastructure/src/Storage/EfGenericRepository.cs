/*
 * Generic repository that forwards every operation to the DbSet<T> of its storage's shared
 * context. Add, Update and Delete only stage changes in the context's change tracker; nothing
 * reaches the database until SaveChanges runs on the storage, which UnitOfWork returns. Queries
 * come from Values, either raw or shaped by a specification resolved from the registry.
 */
using Oblatia.AdminTools.Core.Abstractions;

namespace Oblatia.AdminTools.Infrastructure.Storage;

/// <inheritdoc />
public class EfGenericRepository<T> : IGenericCrudRepository<T> where T : class
{
   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public EfGenericRepository(EfAdminToolsStorage storage, ISpecificationsRegistry specificationsRegistry)
   {
      _storage = storage;
      _specificationsRegistry = specificationsRegistry;
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public IUnitOfWork UnitOfWork => _storage;

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public IQueryable<T> Values => _storage.Context.Set<T>();

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public IQueryable<T> GetValues<TSpecification>() where TSpecification : ISpecification<T>
   {
      // Example: with EfNotificationRecordSpecification registered,
      // GetValues<INotificationRecordSpecification>() on the NotificationRecord repository wraps
      // Values in its Include calls. The query still runs only when enumerated.
      return _specificationsRegistry.GetSpecification<TSpecification>().Apply(Values);
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public void Add(T value)
   {
      _storage.Context.Set<T>().Add(value);
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public void AddRange(IEnumerable<T> values)
   {
      _storage.Context.Set<T>().AddRange(values);
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public void Update(T value)
   {
      // Update attaches the entity and marks it modified, so on save its mapped columns are
      // written as a whole, not only the ones that changed.
      _storage.Context.Set<T>().Update(value);
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public void UpdateRange(IEnumerable<T> values)
   {
      _storage.Context.Set<T>().UpdateRange(values);
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public void Delete(T value)
   {
      _storage.Context.Set<T>().Remove(value);
   }

   /// <summary>
   ///     <inheritdoc />
   /// </summary>
   public void DeleteRange(IEnumerable<T> values)
   {
      _storage.Context.Set<T>().RemoveRange(values);
   }

   private readonly ISpecificationsRegistry _specificationsRegistry;
   private readonly EfAdminToolsStorage _storage;
}
