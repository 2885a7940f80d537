namespace Oblatia.AdminTools.Core.Shared.Specifications;

/// <summary>
/// A rule that an item meets or not; used to filter items in memory.
/// </summary>
public abstract class Specification<T>
{
    public abstract bool IsSatisfiedBy(T item);
}
