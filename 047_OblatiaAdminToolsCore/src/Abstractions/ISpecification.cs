namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Applies the specification's query composition to a source query.
/// </summary>
public interface ISpecification<T> : ISpecification
    where T : class
{
    IQueryable<T> Apply(IQueryable<T> source);
}
