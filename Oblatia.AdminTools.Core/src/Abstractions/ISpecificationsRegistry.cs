/*
 * Looks up a registered specification instance by its type T.
 */
namespace Oblatia.AdminTools.Core.Abstractions;

public interface ISpecificationsRegistry
{
    T GetSpecification<T>()
        where T : ISpecification;
}
