/*
 * Exports device configuration pages to Excel workbooks through ClosedXML, with one workbook per
 * device. SaveToExcel either walks every tree node of each device or only the node whose Symbol
 * matches a given template node. Each visible top-level node gets its own worksheet. A recursive
 * walk of the node's subtree then writes parameter groups, common data grids, journals,
 * measurement grids and tariff schedules as themed tables, one below another, with state icons
 * placed beside rows. Node captions are queued as deferred actions and written only once some
 * table below them is actually emitted. The shared fields Workbook, rowOffset, SaveToExcelEntity
 * and the measurement flag carry state between these steps, so they assume one export at a time.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using SkiaSharp;
using Svg.Skia;
using ClosedXML.Excel;
using ClosedXML.Excel.Drawings;
using Oblatia.AdminTools.Core;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Shared;
using static AdminTools.Panels.DevicePages.Pages.Measurement.Consts;
using static AdminTools.Panels.DevicePages.Proprietary.Measurement.MeasurementTableBuilder;
using static AdminTools.ViewModels.DevicePages.ColorConverter;
using static AdminTools.ViewModels.DevicePages.TariffSchedulerPageViewModel;

namespace Oblatia.AdminTools.Plugins.Excel
{
    /// <summary>
    /// Holds the state of one export run. The Workbook field is replaced for each device, and the
    /// row position is threaded through the writers by ref.
    /// </summary>
    public class ExcelPageTables
    {
        #region PrivateFields

        /// <summary>
        /// Excel rows are 1-based, so each new worksheet starts writing at row 1.
        /// </summary>
        private const int RowOffsetStart = 1;
        private const int BetweenTablesOffset = 1;
        private const int BetweenTreeNodesOffset = 1;
        private XLWorkbook Workbook = new();
        private int ColOffsetStart;
        /// <summary>
        /// Added to the column offset at each deeper tree level, so nested content is indented by
        /// this many columns per level.
        /// </summary>
        private int ColOffsetStep;
        /// <summary>
        /// Set when a measurement table has just been written and its status legend is still
        /// pending. MeasDataStatusSaveToExcelCheck consumes the flag and writes the legend once.
        /// </summary>
        private bool MeasDataSaveToExcelInPorgressFl;
        /// <summary>
        /// Records whether the last thing written was a table or a node caption. The deferred
        /// caption action reads it to decide whether a blank separator row is needed first.
        /// </summary>
        private SaveToExcelEntities SaveToExcelEntity = SaveToExcelEntities.N;
        private readonly Progress ProgressObj;
        private readonly AtCore Core;
        /// <summary>
        /// Selects between exporting everything (SaveAll) and exporting only marked parameters and
        /// checked nodes (SaveSelected).
        /// </summary>
        private readonly PageSaveToExcelTypes PageSaveToExcelType;
        private const int HoursInDay = 24;
        private const int WeekDaysN = 7;

        /// <summary>
        /// With ManySheets, WorkSheetGet opens a new worksheet for each level-1 node. With
        /// SingleSheet, everything stays on the current sheet.
        /// </summary>
        private enum FillType { SingleSheet, ManySheets }
        private enum SaveToExcelEntities
        {
            Table, TrNodeCaption, N
        }

        /// <summary>
        /// A caption writer queued for a tree node. Act takes the current row offset and returns
        /// the offset after the caption, and Level lets a subtree drop its pending caption when it
        /// produced no content.
        /// </summary>
        private class TreeNodesAction
        {
            public int Level;
            public Func<int, int> Act;

            public TreeNodesAction(int level, Func<int, int> act)
            {
                Level = level;
                Act = act;
            }
        }

        #endregion

        public ExcelPageTables(Progress progress, AtCore core, PageSaveToExcelTypes pageSaveToExcelType)
        {
            ProgressObj = progress;
            Core = core;
            PageSaveToExcelType = pageSaveToExcelType;
        }

        #region PublicMethods

        /// <summary>
        /// With a null trNode every tree node of every device is exported. Otherwise only the
        /// matching node in each device is exported. Any exception is passed to
        /// Main.ExceptionCommonProc rather than rethrown to the caller.
        /// </summary>
        public async Task SaveToExcel(string filePath, TreeNode trNode, List<AtNetDevice> devsList)
        {
            try
            {
                if (trNode is null)
                {
                    DeviceTabsSaveToExcel(filePath, devsList);
                }
                else
                {
                    TrNodeSaveToExcel(filePath, trNode, devsList);
                }
                ProgressObj.SetMax();
            }
            catch (Exception e)
            {
                Main.ExceptionCommonProc(e);
            }
        }

        #endregion

        /// <summary>
        /// Exports the node with trNode's Symbol from each device. Devices whose tree lacks that
        /// Symbol are skipped and produce no file.
        /// </summary>
        private void TrNodeSaveToExcel(string filePath, TreeNode trNode, List<AtNetDevice> devsList)
        {
            // The step count comes from the template node alone and is multiplied by the device
            // count. For example, 5 steps and 3 devices give 15 progress steps.
            double stepBase = StepsCountGet(trNode);
            if (stepBase == 0)
            {
                Main.ThrowErr(Language.Resources.ErrNoDataToSaveToExcel, "_APPLICATION CONTROL EXCEPTION_");
                return;
            }
            ProgressObj.StepSet(stepBase * devsList.Count);
            foreach (AtNetDevice dev in devsList)
            {
                // The whole tree is flattened, so a matching Symbol is found at any depth. Only
                // the first match is used.
                TreeNode? node = dev.TreeNodes.LinearizeTree(x => x.TreeNodes ?? []).ToHashSet().FirstOrDefault(x => x.Symbol == trNode.Symbol);
                if (node != null)
                {
                    // In SaveSelected mode, this copies the template node's marked parameters onto
                    // this device's node before writing.
                    DevicesParametersSetEqualChecked(node, trNode);                  
                    string path = filePath;
                    // With several devices, each file name gets the device caption and serial
                    // number inserted, so files do not overwrite each other.
                    if (devsList.Count > 1)
                    {
                        path = FilePathCorrectForDevice(filePath, dev);
                    }
                    // A fresh workbook is needed because WorkbookSave disposes the previous one.
                    Workbook = new XLWorkbook();
                    DeviceNodeSaveToExcel(path, node, dev);
                    WorkbookSave(path);
                }
            }
        }

        private void DeviceTabsSaveToExcel(string filePath, List<AtNetDevice> devsList)
        {
            // Progress steps are summed over all top-level nodes of all devices before writing
            // starts.
            double stepBase = 0;
            foreach (AtNetDevice dev in devsList)
            {
                dev.TreeNodes.Iter(x =>
                {
                    stepBase += StepsCountGet(x);
                });
            }
            ProgressObj.StepSet(stepBase);
            foreach (AtNetDevice dev in devsList)
            {
                string path = filePath;
                if (devsList.Count > 1)
                {
                    path = FilePathCorrectForDevice(filePath, dev);
                }
                Workbook = new XLWorkbook();
                foreach (TreeNode node in dev.TreeNodes)
                {
                    DeviceNodeSaveToExcel(path, node, dev);
                }                
                WorkbookSave(path);
            }
        }
        
        /// <summary>
        /// Writes one top-level node onto a new worksheet. Invisible nodes produce no sheet at all.
        /// </summary>
        private void DeviceNodeSaveToExcel(string filePath, TreeNode trNode, AtNetDevice netDevice)
        {
            if (!trNode.Visible)
            {
                return;
            }
            int rowOffset = RowOffsetStart;
            // The sheet name is passed through CorrectString with 31, which matches Excel's
            // 31-character sheet-name limit.
            IXLWorksheet ws = WorksheetAdd(Workbook, ExcelOp.CorrectString(trNode.Caption, 31));

            if (netDevice != null)
            {
                ws.Cell(1, 1).Value = "     ";
                // When a device is given, a device information table is written first. The
                // following blank row is made by rowOffset++.
                DtTable deviceTable = new DeviceTable().GetDeviceDt(netDevice, trNode);
                ExcelOp.AddTable(ws, deviceTable, ref rowOffset, ColOffsetStart + 1, false, false);                
                SaveToExcelEntity = SaveToExcelEntities.Table;
                rowOffset++;
            }
            // Each sheet starts with no pending measurement legend and an empty caption queue, so
            // nothing carries over from the previous node.
            MeasDataSaveToExcelInPorgressFl = false;
            List<TreeNodesAction> acts = new();
            TrNodeSaveToExcel(ws, trNode, FillType.SingleSheet, ref rowOffset, ColOffsetStart, 0, acts, netDevice);
            // If the last page on the sheet was measurement data, its status legend is appended
            // here at the end.
            MeasDataStatusSaveToExcelCheck(ws, ref rowOffset, ColOffsetStart);
            WorksheetOptionsSet(ws);
        }

        /// <summary>
        /// Recursive walk of a subtree. It returns true as soon as a page write reports true from
        /// the progress object; that stops the walk for the rest of this sheet, including siblings
        /// at every level above.
        /// </summary>
        private bool TrNodeSaveToExcel(IXLWorksheet ws, TreeNode trNode, FillType fillType, ref int rowOffset,
            int collOffset, int level, List<TreeNodesAction> acts, AtNetDevice device)
        {
            ws = WorkSheetGet(ws, trNode.Caption, fillType, ref rowOffset, level);
            // The root (level 0 on a single sheet) gets no queued caption, because its name is
            // already the sheet name. In ManySheets mode the level-1 caption is likewise the new
            // sheet's name.
            if (level > 0 && fillType == FillType.SingleSheet ||
                level > 1 && fillType == FillType.ManySheets)
            {
                // The caption is not written now. It is queued and run by ActsExecute just before
                // the first table in this subtree, so nodes with empty subtrees leave no caption
                // behind. Ancestors are queued before descendants, so captions come out top-down.
                // For example, a group table under A/B writes caption A, then caption B, then the
                // table.
                acts.Add(new TreeNodesAction(level, f =>
                {
                    // After a table, one extra blank row is inserted before the caption. For
                    // example, if f is 12 and the last entity was a Table, the caption goes to row
                    // 13.
                    if (f > 1 && SaveToExcelEntity == SaveToExcelEntities.Table)
                    {
                        f++;
                    }
                    ExcelOp.AddImportantSingleCaption(ws, trNode.Caption, ref f, collOffset, true);
                    SaveToExcelEntity = SaveToExcelEntities.TrNodeCaption;
                    // The icon goes at f - 1, the row just before the offset returned by
                    // AddImportantSingleCaption. The final f++ leaves a blank row after the
                    // caption.
                    ExecStateImageAddToCell(ws, trNode.ExecState, f - 1, collOffset + 1);
                    f++;
                    return f;
                }));
            }
            if (PageSaveToExcel(ws, trNode, fillType, ref rowOffset, collOffset, acts, device))
            {
                return true;
            }
            if (trNode.TreeNodes != null)
            {
                foreach (TreeNode node in trNode.TreeNodes)
                {
                    // Children are always written to the same sheet, one ColOffsetStep further
                    // right and one level deeper.
                    if (TrNodeSaveToExcel(ws, node, FillType.SingleSheet, ref rowOffset, collOffset + ColOffsetStep,
                            level + 1, acts, device))
                    {
                        return true;
                    }
                }
            }
            // Reached when nothing stopped the walk. Any caption of this level that is still
            // queued belongs to a subtree with no tables, so it is discarded.
            ActsLevelRemove(acts, level);
            return false;
        }

        /// <summary>
        /// Writes the page attached to a node. The specific page-data writers are tried first, then
        /// every parameter group. retFl keeps the result of the latest IncreseStep call, and the
        /// caller uses it to stop the walk.
        /// </summary>
        private bool PageSaveToExcel(IXLWorksheet ws, TreeNode trNode, FillType fillType, ref int rowOffset,
            int collOffset, List<TreeNodesAction> acts, AtNetDevice device)
        {
            Page? page = trNode.PageObj;
            if (page == null)
            {
                return false;
            }
            if (!page.Visible)
            {
                return false;
            }
            bool retFl = false;
            // The measurement writer runs first. When it does not write, a legend still pending
            // from an earlier measurement table is flushed here, so the legend follows the run of
            // measurement tables.
            if (MeasDataSaveToExcel(ws, trNode, page.Data, ref rowOffset, collOffset + 1, acts, device))
            {
                MeasDataSaveToExcelInPorgressFl = true;
                retFl = ProgressObj.IncreseStep();
            }
            else
            {
                MeasDataStatusSaveToExcelCheck(ws, ref rowOffset, collOffset);
            }
            // Journal, tariff and common data are alternatives: only the first writer that reports
            // success counts a step.
            if (EventLogsSaveToExcel(ws, page.Data, ref rowOffset, collOffset + 1, acts))
            {
                retFl = ProgressObj.IncreseStep();
            }
            else if (TariffSchedulerSaveToExcel(
                     ws, trNode, page.Data, ref rowOffset, collOffset + 1, acts))
            {
                retFl = ProgressObj.IncreseStep();
            }
            else if (CommonPageSaveToExcel(ws, trNode, page.Data, ref rowOffset, collOffset, acts))
            {
                retFl = ProgressObj.IncreseStep();
                return retFl;
            }

            foreach (Group group in page.Groups)
            {
                GroupSaveToExcel(ws, group, ref rowOffset, collOffset, acts);
                retFl = ProgressObj.IncreseStep();
            }
            return retFl;
        }

        /// <summary>
        /// Turns a group into a table. Column 0 is left empty for state icons, then comes an
        /// optional caption column, then value columns. Empty tables write nothing and keep pending
        /// captions queued.
        /// </summary>
        private void GroupSaveToExcel(IXLWorksheet ws, Group group, ref int rowOffset, int collOffset, List<TreeNodesAction> acts)
        {
            if (!group.Visible)
            {
                return;
            }
            DtTable parsTable = new()
            {
                Caption = group.Caption,
                Theme = TableTheme.Blue
            };
            // Every row leaves this first column empty. ExecStateImageAddToCell later puts a
            // picture over it, one per written row.
            parsTable.AddColumnToTable("System.String", "colExecState", " ");

            int columnsN = 0;
            bool captionColumnFl = false;

            // With explicit value captions, the caption column appears only if at least one
            // parameter has a non-blank caption. Each blank or single-space value caption is shown
            // as "-".
            if (group.ParValueCaptions != null)
            {
                if (group.Parameters.Any(x => !string.IsNullOrWhiteSpace(x.Caption)))
                {
                    parsTable.AddColumnToTable("System.String", "col0", Language.Resources.Parameter, true);
                    captionColumnFl = true;
                }
                columnsN = group.ParValueCaptions.Count;
                for (int i = 0; i < group.ParValueCaptions.Count; i++)
                {
                    string valueCaption = group.ParValueCaptions[i];
                    if (valueCaption == "" || valueCaption == " ")
                    {
                        valueCaption = "-";
                    }
                    parsTable.AddColumnToTable("System.String", "col" + (i + (captionColumnFl ? 1 : 0)),
                        valueCaption, true);
                }
            }
            else
            {
                // Without value captions, groups whose parameters all lack Values are skipped.
                // Otherwise there are as many "Value" columns as the longest Values list. For
                // example, lists of 2 and 4 values give 4 columns.
                IEnumerable<Parameter> parsWithValues = group.Parameters.Where(x => x.Values != null);
                if (!parsWithValues.Any())  // dont: no parvaluecaptions and no defined values
                {
                    return;
                }
                parsTable.AddColumnToTable("System.String", "col0", Language.Resources.Parameter, true);
                captionColumnFl = true;
                columnsN = parsWithValues.Max(x => x.Values!.Count);
                for (int i = 0; i < columnsN; i++)
                {
                    parsTable.AddColumnToTable("System.String", "col" + (i + 1), Language.Resources.Value, true);
                }
            }

            for (int i = 0; i < group.Parameters.Count; i++)
            {
                Parameter parameter = group.Parameters[i];
                // In SaveSelected mode only Marked parameters are written. This filter and the
                // visibility check are repeated in the icon loop below, so icons stay aligned with
                // the rows.
                if (PageSaveToExcelType == PageSaveToExcelTypes.SaveSelected & parameter.State != ParameterState.Marked)
                {
                    continue;
                }
                if (!parameter.Visible)
                {
                    continue;
                }
                DataRow r = parsTable.AddNewRow();
                // Cell writing starts at index 1, leaving index 0 for the state icon.
                int colNum = 1;
                if (captionColumnFl)
                {
                    r[colNum++] = parameter.Caption;
                }
                // Values beyond the header count are cut off. A null value leaves its cell empty,
                // so later values keep their columns.
                int valuesN = parameter.Values == null ? 0 : columnsN > parameter.Values.Count ? parameter.Values.Count : columnsN;
                for (int j = 0; j < valuesN; j++)
                {
                    ParameterValue? val = parameter.Values[j];
                    if (val == null)
                    {
                        colNum++;
                        continue;
                    }
                    r[colNum++] = ParValGet(val);
                }
            }
            // An empty table returns before ActsExecute, so the node captions above stay pending
            // for later content.
            if (parsTable.Dt.Rows.Count == 0)
            {
                return;
            }
            ActsExecute(acts, ref rowOffset);
            ExcelOp.AddTable(ws, parsTable, ref rowOffset, collOffset, true);
            SaveToExcelEntity = SaveToExcelEntities.Table;
            // If AddTable leaves rowOffset just after the last data row, this is the first data
            // row. For example, 3 rows ending at offset 20 give row 17, and the group icon goes
            // two rows above, at 15.
            int row = rowOffset - parsTable.Dt.Rows.Count;
            if (parsTable.Caption != "")
            {
                ExecStateImageAddToCell(ws, group.ExecState, row - 2, collOffset + 1);
            }
            foreach (Parameter parameter in group.Parameters)
            {
                if (PageSaveToExcelType == PageSaveToExcelTypes.SaveSelected & parameter.State != ParameterState.Marked)
                {
                    continue;
                }
                if (!parameter.Visible)
                {
                    continue;
                }
                ExecStateImageAddToCell(ws, parameter.ExecState, row++, collOffset + 1);
            }
            // Leaves one blank row between this table and whatever follows.
            rowOffset++;
        }

        /// <summary>
        /// In SingleSheet mode the sheet is unchanged. In ManySheets mode a level-1 node finishes
        /// the current sheet's column sizing and starts a new sheet from row 1.
        /// </summary>
        private IXLWorksheet WorkSheetGet(IXLWorksheet ws, string cap, FillType fillType, ref int rowOffset, int level)
        {
            if (fillType == FillType.SingleSheet)
            {
                return ws;
            }
            if (level == 1)
            {
                WorksheetOptionsSet(ws);
                rowOffset = 1;
                return WorksheetAdd(Workbook, cap);
            }
            return ws;
        }

        private IXLWorksheet WorksheetAdd(XLWorkbook workbook, string cap)
        {
            // WorksheetCaptionGet derives the final sheet name from the requested caption and the
            // existing sheets of the workbook.
            string caption = ExcelOp.WorksheetCaptionGet(workbook, cap);
            IXLWorksheet ws = Workbook.Worksheets.Add(caption);
            // Text wrap and vertical centering are set for the whole sheet, before any table is
            // written.
            ws.Style.Alignment.WrapText = true;
            ws.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            return ws;
        }

        /// <summary>
        /// Returns the value text followed by one space, or an empty string when the conversion
        /// returns null.
        /// </summary>
        private string ParValGet(ParameterValue val)
        {
#pragma warning disable CS8603 // Possible null reference return.
            return val.ConvertValueToString() == null ? "" : val.ConvertValueToString() + " ";
#pragma warning restore CS8603 // Possible null reference return.
        }

        private void WorksheetOptionsSet(IXLWorksheet ws)
        {
            ws.Columns().AdjustToContents();
        }

        private Stream PngParExecStateGet(ParameterExecutionState state)
        {
            return new MemoryStream(PngInBytesParExecStateGet(state));
        }

        /// <summary>
        /// Any state not listed falls back to the Undefined picture.
        /// </summary>
        private byte[] PngInBytesParExecStateGet(ParameterExecutionState state)
        {
            switch (state)
            {
                case ParameterExecutionState.Undefined:
                    return Png.Undefined;
                case ParameterExecutionState.Absent:
                    return Png.Absent;
                case ParameterExecutionState.Success:
                    return Png.Success;
                case ParameterExecutionState.Error:
                    return Png.Error;
                case ParameterExecutionState.Changed:
                    return Png.Changed;
                default:
                    return Png.Undefined;
            }
        }
        
        /// <summary>
        /// The picture is anchored to the cell's top-left corner and shifted 2 pixels to the right.
        /// </summary>
        private void ExecStateImageAddToCell(IXLWorksheet ws, ParameterExecutionState execState, int rowNum, int colNum)
        {
            Stream stream = PngParExecStateGet(execState);
            IXLPicture picture = ws.AddPicture(stream);
            IXLCell cell = ws.Cell(rowNum, colNum);
            picture.MoveTo(cell, new Point(2, 0));
        }
        
        /// <summary>
        /// Runs all queued captions in queue order. Each one receives the row offset left by the
        /// previous one. The queue is then cleared, so each caption is written once.
        /// </summary>
        private void ActsExecute(List<TreeNodesAction> acts, ref int rowOffset)
        {
            foreach (var act in acts)
            {
                rowOffset = act.Act(rowOffset);
            }
            acts.Clear();
        }
        
        private void ActsLevelRemove(List<TreeNodesAction> acts, int level)
        {
            acts.RemoveAll(x => x.Level == level);
        }

        /// <summary>
        /// Counts progress steps for a subtree. A visible node counts 1 if its page has Data, plus
        /// 1 per group, plus its children's counts. An invisible node counts 0 together with its
        /// whole subtree. For example, Data with 2 groups and one child with 1 group gives 4.
        /// </summary>
        private int StepsCountGet(TreeNode trNode)
        {
            int retVal = 0;
            if (!trNode.Visible)
            {
                return retVal;
            }
            Page? page = trNode.PageObj;
            if (page != null)
            {
                if (page.Data != null)
                {
                    retVal ++;
                }
                if (page.Groups != null)
                {
                    retVal += page.Groups.Count;
                }
            }
            if (trNode.TreeNodes == null)
            {
                return retVal;
            }
            foreach (TreeNode node in trNode.TreeNodes)
            {
                retVal += StepsCountGet(node);
            }
            return retVal;
        }
        
        #region MeasData
        private void MeasDataStatusSaveToExcelCheck(IXLWorksheet ws, ref int rowOffset, int collOffset)
        {
            if (MeasDataSaveToExcelInPorgressFl)
            {
                MeasDataSaveToExcelInPorgressFl = false;
                MeasDataStatusSaveToExcel(ws, ref rowOffset, collOffset + 1);
            }
        }

        /// <summary>
        /// In SaveAll mode every node counts as checked. Otherwise the node's Checked or CheckAll
        /// flag decides.
        /// </summary>
        private bool IsTreeNodeChecked(TreeNode trNode)
        {
            if (PageSaveToExcelType == PageSaveToExcelTypes.SaveAll)
            {
                return true;
            }
            return trNode.Checked || trNode.CheckAll;
        }

        /// <summary>
        /// Inserts the device text after the last backslash. For example, "C:\out\rep.xlsx" with
        /// caption "M1" and serial "7" becomes "C:\out\M1 SN-7 rep.xlsx". With no backslash,
        /// LastIndexOf gives -1 and the text is inserted at the start.
        /// </summary>
        private static string FilePathCorrectForDevice(string filePath, AtNetDevice dev)
        {
            int idx = filePath.LastIndexOf("\\");
            return filePath.Insert(idx + "\\".Length, DeviceInfoInStringGet(dev));
        }

        /// <summary>
        /// Builds the caption, then " SN-" and the serial when the serial is not empty, then one
        /// trailing space that separates it from the original file name.
        /// </summary>
        public static string DeviceInfoInStringGet(AtNetDevice dev)
        {
            string str = "";
            str += dev.Caption;
            if (dev.SerialNumber != "")
            {
                str += " SN-"+dev.SerialNumber;
            }
            str += " ";
            return str;
        }

        /// <summary>
        /// Only applies in SaveSelected mode, and not to the template node itself. All of the
        /// node's parameters are first unmarked, then those whose Symbol matches a marked parameter
        /// of the template are marked again.
        /// </summary>
        private void DevicesParametersSetEqualChecked(TreeNode node, TreeNode primaryNode)
        {
            if (PageSaveToExcelType != PageSaveToExcelTypes.SaveSelected)
            {
                return;
            }
            if (node == primaryNode)
            {
                return;
            }
            IEnumerable<Parameter> primaryCheckedParams = primaryNode.AllParameters.Where(x => x.State == ParameterState.Marked);
            node.AllParameters.Iter(x =>
            {
                x.State = ParameterState.Unmarked;
            }).Where(x => primaryCheckedParams.FirstOrDefault(y => y.Symbol == x.Symbol) != null).Iter(x =>
            {
                x.State = ParameterState.Marked;
            });
        }
        #endregion
        
        /// <summary>
        /// A failed save is reported through Main.ThrowErr as a directory access error. The
        /// workbook is disposed in every case, so a new one must be created before the next use.
        /// </summary>
        private void WorkbookSave(string filePath)
        {
            try
            {
                Workbook.SaveAs(filePath);
            }
            catch (Exception)
            {
                Main.ThrowErr(Language.Resources.ErrDirectoryAccess, "_APPLICATION CONTROL EXCEPTION_");
                return;
            }
            finally
            {
                Workbook.Dispose();
            }
        }

        /// <summary>
        /// Writes a common data grid. It returns false, letting the page's groups be written
        /// instead, for other page data types, for unchecked nodes in SaveSelected mode, and for
        /// pages without columns.
        /// </summary>
        private bool CommonPageSaveToExcel(IXLWorksheet ws, TreeNode trNode, PageDataBase pageDataBase, ref int rowOffset, int collOffset, List<TreeNodesAction> acts)
        {
            if (pageDataBase is not CommonPageData pageData)
            {
                return false;
            }
            if (!IsTreeNodeChecked(trNode) && PageSaveToExcelType == PageSaveToExcelTypes.SaveSelected)
            {
                return false;
            }
            if (pageData.Columns.Count <= 0)
            {
                return false;
            }
            ActsExecute(acts, ref rowOffset);
            DtTable table = new DtTable() { Theme = TableTheme.Blue };
            int columnsN = 0;
            // With checkboxes, the first table column is kept for state icons. Without them, the
            // table is shifted one column right instead.
            if (pageData.ShowCheckBox)
            {
                table.AddColumnToTable("System.String", "colExecState", " ");
                columnsN++;
            }
            else
            {
                collOffset++;
            }
            // Maps each parameter value index to its table column. For example, with a checkbox
            // column and page columns of ValueIndex 3 then 0, index 3 goes to column 1 and index 0
            // to column 2. Values with no matching column are dropped. A repeated ValueIndex makes
            // Dictionary.Add throw.
            Dictionary<int, int> indexRestore = new();
            foreach (AtDataColumn column in pageData.Columns)
            {
                table.AddColumnToTable("System.String", $"col{columnsN}", column.Caption);
                indexRestore.Add(column.ValueIndex, columnsN);
                columnsN++;
            }

            foreach (Parameter parameter in pageData.DataSource)
            {
                if (pageData.ShowCheckBox)
                {
                    // The Marked filter applies only when the page shows checkboxes. Without them,
                    // every visible parameter is written in SaveSelected mode too.
                    if (PageSaveToExcelType == PageSaveToExcelTypes.SaveSelected & parameter.State != ParameterState.Marked)
                    {
                        continue;
                    }
                }
                if (!parameter.Visible)
                {
                    continue;
                }
                DataRow r = table.AddNewRow();
                for (int i = 0; i < parameter.Values.Count; i++)
                {
                    ParameterValue val = parameter.Values[i];
                    if (val == null)
                    {
                        continue;
                    }
                    if (indexRestore.TryGetValue(i, out int key) && key < columnsN)
                    {
#pragma warning disable CS8601 // Possible null reference assignment.
                        r[key] = ParValGet(val);
#pragma warning restore CS8601 // Possible null reference assignment.
                    }
                }
            }
            ExcelOp.AddTable(ws, table, ref rowOffset, collOffset);
            SaveToExcelEntity = SaveToExcelEntities.Table;
            // Icons are added only in checkbox mode, using the same filter as the rows, starting
            // at the first data row.
            if (pageData.ShowCheckBox)
            {
                int row = rowOffset - table.Dt.Rows.Count;
                foreach (Parameter parameter in pageData.DataSource)
                {
                    if (PageSaveToExcelType == PageSaveToExcelTypes.SaveSelected & parameter.State != ParameterState.Marked)
                    {
                        continue;
                    }
                    if (!parameter.Visible)
                    {
                        continue;
                    }
                    ExecStateImageAddToCell(ws, parameter.ExecState, row++, collOffset + 1);
                }
            }
            rowOffset++;
            return true;
        }
        
        #region Toolbar

        /// <summary>
        /// Writes each toolbar widget of a common page in order, all sharing one row offset.
        /// </summary>
        private void ToolbarControlsAdd(IXLWorksheet ws, CommonPageData pageData, ref int rowOffset, int collOffset)
        {
            foreach (IDrawableWidget widget in pageData.Toolbar.Values)
            {
                ToolbarControlAdd(ws, widget, ref rowOffset, collOffset);
            }
        }

        /// <summary>
        /// Value widgets become one-cell tables, wrap and stack panels are walked recursively, and
        /// SVG images are rasterized and placed one row each. Other widget types and invisible
        /// widgets write nothing.
        /// </summary>
        private void ToolbarControlAdd(IXLWorksheet ws, IDrawableWidget widget, ref int rowOffset, int collOffset)
        {
            if (!widget.Visible)
            {
                return;
            }
            if (widget is ParameterValueWithCaption parValCaption)
            {
                ParValAdd(ws, parValCaption, ref rowOffset, collOffset);
                return;
            }
            if (widget is ParameterValue parVall)
            {
                ParValAdd(ws, parVall, ref rowOffset, collOffset);
                return;
            }
            if (widget is AtWrapPanel wrapPanel)
            {
                DrawableWidgetChildrenAdd(ws, wrapPanel.Children, ref rowOffset, collOffset);
                return;
            }
            if (widget is AtStackPanel stackPanel)
            {
                DrawableWidgetChildrenAdd(ws, stackPanel.Children, ref rowOffset, collOffset);
                return;
            }
            if (widget is SVGImageWidget svgImage)
            {
                byte[]? bmpBytes = ConvertSvgToBmp(svgImage.SVGImageContent);
                if (bmpBytes == null || bmpBytes.Length == 0)
                {
                    return;
                }
                BmpImageAddToCell(ws, bmpBytes, rowOffset, collOffset);
                rowOffset++;
            }
        }
        
        /// <summary>
        /// Writes a value as a one-column, one-row table with its caption as header, followed by a
        /// blank row. Values without an Editor are skipped.
        /// </summary>
        private void ParValAdd(IXLWorksheet ws, ParameterValue parValue, ref int rowOffset, int collOffset)
        {
            if (parValue.Editor == null)
            {
                return;
            }
            DtTable table = new DtTable() { Theme = TableTheme.Blue };
            string caption = parValue.Caption == null ? " " : parValue.Caption;
            // The column name includes the current row offset, and a null caption is replaced by a
            // single space.
            table.AddColumnToTable("System.String", $"colParVal{rowOffset}", caption);
            if (parValue == null)
            {
                return;
            }
            DataRow r = table.AddNewRow();
            r[0] = ParValGet(parValue);
            ExcelOp.AddTable(ws, table, ref rowOffset, collOffset);
            rowOffset++;
        }
        
        private void DrawableWidgetChildrenAdd(IXLWorksheet ws, System.Collections.ObjectModel.ObservableCollection<IDrawableWidget> children, ref int rowOffset, int collOffset)
        {
            foreach (IDrawableWidget widget in children)
            {
                ToolbarControlAdd(ws, widget, ref rowOffset, collOffset);
            }
        }
        
        private void BmpImageAddToCell(IXLWorksheet ws, byte[] imageBytes, int rowNum, int colNum)
        {
            MemoryStream stream = new(imageBytes);
            IXLPicture picture = ws.AddPicture(stream);
            IXLCell cell = ws.Cell(rowNum, colNum);
            picture.MoveTo(cell, new Point(2, 0));
        }
        
        /// <summary>
        /// Rasterizes an SVG to BMP bytes at the picture's own size, truncated to whole pixels, on
        /// a transparent background. Null input or an SVG that yields no picture returns an empty
        /// array.
        /// </summary>
        public byte[] ConvertSvgToBmp(byte[] svgBytes)
        {
            if (svgBytes == null)
            {
                return [];
            }
            using var inputStream = new MemoryStream(svgBytes);
            var svg = new SKSvg();
            svg.Load(inputStream);

            if (svg.Picture == null)
            {
                return [];
            }
            int width = (int)svg.Picture.CullRect.Width;
            int height = (int)svg.Picture.CullRect.Height;
            using var bitmap = new SKBitmap(width, height, false);
            using var canvas = new SKCanvas(bitmap);
            canvas.Clear(SKColors.Transparent);

            canvas.DrawPicture(svg.Picture);
            canvas.Flush();
            using var image = SKImage.FromBitmap(bitmap);
            using var data = image.Encode(SKEncodedImageFormat.Bmp, 100);
            return data.ToArray();
        }
        #endregion

        #region EventLogs

        /// <summary>
        /// Writes each selected journal as its own table. It returns true for any journal page,
        /// even when no journal is selected, so a progress step is still counted.
        /// </summary>
        private bool EventLogsSaveToExcel(IXLWorksheet ws, PageDataBase pageDataBase, ref int rowOffset, int collOffset, List<TreeNodesAction> acts)
        {
            if (pageDataBase is not JournalPageData pageData)
            {
                return false;
            }
            foreach (JournalDescription group in pageData.Journals)
            {
                if (group.IsSelected)
                {
                    EventLogsGroupSaveToExcel(ws, group, ref rowOffset, collOffset, acts);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds one journal table. The first column holds the record time, followed by one column
        /// per journal parameter in the order of group.Parameters.
        /// </summary>
        private void EventLogsGroupSaveToExcel(IXLWorksheet ws, JournalDescription group, ref int rowOffset, int collOffset, List<TreeNodesAction> acts)
        {

            DtTable table = new DtTable()
            {
                Caption = LogGroupHeaderTextGet(group),
                Theme = TableTheme.Blue
            };
            table.AddColumnToTable("System.String", "colDateTime", Language.Resources.DateTime);

            int columnsN = 0;
            foreach (JournalParameterDescription par in group.Parameters)
            {
                table.AddColumnToTable("System.String", "colParam" + columnsN++, par.Caption);
            }

            foreach (JournalRecord elem in group.Data)
            {
                DataRow r = table.AddNewRow();
                columnsN = 0;
                // A record without a Fixed time gets an empty cell. Otherwise the time is written
                // as, for example, "05.03.2024 14:07:09" using the dd.MM.yyyy HH:mm:ss pattern.
                r[columnsN++] = !elem.Fixed.HasValue ? "" : $"{elem.Fixed:dd.MM.yyyy HH:mm:ss}";

                foreach (JournalParameterDescription parDescript in group.Parameters)
                {
                    // Parameters are looked up by Symbol, and a record that lacks one leaves that
                    // cell empty.
                    r[columnsN++] = elem.Parameters.ContainsKey(parDescript.Symbol) ? elem.Parameters[parDescript.Symbol].Caption : "";
                }
            }
            // Only the first selected journal finds captions queued, because ActsExecute clears
            // the queue.
            ActsExecute(acts, ref rowOffset);
            ExcelOp.AddTable(ws, table, ref rowOffset, collOffset, true, true);
            SaveToExcelEntity = SaveToExcelEntities.Table;
            int row = rowOffset - table.Dt.Rows.Count;
            // ClosedXML columns start at 1, so a zero offset is moved to column 1 before the icon
            // is placed.
            if (collOffset == 0)
            {
                collOffset++;
            }
            ExecStateImageAddToCell(ws, group.ExecState, row - 2, collOffset);
            rowOffset ++;
        }

        /// <summary>
        /// Appends the record count when there are records. For example, 12 records give "Events
        /// (12)". Without records, the plain caption is returned.
        /// </summary>
        public string LogGroupHeaderTextGet(JournalDescription group)
        {
            if (group.Data.Count > 0)
            {
                return $"{group.Caption} ({group.Data.Count})";
            }
            return group.Caption;
        }

        #endregion

        #region MeasurementData

        /// <summary>
        /// Writes a measurement grid with one row per data channel and one column per time point.
        /// In SaveSelected mode only the element whose Symbol equals the value stored under
        /// "&lt;selected node Symbol&gt;.UI.SelectedElement" in the device store is written. A
        /// missing device, store, selected node or stored value skips the page.
        /// </summary>
        private bool MeasDataSaveToExcel(IXLWorksheet ws, TreeNode trNode, PageDataBase pageDataBase, ref int rowOffset, int collOffset, List<TreeNodesAction> acts, AtNetDevice device)
        {
            if (pageDataBase is not MeasurementPageData pageData)
            {
                return false;
            }
            if (PageSaveToExcelType == PageSaveToExcelTypes.SaveSelected)
            {
                if (device == null)
                {
                    return false;
                }
                IKeyValueStore? store = device?.GetStore();
                if (store == null)
                {
                    return false;
                }
                TreeNode? storeNodeForState = device?.SelectedNode;
                if (storeNodeForState == null)
                {
                    return false;
                }
                string? keyName = store.Load(storeNodeForState.Symbol + ".UI.SelectedElement");
                if (keyName == null)
                {
                    return false;
                }
                if (trNode?.Symbol != keyName)
                {
                    return false;
                }
            }

            ActsExecute(acts, ref rowOffset);
            DtTable table = new DtTable()
            {
                Caption = DataTypeTextGet(pageData),
                Theme = TableTheme.Blue
            };
            table.AddColumnToTable("System.String", "colMeasChannels", Language.Resources.MeasData);

            (DateTime dateTimeStart, DateTime dateTimeEnd, DateTime dateTimePoint) = DateTimePointsGet(pageData);
            var portionFullData = PortionsGet(pageData);
            List<DateTime> DateTimes = [];
            List<Avalonia.Controls.Models.TreeDataGrid.IColumn<global::AdminTools.ViewModels.DevicePages.DataChannelSequence>> columns = GenerateDateColumns(
                pageData, DateTimes, ref dateTimeStart, ref dateTimeEnd, ref dateTimePoint);
            ObservableCollection<global::AdminTools.ViewModels.DevicePages.DataChannelSequence> source = [];
            DataFill(pageData, DateTimes, dateTimePoint, portionFullData, source);
            int columnsN = 0;
            foreach (var item in columns)
            {
                string colCaption;
                if (item.Header is string it)
                {
                    colCaption = it;
                }
                else
                {
                    colCaption = " ";
                }
                table.AddColumnToTable("System.String", $"dataColumn{columnsN++}", colCaption);
            }
            
            int columnNum = 0;
            // Cell colours are set on the sheet before the table is written. They assume the
            // caption and header take rows rowOffset and rowOffset+1, so data starts at
            // rowOffset+2.
            int row = rowOffset + 2;
            foreach (var item in source)
            {
                DataRow r = table.AddNewRow();
                columnNum = 0;
                r[columnNum++] = ExcelOp.CorrectCellString(item.Name);
                foreach (var certCol in columns)
                {
                    // A column without a DateTime tag has no data to look up and shows the
                    // absent-data text.
                    if (certCol.Tag is not DateTime dt)
                    {
                        r[columnNum] = ApsentDataTextGet();
                        columnNum++;
                        continue;
                    }
#pragma warning disable CS8602 // Dereference of a possibly null reference.
                    global::AdminTools.ViewModels.DevicePages.Data data = DataGet(dt, item);
#pragma warning restore CS8602 // Dereference of a possibly null reference.
                    if (data == null)
                    {
                        r[columnNum] = ApsentDataTextGet();
                        columnNum++;
                        continue;
                    }

                    // Missing or failed readings show the empty-data text instead of a value. The
                    // status colour is still applied to them below.
                    if (data.Status == MeasurementStatus.NoDataInDevice ||
                        data.Status == MeasurementStatus.Error ||
                        data.Status == MeasurementStatus.ConnectionError)
                    {
                        r[columnNum] = EmptyDataTextGet();
                    }
                    else
                    {
                        r[columnNum] = global::AdminTools.Panels.DevicePages.Pages.Measurement.MeasurementTableDataSource.MeasurementDataColumn.GetDataCellValueAsText(data, pageData, item);
                    }
                    XLColor color = StatusColorGet(data.Status);
                    if (color != null)
                    {
                        // columnNum counts from 0 at the channel-name column, so data column 1 is
                        // painted at collOffset + 2.
                        ws.Cell(row, collOffset + columnNum + 1).Style.Fill.BackgroundColor = color;
                    }
                    columnNum++;
                }
                row++;
            }
            ExcelOp.AddTable(ws, table, ref rowOffset, collOffset);
            SaveToExcelEntity = SaveToExcelEntities.Table;
            rowOffset ++;
            return true;
        }

        /// <summary>
        /// Writes a legend table listing each measurement status with its cell colour, using the
        /// same rowOffset + 2 placement for the colour as the grid.
        /// </summary>
        private void MeasDataStatusSaveToExcel(IXLWorksheet ws, ref int rowOffset, int collOffset)
        {
            DtTable table = new DtTable()
            {
                Caption = Language.Resources.DataStatuses,
                Theme = TableTheme.Blue
            };
            table.AddColumnToTable("System.String", "dataStatus", Language.Resources.Status);
            var itemsList = global::AdminTools.ViewModels.DevicePages.MeasurementDataPageViewModel.StatusesGet();

            int columnNum = 0;
            int row = rowOffset + 2;
            foreach (var item in itemsList)
            {
                DataRow r = table.AddNewRow();
                columnNum = 0;
                r[columnNum] = item.Text;
                XLColor color = StatusColorGet(item.Status);
                if (color != null)
                {
                    ws.Cell(row, collOffset + columnNum + 1).Style.Fill.BackgroundColor = color;
                }
                row++;
            }
            ExcelOp.AddTable(ws, table, ref rowOffset, collOffset);
            SaveToExcelEntity = SaveToExcelEntities.Table;
            rowOffset ++;
        }
        /// <summary>
        /// Returns null when the status has no colour code, and callers then leave the cell
        /// unpainted.
        /// </summary>
        private XLColor StatusColorGet(MeasurementStatus status)
        {
            string clrStr = MeasurementCellStatusColorsCodesGet(status);
            if (clrStr == "")
            {
                return null;
            }
            return XLColor.FromHtml(clrStr);
        }

        /// <summary>
        /// Integral data is labelled by period: Day and Month have captions, and any other period
        /// gets an empty caption, as does an unknown data type.
        /// </summary>
        private string DataTypeTextGet(MeasurementPageData pageData)
        {
            switch (pageData.DataType)
            {
                case "DT_CURRENT":
                    return Language.Resources.MeasDataTypeCurrent;
                case "DT_PARAMETERS":
                    return Language.Resources.MeasDataTypeParameters;
                case "DT_INTEGRAL":
                    return pageData.TimePeriodKind switch
                    {
                        MeasurementDateTimePeriodKind.Day => Language.Resources.MeasDataTypeEndDay,
                        MeasurementDateTimePeriodKind.Month => Language.Resources.MeasDataTypeEndMonth,
                        _ => ""
                    };
                case "DT_INTERVAL":
                    return Language.Resources.MeasDataTypeProfile;
                default:
                    return "";
            }
        }

        #endregion

        #region TariffScheduler

        /// <summary>
        /// Writes day, week and season profile tables. Without day profiles nothing is written and
        /// false is returned. Without week profiles only the day table is written, and false is
        /// returned, so the caller counts no step for it and goes on to its other writers.
        /// </summary>
        private bool TariffSchedulerSaveToExcel(IXLWorksheet ws, TreeNode trNode, PageDataBase pageDataBase, ref int rowOffset, int collOffset, List<TreeNodesAction> acts)
        {
            if (pageDataBase is not TariffSchedulerPageData pageData)
            {
                return false;
            }
            if (!IsTreeNodeChecked(trNode) && PageSaveToExcelType == PageSaveToExcelTypes.SaveSelected)
            {
                return false;
            }
            var dayProfilesList = DayProfileDataGet(pageData.Store.DayProfilesData);
            if (dayProfilesList.Count <= 0)
            {
                return false;
            }
            ActsExecute(acts, ref rowOffset);
            DayProfilesDataSaveToExcel(ws, dayProfilesList, ref rowOffset, collOffset);
            var weekProfilesList = WeekProfileDataGet(pageData.Store.WeekProfilesData);
            if (weekProfilesList.Count <= 0)
            {
                return false;
            }
            WeekProfilesDataSaveToExcel(ws, dayProfilesList, weekProfilesList, ref rowOffset, collOffset);
            SeasonProfilesDataSaveToExcel(ws, weekProfilesList, pageData.Store.SeasonProfilesData, ref rowOffset, collOffset);
            return true;
        }
        
        /// <summary>
        /// Writes one row per day profile, with 24 hour columns headed "00" to "23". Each hour is
        /// read from Datas under the keys "0" to "23".
        /// </summary>
        private bool DayProfilesDataSaveToExcel(IXLWorksheet ws, List<global::AdminTools.ViewModels.DevicePages.DayProfileData> dayProfilesList, ref int rowOffset, int collOffset)
        {
            DtTable table = new()
            {
                Caption = Language.Resources.DayProfile,
                Theme = TableTheme.Blue
            };
            table.AddColumnToTable("System.String", "colNum", "№");
            for (int i = 0; i < HoursInDay; i++)
            {
                table.AddColumnToTable("System.String", $"colHour{i}", i.ToString().PadLeft(2,'0') ?? "");
            }
            int columnNum = 0;
            int row = rowOffset + 2;
            foreach (var item in dayProfilesList)
            {
                DataRow r = table.AddNewRow();
                columnNum = 0;
                r[columnNum++] = item.DayId;

                for (int i = 0; i < HoursInDay; i++)
                {
                    // The hour slots are keyed by hour number as a string. A null tariff leaves
                    // the cell empty, so later tariffs keep their columns.
                    var value = item.Datas[i.ToString()].Tariff;
                    if (value == null)
                    {
                        columnNum++;
                        continue;
                    }
                    r[columnNum] = value;
                    // Each tariff cell is painted with the tariff's colour, using the same
                    // rowOffset + 2 row placement as the measurement grid.
                    ws.Cell(row, collOffset + columnNum + 1).Style.Fill.BackgroundColor = XLColor.FromHtml(TariffColorCodeGet(value));
                    columnNum++;
                }
                row++;
            }

            ExcelOp.AddTable(ws, table, ref rowOffset, collOffset);
            SaveToExcelEntity = SaveToExcelEntities.Table;
            rowOffset ++;
            return true;
        }

        private bool WeekProfilesDataSaveToExcel(IXLWorksheet ws, List<global::AdminTools.ViewModels.DevicePages.DayProfileData> dayProfilesList, List<global::AdminTools.ViewModels.DevicePages.WeekProfileData> weekProfilesList, ref int rowOffset, int collOffset)
        {
            DtTable table = new()
            {
                Caption = Language.Resources.WeekProfile,
                Theme = TableTheme.Blue
            };
            table.AddColumnToTable("System.String", "colNum", "№");
            // Columns run Monday to Sunday. Values 1 to 6 cast to Monday to Saturday, and 7 is
            // mapped to DayOfWeek.Sunday, whose numeric value is 0.
            for (int i = 1; i <= WeekDaysN; i++)
            {
                DayOfWeek day = i == WeekDaysN ? DayOfWeek.Sunday : (DayOfWeek)i;
                table.AddColumnToTable("System.String", $"colWeekDay{i}", DayOfWeekHeaderGet(day)?.ToString() ?? " ");
            }
            int columnNum = 0;
            foreach (var itemModel in weekProfilesList)
            {
                DataRow r = table.AddNewRow();
                columnNum = 0;
                r[columnNum++] = itemModel.Name;

                for (int i = 1; i <= WeekDaysN; i++)
                {
                    string colNameInItemModel = i.ToString();
                    // A day key that is missing or blank leaves the cell empty. Otherwise the text
                    // is parsed as a byte, so non-numeric text or a value above 255 makes
                    // Convert.ToByte throw. The DayId is written only if a day profile with that
                    // id exists.
                    if (itemModel.Datas.ContainsKey(colNameInItemModel))
                    {
                        if (!string.IsNullOrWhiteSpace(itemModel.Datas[colNameInItemModel]))
                        {
                            var dayProfile = dayProfilesList.FirstOrDefault(f => f.DayId == Convert.ToByte(itemModel.Datas[colNameInItemModel]));
                            if (dayProfile != null)
                            {
                                r[columnNum] = dayProfile.DayId;
                            }
                        }
                    }
                    columnNum++;
                }
            }

            ExcelOp.AddTable(ws, table, ref rowOffset, collOffset);
            SaveToExcelEntity = SaveToExcelEntities.Table;
            rowOffset ++;
            return true;
        }

        /// <summary>
        /// Writes one row per season: its name, its week profile name when that week profile
        /// exists, and its start date. An empty season list writes nothing.
        /// </summary>
        private bool SeasonProfilesDataSaveToExcel(IXLWorksheet ws, List<global::AdminTools.ViewModels.DevicePages.WeekProfileData> weekProfilesList, ObservableCollection<SeasonProfilesData> seasonProfilesData, ref int rowOffset, int collOffset)
        {
            DtTable table = new()
            {
                Caption = Language.Resources.SeasonProfile,
                Theme = TableTheme.Blue
            };
            var seasonProfiles = SeasonProfileDataGet(seasonProfilesData);
            if (seasonProfiles.Count <= 0)
            {
                return false;
            }
            table.AddColumnToTable("System.String", "colNum", "№");
            table.AddColumnToTable("System.String", "colName", Language.Resources.Name);
            table.AddColumnToTable("System.String", "colDateStart", Language.Resources.DateStart);
            int columnNum = 0;
            foreach (var itemModel in seasonProfiles)
            {
                DataRow r = table.AddNewRow();
                columnNum = 0;
                r[columnNum++] = itemModel.Name;
                var weekProfile = weekProfilesList.FirstOrDefault(f =>
                    f.Name == itemModel.WeekName);
                if (weekProfile != null)
                {
                    r[columnNum] = weekProfile.Name;
                }
                columnNum++;
                // The start date is formatted as day and abbreviated month, for example "01 Mar",
                // with month names taken from the current culture.
                r[columnNum++] = $"{itemModel.DateStart:dd MMM}";
            }

            ExcelOp.AddTable(ws, table, ref rowOffset, collOffset);
            SaveToExcelEntity = SaveToExcelEntities.Table;
            rowOffset ++;
            return true;
        }

        #endregion

    }
}
