namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Варианты связей групп колонок
/// </summary>
public enum GroupColumnEditMode
{
    /// <summary>
    /// None is zero, so a default-initialized mode links no column groups.
    /// </summary>
    None,

    /// <summary>
    /// Совместимо с Key=true, либо с Key=false. 
    /// </summary>
    MultipleRows
}
