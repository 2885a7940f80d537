using System.Data;

namespace Oblatia.AdminTools.Plugins.Excel;

/// <summary>
/// A table to put on a sheet: its data (column names are the fields, column captions the headers),
/// the caption over it, its theme and what ExcelOp records of where it went.
/// </summary>
public class DtTable
{
  public DataTable Dt { get; } = new();
  public string Caption { get; set; } = "";
  public TableTheme Theme { get; set; } = TableTheme.None;
  public object? Tag { get; set; }

  public DtTable()
  {
  }

  /// <summary>
  /// The columns, then a row per name with the name in the first column.
  /// </summary>
  public DtTable(DtColumn[] cols, int rowsCount, string[] rowsNames, string caption)
  {
    Caption = caption;
    foreach (DtColumn col in cols)
      AddColumnToTable(Dt, col.DataType, col.Field, col.Caption);
    for (int i = 0; i < rowsCount; i++)
      AddNewRow()[0] = i < rowsNames.Length ? rowsNames[i] : "";
  }

  public void AddColumnToTable(string dataType, string field, string caption, bool clearableFl = true)
    => AddColumnToTable(Dt, dataType, field, caption);

  public static DataColumn AddColumnToTable(DataTable dt, string dataType, string field, string caption)
  {
    DataColumn col = dt.Columns.Add(field, Type.GetType(dataType) ?? typeof(string));
    col.Caption = caption;
    return col;
  }

  public DataRow AddNewRow()
  {
    DataRow row = Dt.NewRow();
    Dt.Rows.Add(row);
    return row;
  }
}
