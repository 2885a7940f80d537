namespace Oblatia.Hes.Exchanger.Core.Model;

/// <summary>
/// Selects measurements by DataType, PhysType and Tags. All three default to empty rather than
/// null, and either bound may stay null.
/// </summary>
public class MeasurementReadQuery:ReadQuery
{
    /// <summary>
    /// Тип данных 
    /// </summary>
    public string DataType { get; set; } = string.Empty;
    
    /// <summary>
    /// Символ измеряемой физической величины
    /// </summary>
    public string PhysType { get; set; } = string.Empty;
    
    public IReadOnlyDictionary<string, string> Tags { get; set; } = new Dictionary<string, string>();
    
    /// <summary>
    /// Требуется определенность в этом начале интервала, 
    /// выборка отсутствует если для этого запроса нет данных в этом интервале
    /// </summary>
    public DateTime? LowBound { get; set; }
    public DateTime? HighBound { get; set; }
}
