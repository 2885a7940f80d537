/*
 * Contract for objects that can produce a copy of type T.
 */
namespace Oblatia.AdminTools.Core.Abstractions;

public interface IPrototype<T>
{
    T Clone();
}
