/*
 * Single-valued type standing for no data: every Unit equals every other, hashes to 0 and prints
 * as Unit.
 */
namespace Oblatia.Cloud.Functional;

public readonly struct Unit {
    public static readonly Unit Default = new ();

    public override bool Equals(object? obj) => obj is Unit;
    public override int GetHashCode() => 0;
    public override string ToString() => "Unit";

    public static bool operator ==(Unit left, Unit right) => true;
    public static bool operator !=(Unit left, Unit right) => false;
}
