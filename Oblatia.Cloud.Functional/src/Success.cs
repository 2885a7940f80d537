/*
 * Marker value for an operation that succeeded with nothing to return.
 */
namespace Oblatia.Cloud.Functional;

public readonly struct Success {
    public static readonly Success Default = new();
}
