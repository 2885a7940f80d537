/*
 * Builds a two-column parameter/value table that describes one network device and the tree node
 * being exported. DtColumn holds each column's field name, type name, caption, tooltip, tag and
 * clearable flag, and fills the tooltip from the caption when none is given.
 */
using System;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.Plugins.Excel.Language;

namespace Oblatia.AdminTools.Plugins.Excel;

public class DeviceTable
{
  public DtTable GetDeviceDt(AtNetDevice netDevice, TreeNode trNode)
  {
    // описание колонок двумерной таблицы
    DtColumn[] cols = [
      new("DevicePar", "System.String", Resources.Parameter, "", null, true),
      new("DeviceVal", "System.String", Resources.Value, "", null, true)
    ];
    // описание строк двумерной таблицы
    string[] rowsNames =
    [
      Resources.DeviceType1,
      Resources.DeviceCaption,
      Resources.SerialNumber1,
      Resources.Address,
      Resources.TabName,
      Resources.DateTime
    ];

    // The table gets one row per entry in rowsNames, which also supplies the row labels.
    DtTable dtT = new(cols, rowsNames.Length, rowsNames, "")
    {
      Caption = Resources.Device,
      Theme = TableTheme.Violet
    };
    // Values are written into column 1, the value column, in the same order as rowsNames. Adding a
    // row name needs an assignment at the same position, or every later value shifts.
    int iRow = 0;
    int iCol = 1;
    dtT.Dt.Rows[iRow++][iCol] = netDevice.Data.DeviceVersion.Caption;
    dtT.Dt.Rows[iRow++][iCol] = netDevice.Caption;
    dtT.Dt.Rows[iRow++][iCol] = netDevice.SerialNumber;
    // A device with no session gets an empty address instead of null.
    dtT.Dt.Rows[iRow++][iCol] = netDevice.Data.Session?.DestinationAddr ?? "";
    dtT.Dt.Rows[iRow++][iCol] = trNode.Caption;
    // The last row does not increment iRow. This timestamp keeps colons because it is cell text,
    // not a file name.
    dtT.Dt.Rows[iRow][iCol] = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");

    return dtT;
  }
}

public class DtColumn
{
  public object? Tag = null;
  public string Field = "";
  public string DataType = "";
  public string Caption = "";
  public string ToolTip = "";

  public bool ClearableFl = true;  /*себя очищающие, например, галочки как IsClear*/

  public DtColumn(string fieldName, string dataType, string cap = "", string toolTip = "", 
    object? tag = null, bool clearableFl = true)
  {
    Set(fieldName, dataType, cap, toolTip, tag, clearableFl);
  }

  /// <summary>
  /// Set can also reassign an existing column. For example, ("DevicePar", "System.String", "Name",
  /// "") gives ToolTip "Name".
  /// </summary>
  public void Set(string fieldName, string dataType, string cap, string toolTip, object? tag = null, bool clearableFl = true)
  {
    Field = fieldName;
    DataType = dataType;
    Caption = cap;
    ToolTip = toolTip == "" ? cap : toolTip;  // если toolTip не задан - делаем из caption
    Tag = tag;
    ClearableFl = clearableFl;
  }
}
