/*
 * Generic repository over a reference type. It offers the Values query, queries filtered by a
 * specification type, and single and range add, update and delete.
 */
namespace Oblatia.AdminTools.Core.Abstractions;

public interface IGenericCrudRepository<T>
    where T : class
{
    IUnitOfWork UnitOfWork { get; }

    IQueryable<T> Values { get; }

    IQueryable<T> GetValues<TSpecification>()
        where TSpecification : ISpecification<T>;

    void Add(T value);
    void AddRange(IEnumerable<T> values);
    void Update(T value);
    void UpdateRange(IEnumerable<T> values);
    void Delete(T value);
    void DeleteRange(IEnumerable<T> values);
}
