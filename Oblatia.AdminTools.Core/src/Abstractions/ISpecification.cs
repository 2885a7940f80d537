namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Marker by which the specifications are registered and looked up.
/// </summary>
public interface ISpecification;

/// <summary>
/// Applies the specification's query composition to a source query.
/// </summary>
public interface ISpecification<T> : ISpecification
    where T : class
{
    IQueryable<T> Apply(IQueryable<T> source);
}
