using Oblatia.AdminTools.DataModel.AbstractUI;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Column of a table page: shows value ValueIndex of every row parameter.
/// </summary>
public class AtDataColumn
{
    public string Caption { get; set; } = "";
    public int ValueIndex { get; set; }
    public ColumnType ColumnType { get; set; }
    public HorizontalAlignmentType HorizontalAlignment { get; set; }
}
