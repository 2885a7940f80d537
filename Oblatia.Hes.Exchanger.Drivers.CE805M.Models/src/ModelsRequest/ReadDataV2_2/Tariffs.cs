using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

/// <summary>
/// Sum is 0 and T1 to T8 follow as 1 to 8, so a zone's code equals its zone number. Keep Sum first
/// to preserve that.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum Tariffs : byte
{
    /// <summary>
    /// Суммарный тариф (значение накопленной или потребленной энергии соответствует значению данного типа параметра прибора учета)
    /// </summary>
    Sum,
            
    /// <summary>
    /// Тарифная зона Т1
    /// </summary>
    T1,
    
    /// <summary>
    /// Тарифная зона Т2
    /// </summary>
    T2,
    
    /// <summary>
    /// Тарифная зона Т3
    /// </summary>
    T3,

    /// <summary>
    /// Тарифная зона Т4
    /// </summary>
    T4,

    /// <summary>
    /// Тарифная зона Т5
    /// </summary>
    T5,

    /// <summary>
    /// Тарифная зона Т6
    /// </summary>
    T6,

    /// <summary>
    /// Тарифная зона Т7
    /// </summary>
    T7,

    /// <summary>
    /// Тарифная зона Т8
    /// </summary>
    T8,
}
