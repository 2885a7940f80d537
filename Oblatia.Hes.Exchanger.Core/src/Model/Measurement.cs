/*
 * A value paired with a status, with equality that holds only when both sides have
 * VS_DATAOK_TIMEOK and equal values. Any other status makes a measurement unequal even to itself,
 * and ToString then prints the status name instead of the value.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public readonly struct Measurement: IEquatable<Measurement>
{
    /// <summary>
    /// Zero value, ok timestamp and data
    /// </summary>
    public static readonly Measurement Zero = new Measurement(0.0d, MeasurementStatus.VS_DATAOK_TIMEOK);
    
    public readonly double Value;
    public readonly MeasurementStatus Status;
    
    public Measurement(double value, MeasurementStatus status)
    {
        Value = value;
        Status = status;
    }

    public override string ToString()
    {
        return Status == MeasurementStatus.VS_DATAOK_TIMEOK ? $"{Value}" : $"{Status}";
    }

    public override bool Equals(object obj)
    {
        if(obj is Measurement)
        {
            var o = (Measurement)obj;
            return Equals(o);
        }
        return false;
    }

    public bool Equals(Measurement other)
    {
        // Example: two measurements of 5.0 with VS_DATANO_TIMEOK compare unequal, and == and !=
        // follow the same rule; a NaN value is never equal either, since double == is used.
        return Status == MeasurementStatus.VS_DATAOK_TIMEOK && other.Status == MeasurementStatus.VS_DATAOK_TIMEOK &&
               Value == other.Value;
    }

    public override int GetHashCode()
    {
        // Mixing in Status stays consistent, because only pairs that both have VS_DATAOK_TIMEOK
        // can be equal.
        return HashCode.Combine(Value, Status);
    }

    public static bool operator ==(Measurement left, Measurement right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Measurement left, Measurement right)
    {
        return !(left == right);
    }
}
