using Oblatia.Cloud.Primitives.Common.Enums;

namespace Oblatia.Cloud.Primitives.Common.Models;

/// <summary>
/// Описатель измерения: тип данных, физическая величина, теги и период. Record equality compares
/// Tags by reference, so equal but separate tag dictionaries make descriptors differ.
/// </summary>
public record MeasurementDescriptor
{
    /// <param name="validatorKind">Тип данных (DT_CURRENT, DT_INTERVAL, ...)</param>
    /// <param name="physType">Символ физической величины</param>
    /// <param name="tags">Теги: категория -> значение</param>
    /// <param name="period">Период</param>
    /// <param name="periodValue">Значение периода</param>
    public MeasurementDescriptor(string validatorKind, string physType, IReadOnlyDictionary<string, string> tags,
        PeriodType period = PeriodType.Normal, uint? periodValue = null)
    {
        DataType = validatorKind;
        PhysType = physType;
        Tags = tags;
        Period = period;
        PeriodValue = periodValue;
    }

    public string DataType { get; }
    public string PhysType { get; }
    public IReadOnlyDictionary<string, string> Tags { get; }
    public PeriodType Period { get; }
    public uint? PeriodValue { get; }

    public override string ToString() =>
        $"{DataType} {PhysType} [{Period} : {PeriodValue}] Tags: [{string.Join(";", Tags.Select(x => x.Key + "=" + x.Value))}]";
}
