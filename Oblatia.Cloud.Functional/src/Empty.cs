/*
 * Read-only struct that carries a single value of T unchanged.
 */
namespace Oblatia.Cloud.Functional;

public readonly struct Empty<T>(T value) {
    public readonly T Value = value;
}
