/*
 * Pairs a double reading with its status, and treats the reading as meaningful only under
 * VS_DATAOK_TIMEOK, both when printing and when comparing.
 */
using System.Diagnostics.CodeAnalysis;
using Oblatia.Cloud.Primitives.Common.Enums;

namespace Oblatia.Hes.Exchanger.Core.Model
{
    /// <summary>
    /// Результат измерения
    /// </summary>
    /// <param name="value">Значение</param>
    /// <param name="status">Состояние измерения</param>
    public readonly struct Measurement(double value, MeasurementStatus status) : IEquatable<Measurement>
    {
        public static readonly Measurement Zero = new(.0, MeasurementStatus.VS_DATAOK_TIMEOK);

        public readonly double Value = value;
        public readonly MeasurementStatus Status = status;

        /// <summary>
        /// Prints the number for a VS_DATAOK_TIMEOK reading; otherwise it prints the status name
        /// instead of the number.
        /// </summary>
        public override string ToString() => $"{(Status == MeasurementStatus.VS_DATAOK_TIMEOK ? $"{Value}" : $"{Status}")}";

        public override bool Equals([NotNullWhen(true)] object? obj) => obj is Measurement other && Equals(other);
        /// <summary>
        /// Equal only if both are VS_DATAOK_TIMEOK and the values match with ==. Any other status
        /// makes the pair unequal, even a measurement compared with itself.
        /// </summary>
        public bool Equals(Measurement other) =>
            Status == MeasurementStatus.VS_DATAOK_TIMEOK && other.Status == MeasurementStatus.VS_DATAOK_TIMEOK &&
            Value == other.Value;
        public override int GetHashCode() => HashCode.Combine(Value, Status);
        public static bool operator ==(Measurement left, Measurement right) => left.Equals(right);
        public static bool operator !=(Measurement left, Measurement right) => !(left == right);
    }
}
