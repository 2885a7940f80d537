/*
 * Exports the devices of network groups to an .xlsx sheet and imports devices, communication
 * channels and protocols back from one. Export turns each device into one DataTable row of 16
 * cells in ColTypes order. Selected parameters get their own columns, and all other parameters are
 * packed into "Caption:Value|Caption:Value" text. Import opens the first sheet, matches row-1
 * headers to ColTypes by their localized descriptions, and reads each row into a DeviceData. It
 * then creates or updates groups, devices, channels and protocols through AtCore, and writes
 * results and per-cell notes back into the workbook after saving a reserve copy. Progress is
 * advanced throughout, and a true result from Increase stops the work.
 */
using System.Collections.ObjectModel;
using System.Data;
using Avalonia.Platform.Storage;
using ClosedXML.Excel;
using Oblatia.AdminTools.Core;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.Excel.Language;
using Oblatia.AdminTools.Shared;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Plugins.Excel
{
	/// <summary>
	/// Holds the Progress and AtCore passed to the constructor. Its methods use them for both
	/// directions, export (NetObjectsSaveToExcel) and import (NetObjectsLoadFromExcel), while the
	/// nested types carry the column mapping and per-row import state.
	/// </summary>
	public class ExcelNetTree
	{
		/// <summary>
		/// Each value is both a sheet column position on export and an index into DeviceParamData
		/// and NetDeviceColumnsDescGet. N is the column count (16), and it also works as a "no
		/// column" marker for errors that belong to the row as a whole.
		/// </summary>
		public enum ColTypes
		{
			CommChanName = 0,
			CommChanType = 1,
			CommChanIpAddr = 2,
			CommChanPort = 3,
			ProtocolName = 4,
			ProtocolType = 5,
			ProtocolAddr = 6,
			ProtocolPass = 7,
			ProtocolTimeOut = 8,
			GroupName = 9,
			SerialNumber = 10,
			DeviceType = 11,
			NetDeviceCaption = 12,
			Version = 13,
			CommChanOtherPars = 14,
			ProtocolOtherPars = 15,
			N = 16
		}

		/// <summary>
		/// One cell of an imported row. CheckedFl is true only when the sheet has a header column
		/// for this ColTypes, so an empty Data with CheckedFl false means "column absent" rather
		/// than "cell empty".
		/// </summary>
		public class ParamData
		{
			public bool CheckedFl = false;
			public string Data = "";
		}

		public class ColTypeError
		{
			public ColTypes ColType = ColTypes.N;
			public string Desc = "";
		}

		/// <summary>
		/// Import state for one sheet row: the 16 cell values, the action text written to the
		/// result column, free-text notes in ImportReport, and errors tied to specific columns.
		/// </summary>
		public class DeviceData
		{
			/// <summary>
			/// Sized by ColTypes.N, so it can be indexed directly by (byte)ColTypes.
			/// </summary>
			public ParamData[] DeviceParamData = new ParamData[(byte)(ColTypes.N)];
			public string ImportReport = "";
			public string ImportAction = "";
			public List<ColTypeError> ErrColumnTypes = [];

			public DeviceData()
			{
				for (int i = 0; i < (byte)(ColTypes.N); i++)
				{
					DeviceParamData[i] = new ParamData();
					DeviceParamData[i].CheckedFl = false;
				}
			}
		}

		/// <summary>
		/// ListNum and FirstRowNum are 1-based, as ClosedXML expects. With FirstRowNum 1 the header
		/// row itself is read as the first DeviceData, and later steps skip that entry.
		/// </summary>
		public class ExcelImportSettings
		{
			public int ListNum = 1;
			public int FirstRowNum = 1;
			public int RowsMaxN = 10000;
			/// <summary>
			/// Filled by CheckAndGetAssocationSettings with one entry per header that was found. An
			/// empty list aborts the import.
			/// </summary>
			public List<ColumnTranslateSettings> ColumnSett = [];
		}

		/// <summary>
		/// Links a ColTypes to the zero-based sheet column where its header was found. Cell access
		/// adds 1 to ColumnIndex.
		/// </summary>
		public class ColumnTranslateSettings(string name, ColTypes columnType, int index)
		{
			public string ColumnName = name;
			public int ColumnIndex = index;
			public ColTypes ColumnType = columnType;
		}

		/// <summary>
		/// Links a parameter Symbol inside a channel's or protocol's settings to the ColTypes
		/// column that shows it on its own.
		/// </summary>
		private class SpecTag
		{
			public string Tag = "";
			public ColTypes ColType = ColTypes.N;
		}

		/// <summary>
		/// Separators of the flattened text. ";" joins the values of one parameter, "|" joins
		/// parameters, and ":" splits a caption from its value, e.g. "Speed:9600|Mode:1;2".
		/// </summary>
		private const string ParValuesDevider = ";";
		private const string ParsDevider = "|";
		private const string ParsKeyValueDevider = ":";
		
		private Progress ProgressObj;
		
		private AtCore Core;

		/// <summary>
		/// The order here must match the ColTypes order after CommChanType, because
		/// NetDeviceSaveToExcel writes these cells by position (IpAddr then Port).
		/// </summary>
		private SpecTag[] CommChannelParsSpecialTags =
		[
			new SpecTag { Tag = "CHAN_TYPE_TCP_OP_IP_ADDRESS", ColType = ColTypes.CommChanIpAddr },
			new SpecTag { Tag = "CHAN_TYPE_TCP_OP_IP_PORT", ColType = ColTypes.CommChanPort }
		];

		/// <summary>
		/// Written by position after ProtocolType, in this order: Addr, Pass, TimeOut. Any tag
		/// listed here is left out of the ProtocolOtherPars text.
		/// </summary>
		private SpecTag[] ProtocolParsSpecialTags =
		[
			new SpecTag { Tag = "DLMS_PHYSICAL_SERVER", ColType = ColTypes.ProtocolAddr },
			new SpecTag { Tag = "DLMS_PASSWORD", ColType = ColTypes.ProtocolPass },
			new SpecTag { Tag = "DLMS_WAIT_TIME", ColType = ColTypes.ProtocolTimeOut }
		];

		/// <summary>
		/// The single file type offered by both the save and the open pickers.
		/// </summary>
		private static readonly FilePickerFileType XlsxFilePickerFileType = new("All xlsx")
		{
			Patterns = ["*.xlsx"],
			AppleUniformTypeIdentifiers = ["public.xlsx"],
			MimeTypes = ["xlsx/*"]
		};

		/// <summary>
		/// The returned array is indexed by ColTypes. It gives the export headers, the header text
		/// that import looks for in row 1, and the column names used in error messages.
		/// </summary>
		private string[] NetDeviceColumnsDescGet()
		{
			string[] names =
			[
				Resources.CommChanName,
				Resources.CommChanType,
				Resources.CommChanIpAddr, 
				Resources.CommChanPort,
				Resources.ProtocolName, 
				Resources.ProtocolType,
				Resources.ProtocolAddr,
				Resources.ProtocolPass,
				Resources.ProtocolTimeOut,
				Resources.GroupName,
				Resources.SerialNumber,
				Resources.DeviceType,
				Resources.NetDeviceCaption,
				Resources.DeviceVersion,
				Resources.CommChanOtherPars,
				Resources.ProtocolOtherPars
			];

			return names;
		}

		public ExcelNetTree(Progress progress, AtCore core)
		{
			ProgressObj = progress;
			Core = core;
		}

		/// <summary>
		/// Returns "" when the dialog is cancelled, the file is locked, or an exception occurs.
		/// Callers treat "" as "do not export".
		/// </summary>
		public static async Task<string> SaveToExcelFilePathGetAndCheck(string suggestFileName)
		{
			try
			{
				string filePath = await SaveToExcelFilePathGet(suggestFileName);
					
				if (filePath == "")
				{
					return "";
				}
				// An existing file that cannot be opened for writing is reported to the user
				// instead of being overwritten.
				if (IsFileInUse(filePath))
				{
					Main.ShowMessageWindow(Resources.ErrFileIsBusy, MessageType.Warn);
					return "";
				}

				return filePath;
			}
			catch (Exception exception)
			{
				Main.ExceptionCommonProc(exception);
			}

			return "";
		}
		
		/// <summary>
		/// Routes any exception from the export to the common handler, so the caller never sees
		/// one.
		/// </summary>
		public void NetObjectsSaveToExcel(ObservableCollection<AtNetObject> netObjList, string filePath)
		{
			try
			{
				NetObjectSaveToExcel_(netObjList, filePath);
			}
			catch (Exception exception)
			{
				Main.ExceptionCommonProc(exception);
			}
		}
		
		private void NetObjectSaveToExcel_(ObservableCollection<AtNetObject>? netObjList, string filePath)
		{
			if (netObjList == null)
			{
				return;
			}
			
			// Column names are "col0".."col15", and each column is described by its header from
			// NetDeviceColumnsDescGet.
			var colNames = NetDeviceColumnsDescGet();
			DataTable dt = new();
			for (int i = 0; i < colNames.Length; i++)
			{
				DtTable.AddColumnToTable(dt, "System.String", "col" + i, colNames[i]); //Колонки таблицы с описанием
			}
			
			// Kept as a double so that the progress step below can be fractional.
			var rowCount = 0d;
			foreach (var netObj in netObjList)
			{
				rowCount += netObj.NetDevices.Count;
			}

			if (rowCount == 0)
			{
				Main.ThrowErr(Resources.ErrNoDevicesToSaveToExcel, "_APPLICATION CONTROL EXCEPTION_");
				return;
			}

			// The first unit of progress. A true result from Increase cancels the export before
			// any rows are built.
			if (ProgressObj.Increase(1, null, null))
			{
				return;
			}

			// Spreads the remaining progress evenly over the rows. With ValCur 1 and 40 devices,
			// each row adds (100 - 1) / 40 = 2.475.
			var step = (100 - ProgressObj.ValCur) / rowCount;
			foreach (var netObj in netObjList)
			{
				NetObjectSaveToExcel(netObj, dt, step);
			}
			
			XLWorkbook wb = new ();
			// Sheet columns are widened to fit their contents before saving.
			wb.Worksheets.Add(dt, "TCP_DLMS").Columns().AdjustToContents();
			try
			{
				// A save failure is reported as a directory access error, and SetMax is then
				// skipped.
				wb.SaveAs(filePath);
			}
			catch (Exception exception)
			{
				Main.ThrowErr(Resources.ErrDirectoryAccess, "_APPLICATION CONTROL EXCEPTION_");
				return;
			}
			
			ProgressObj.SetMax();
		}
		
		/// <summary>
		/// Adds one row per device of the group, advancing progress by step per row. It stops early
		/// when Increase returns true, which leaves the remaining devices of this group unwritten.
		/// </summary>
		public void NetObjectSaveToExcel(AtNetObject netObj, DataTable dt, double step)
		{
			for (int i = 0; i < netObj.NetDevices.Count; i++)
			{
				dt.Rows.Add();
				// dt.Rows[^1] is the empty row added just above.
				NetDeviceSaveToExcel(netObj, netObj.NetDevices[i], (DataRow)dt.Rows[^1]);
				if (ProgressObj.Increase(step))
				{
					break;
				}
			}
		}
		
		/// <summary>
		/// Fills the cells strictly by position, so i must end at 15 (ColTypes.ProtocolOtherPars).
		/// The special-tag arrays therefore set how many parameter cells follow each type cell. A
		/// device with no channel or protocol gets null or "" in those cells.
		/// </summary>
		public void NetDeviceSaveToExcel(AtNetObject netObj, AtNetDevice dev, DataRow row)
		{
			int i = 0;
			Parameter? par = null;
			
			row[i++] = ((NetDirectoryLib?)dev.CommChannel)?.Caption; //Наименование КС
			row[i++] = ((NetDirectoryLib?)dev.CommChannel)?.Data?.DirectoryLibFs.TagDesc; //Тип канала
			foreach (var specTag in CommChannelParsSpecialTags)
			{
				// Formats the parameter's values with ParValsGet, so TimeSpan values appear as
				// whole seconds.
				row[i++] = ParameterValueByTagGet(specTag.Tag, ((NetDirectoryLib?)dev.CommChannel)?.Data, out par);//Параметры КС
			}

			row[i++] = ((NetDirectoryLib?)dev.Protocol)?.Caption; //Наименование протокола
			row[i++] = ((NetDirectoryLib?)dev.Protocol)?.Data?.DirectoryLibFs.TagDesc; //Тип протокола
			foreach (var specTag in ProtocolParsSpecialTags)
			{
				row[i++] = ParameterValueByTagGet(specTag.Tag, ((NetDirectoryLib?)dev.Protocol)?.Data, out par);//Параметры протокола
			}
			
			row[i++] = netObj.Caption; //Наименовние группы
			row[i++] = dev.SerialNumber; //Серийный номер
			// This caption is what import compares against DeviceLibraryFs.Caption to find the
			// device type again.
			row[i++] = ((AtLibraryFs)dev.Data.DeviceVersion.DeviceLibrary).Caption; //Тип устройства
			row[i++] = dev.Caption; //Наименовние устройства
			row[i++] = dev.Data.DeviceVersion.Symbol; //Версия устройства
			// The remaining channel parameters, in "Caption:Value|..." form, which
			// DirectoryLibOtherParsSet can read back.
			row[i++] = DirectoryLibOtherParametersGet(((NetDirectoryLib?)dev.CommChannel)?.Data, CommChannelParsSpecialTags);//Другие Параметры КС
			row[i] = DirectoryLibOtherParametersGet(((NetDirectoryLib?)dev.Protocol)?.Data, ProtocolParsSpecialTags); //Другие Параметры протокола
		}

		/// <summary>
		/// Returns "" when no file is chosen. If the picker throws, the error is reported and "" is
		/// still returned.
		/// </summary>
		public static async Task<string> LoadFromExcelFilePathGetAndCheck()
		{
			string filePath = "";
			try
			{
				filePath = await LoadFromExcelFilePathGet();
			}
			catch
			{
				Main.ThrowErr(Resources.ErrFileIsBusy, "_APPLICATION CONTROL EXCEPTION_");
			}

			return filePath;
		}
		
		/// <summary>
		/// An async void method, so this catch is the only place where import exceptions can be
		/// handled. The caller cannot await or observe them.
		/// </summary>
		public async void NetObjectsLoadFromExcel(AtNetObject netObject, AtNet net, string filePath)
		{
			try
			{
				await NetObjectLoadFromExcel_(netObject, filePath, net);
			}
			catch (Exception exception)
			{
				Main.ExceptionCommonProc(exception);
			}
		}

		/// <summary>
		/// Steps run in this order: open the workbook, take the sheet, map the headers, read the
		/// rows, save the reserve copy, create or update objects, write the results, save. A
		/// failure before the reserve copy leaves the network and the file unchanged.
		/// </summary>
		private async Task NetObjectLoadFromExcel_(AtNetObject netObject, string filePath, AtNet net)
		{
			XLWorkbook? workBook = null;
			try
			{
				workBook = new XLWorkbook(filePath);
			}
			catch
			{
				Main.ThrowErr(Resources.ErrFileIsBusy, "_APPLICATION CONTROL EXCEPTION_");
			}

			if (workBook == null)
			{
				Main.ThrowErr(Resources.ErrFileIsBusy, "_APPLICATION CONTROL EXCEPTION_");
				return;
			}

			if (ProgressObj.Increase(1))
			{
				return;
			}

			ExcelImportSettings importSetts = new ExcelImportSettings();
			IXLWorksheet? workSheet = null;
			try
			{
				// ListNum is 1, so the first worksheet is read. An out-of-range index throws, and
				// that is reported here with the sheet number.
				workSheet = workBook.Worksheet(importSetts.ListNum);
			}
			catch
			{
				Main.ThrowErr(Resources.CANT_OPEN_EXCEL_FILE_LIST + ": " + importSetts.ListNum + ".",
					"_APPLICATION CONTROL EXCEPTION_");
				return;
			}

			if (workSheet == null)
			{
				Main.ThrowErr(Resources.ErrFileIsBusy, "_APPLICATION CONTROL EXCEPTION_");
				return;
			}

			if (ProgressObj.Increase(1))
			{
				return;
			}

			// The last used row bounds the read. A null result means the sheet holds no data.
			var rows = workSheet.LastRowUsed();
			if (rows == null)
			{
				Main.ThrowErr(Resources.SELECTED_FILE_IS_EMPTY, "_APPLICATION CONTROL EXCEPTION_");
				return;
			}
			
			// Header matching always looks at row 1. Columns whose headers are missing stay
			// unchecked in every DeviceData.
			CheckAndGetAssocationSettings(ref importSetts, workSheet);
			
			if (importSetts.ColumnSett.Count <= 0)
			{
				Main.ThrowErr(Resources.ErrNoNecessaryColumns, "_APPLICATION CONTROL EXCEPTION_");
				return;
			}

            // Caps the last row read at RowsMaxN rows counted from FirstRowNum, e.g. last used row
            // 12000 gives 10000.
            int rowFClmaxN = GetLastDataN(rows.RowNumber(), importSetts);
			
			List<DeviceData> devDataList = [];
			// The range includes FirstRowNum, so devDataList[0] holds the header texts and index i
			// maps to sheet row FirstRowNum + i.
			for (int i = importSetts.FirstRowNum; i <= rowFClmaxN; i++)
			{
				DeviceData devData = new DeviceData();
				
				foreach (var colTypeSet in importSetts.ColumnSett)
				{
					devData.DeviceParamData[(byte)colTypeSet.ColumnType].CheckedFl = true;
					// ColumnIndex is zero-based while ClosedXML cells are 1-based, hence the + 1.
					// Every cell value is kept as its string form.
					devData.DeviceParamData[(byte)colTypeSet.ColumnType].Data = workSheet.Cell(i, colTypeSet.ColumnIndex + 1).Value.ToString();
				}

				devDataList.Add(devData);
			}
			
			if (ProgressObj.Increase(1))
			{
				return;
			}

			try
			{
				// Saves the untouched workbook under a "_reserve" name before anything is written.
				// If that fails, no devices are created. String.Replace changes every ".xlsx" in
				// the path, not only the extension.
				workBook.SaveAs(filePath.Replace(".xlsx", "_reserve.xlsx"));
			}
			catch (Exception exception)
			{
				Main.ThrowErr(Resources.ErrReservCopyCreationError, "_APPLICATION CONTROL EXCEPTION_");
				return;
			}
			
			await DevicesAndChannelsCreate(devDataList, importSetts, netObject, workSheet, net);
			// Runs after the result column and notes have been written, so the widths include
			// them. The original path is then overwritten.
			workSheet.Columns().AdjustToContents();
			
			workBook.SaveAs(filePath);
			
			ProgressObj.SetMax();
			
			ImportResultsOutput(devDataList);
		}

		/// <summary>
		/// Counts rows by their final ImportAction text. The header entry never gets an action, so
		/// it falls in none of the three counts.
		/// </summary>
		private void ImportResultsOutput(List<DeviceData> devDataList)
		{
			var countAdd = devDataList.Where(x => x.ImportAction == Resources.DEVICE_IMPORT_ADD_NEW).Count();
			var countUpdate = devDataList.Where(x => x.ImportAction == Resources.DEVICE_IMPORT_PARAMS_REFRESH).Count();
			var countErr = devDataList.Where(x => x.ImportAction == Resources.DEVICE_IMPORT_ERR).Count();

			string message = "";
			if (countAdd > 0)
			{
				message += $"{Resources.LoadedSuccessfully}: {countAdd}\n";
			}
			if (countUpdate > 0)
			{
				message += $"{Resources.Updated}: {countUpdate}\n";
			}
			if (countErr > 0)
			{
				message += $"{Resources.NotLoaded}: {countErr}\n";
			}
			message += Resources.DetailedinformationIsIncludedinSourceFile;
			
			ExcelMain.NotificationSend(Resources.LoadingResults, message);
		}

		private async Task DevicesAndChannelsCreate(List<DeviceData> devDataList, ExcelImportSettings importSetts, AtNetObject netObject, IXLWorksheet workSheet, AtNet net)
		{
			// Without Main.Core nothing is imported, yet the caller still saves the file and
			// reports zero counts.
			if (Main.Core == null)
			{
				return;
			}
			
			var devLibsFs = Core.GetAllDeviceLibraryFs();
			var commChanLibsFs = Core.GetDirectoryLibraryFs(LibraryType.CommunicationChannel);
			var protLibsFs = Core.GetDirectoryLibraryFs(LibraryType.CommunicationProtocol);

			// Stays null until the first ImportResultAdd call finds or creates the result column.
			// It is then reused for every row through ref.
			IXLColumn? col = null;
			
			// The denominator includes the header entry, so the steps add up to a little less than
			// the remaining progress.
			var step = (100 - ProgressObj.ValCur) / devDataList.Count;
			// Starts at 1 to skip the header entry. Entry i is written to sheet row i +
			// FirstRowNum, e.g. i = 1 goes to row 2.
			for (int i = 1; i < devDataList.Count; i++)
			{
				var addRepResult = await AddNewDevice(devDataList[i], netObject, devLibsFs, commChanLibsFs, protLibsFs, net);
				// Called before the break check, so the row that caused a Break still gets its
				// result written.
				ImportResultAdd(workSheet, ref col, i + importSetts.FirstRowNum, devDataList[i], importSetts);
				if (ProgressObj.Increase(step) || addRepResult == AddNewDeviceResults.Break)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Finds the group named in GroupName, or creates it through AtCore when no group has that
		/// caption. A missing GroupName column is a row-level note. An empty cell is noted on that
		/// column. Both cases return null, which makes the row fail.
		/// </summary>
		private async Task<AtNetObject?> NetObjectCheck(DeviceData devData, AtNet net)
		{
			var devPars = devData.DeviceParamData;
			if (devPars[(byte)ColTypes.GroupName].CheckedFl == false)
			{
				ColTypeErrorAdd(devData, ColTypes.N, Resources.ErrGroupNameAbsent);
				return null;
			}
			if (devPars[(byte)ColTypes.GroupName].Data == "")
			{
				ColTypeErrorAdd(devData, ColTypes.GroupName, Resources.ErrGroupNameIsEmpty);
				return null;
			}

			if (net == null)
			{
				return null;
			}

			AtNetObject? netObj = net.Objects.FirstOrDefault(x => x.Caption == devPars[(byte)ColTypes.GroupName].Data);
			if (netObj != null)
			{
				return netObj;
			}

			netObj = await Core.AddAtNetObject(devPars[(byte)ColTypes.GroupName].Data);
			
			return netObj;
		}
		
		private enum AddNewDeviceResults
		{
			False,
			True,
			Break
		}
		
		/// <summary>
		/// ImportAction is set to the error text first, so every early return leaves the row marked
		/// as failed. Only a failed device creation returns Break, and that stops the whole import.
		/// Version problems are noted but do not stop the row, and the device is then matched or
		/// created with devVers null.
		/// </summary>
		private async Task<AddNewDeviceResults> AddNewDevice(DeviceData devData, AtNetObject? netObject, List<DeviceLibraryFs> libsFs,
			List<DirectoryLibraryFs> commChanLibsFs, List<DirectoryLibraryFs> protLibsFs, AtNet net)
		{
			var devPars = devData.DeviceParamData;
			devData.ImportAction = Resources.DEVICE_IMPORT_ERR;
			// A group passed by the caller takes precedence, and the GroupName column is consulted
			// only when it is null. The reassignment is local to this row.
			if (netObject == null)
			{
				netObject = await NetObjectCheck(devData, net);
			}
			if (netObject == null)
			{
				return AddNewDeviceResults.False;
			}
			if (devPars[(byte)ColTypes.DeviceType].CheckedFl == false)
			{
				// An absent DeviceType column only warns here. Its Data then stays "", so the next
				// check fails the row anyway.
				Main.ThrowWar(Resources.ERR_UNSELECTED_DEV_TYPE_CAP, "_APPLICATION WARNING EXCEPTION_");
			}
			if (devPars[(byte)ColTypes.DeviceType].Data == "")
			{
				ColTypeErrorAdd(devData, ColTypes.DeviceType, Resources.ErEmptyDeviceType);
				return AddNewDeviceResults.False;
			}
			
			var devLibFs = libsFs.FirstOrDefault(x => x.Caption == devPars[(byte)ColTypes.DeviceType].Data);
			if (devLibFs == null)
			{
				ColTypeErrorAdd(devData, ColTypes.DeviceType, Resources.ERR_DEVICE_TYPE);
				return AddNewDeviceResults.False;
			}
			
			string name = "";
			if (devPars[(byte)ColTypes.NetDeviceCaption].CheckedFl && devPars[(byte)ColTypes.NetDeviceCaption].Data != "")
			{
				name = devPars[(byte)ColTypes.NetDeviceCaption].Data;
			}
			else
			{
				// Without a caption cell, the device name is made unique among the group's
				// devices, based on the device type text.
				name = Utility.GetUniqueCaption(netObject.NetDevices, (x) => x.Caption, devPars[(byte)ColTypes.DeviceType].Data);
			}

			string? serialNumber = null;
			if (devPars[(byte)ColTypes.SerialNumber].CheckedFl)
			{
				serialNumber = devPars[(byte)ColTypes.SerialNumber].Data;
			}

			AtNetDevice? dev = null;
			DeviceVersion? devVers = null;
			if (devPars[(byte)ColTypes.Version].CheckedFl)
			{
				if (devPars[(byte)ColTypes.Version].Data == "")
				{
					ColTypeErrorAdd(devData, ColTypes.Version, Resources.ErEmptyDeviceVersion);
				}
				else
				{
					devVers = devLibFs.DevVersions.FirstOrDefault(x => x.Symbol == devPars[(byte)ColTypes.Version].Data);
					if (devVers == null)
					{
						ColTypeErrorAdd(devData, ColTypes.Version, Resources.ERR_DEVICE_TYPE_VERSION);
					}
				}
			}
			
			// Rows without a serial number never match an existing device, so each such row adds a
			// new device.
			dev = NetDeviceFind(netObject.NetDevices, serialNumber, devLibFs, devVers);
			if (dev == null)
			{
				dev = await Core.AddAtNetDeviceToAtNetObject(netObject, devLibFs, name, devVers, serialNumber);
				if (dev == null)
				{
					devData.ImportReport = Resources.ER_ADD_NEW_DEVICE;
					return AddNewDeviceResults.Break;
				}
				devData.ImportAction = Resources.DEVICE_IMPORT_ADD_NEW;
			}
			else
			{
				devData.ImportAction = Resources.DEVICE_IMPORT_PARAMS_REFRESH;
			}
			
			// The channel is processed before the protocol. Errors in either are added as notes
			// and leave ImportAction as add or refresh.
			await CommChannelAdd(devData, dev, commChanLibsFs);
			await ProtocolAdd(devData, dev, protLibsFs);
			return AddNewDeviceResults.True;
		}

		/// <summary>
		/// Nothing happens unless the CommChanType column exists. An existing channel with the same
		/// type and name is reused. Otherwise a new channel is created and assigned. The parameter
		/// step below then runs for new channels and for reused ones whose values differ, and the
		/// channel is saved only if some value was actually written.
		/// </summary>
		private async Task CommChannelAdd(DeviceData devData, AtNetDevice dev, List<DirectoryLibraryFs> commChanLibsFs)
		{
			var devPars = devData.DeviceParamData;
			if (!devPars[(byte)ColTypes.CommChanType].CheckedFl)
			{
				return;
			}

			var commChans = Core.AtNetCommChannelsGet();
			bool parsUpdateFl = false;
			var commChanSrch = CurDevCommChannelIsEqual(devData, dev, commChans, ref parsUpdateFl);
			if (commChanSrch == null)
			{
				var typeCaption = devPars[(byte)ColTypes.CommChanType].Data;
				var nameData = devPars[(byte)ColTypes.CommChanName];
				if (typeCaption == "")
				{
					ColTypeErrorAdd(devData, ColTypes.CommChanType, Resources.ErEmptyCommChan);
					return;
				}
				var commChanLib = commChanLibsFs.FirstOrDefault(x => x.TagDesc == typeCaption);
				if (commChanLib == null)
				{
					ColTypeErrorAdd(devData, ColTypes.CommChanType, Resources.ER_UNKNOWN_COMM_CHAN);
					return;
				}

				string name = "";
				if (nameData.CheckedFl && nameData.Data != "")
				{
					name = nameData.Data;
				}
				else
				{
					name = Utility.GetUniqueCaption(commChans, (x) => x.Caption, typeCaption);
				}
				commChanSrch = Core.AtNetCommChannelCreate(commChanLib, name);
				if (commChanSrch == null)
				{
					ColTypeErrorAdd(devData, ColTypes.N, Resources.ERR_ADD_COMM_CHAN);
					return;
				}
				dev.CommChannel = commChanSrch;
				await Core.AtNetDeviceUpdate(dev);
			}
			else
			{
				if (dev.CommChannel != commChanSrch)
				{
					dev.CommChannel = commChanSrch;
					await Core.AtNetDeviceUpdate(dev);
				}
				// A reused channel whose parameters already match the row needs no writes, so the
				// method returns here.
				if (!parsUpdateFl)
				{
					return;
				}
			}

			bool parsChangedFl = false;
			((NetDirectoryLib?)dev.CommChannel)?.Data?.SettingsPages?.Iter(x => x.SuspendFormUpdate = true);
			foreach (var specTag in CommChannelParsSpecialTags)
			{
				Parameter? par = null;
				if (DirectoryLibParSet(specTag.ColType, specTag.Tag, ((NetDirectoryLib?)dev.CommChannel)?.Data,
					    devData, out par))
				{
					parsChangedFl = true;
				}
			}
			// The "Caption:Value|..." column is applied after the dedicated columns, so a
			// parameter given in both places ends with the value from this column.
			if (DirectoryLibOtherParsSet(ColTypes.CommChanOtherPars, ((NetDirectoryLib?)dev.CommChannel)?.Data, devData))
			{
				parsChangedFl = true;
			}
			((NetDirectoryLib?)dev.CommChannel)?.Data?.SettingsPages?.Iter(x => x.SuspendFormUpdate = false);
			if (parsChangedFl)
			{
				await Core.AtNetCommChannelSaveChanges(dev.CommChannel);
			}
		}
		
		/// <summary>
		/// Follows the same path as CommChannelAdd, using the ProtocolType and ProtocolName columns
		/// and the protocol tag set.
		/// </summary>
		private async Task ProtocolAdd(DeviceData devData, AtNetDevice dev, List<DirectoryLibraryFs> protLibsFs)
		{
			var devPars = devData.DeviceParamData;
			if (devPars[(byte)ColTypes.ProtocolType].CheckedFl == false)
			{
				return;
			}

			var protocols = Core.AtNetProtocolsGet();
			bool parsUpdateFl = false;
			var protocolSrch = CurDevProtocolIsEqual(devData, dev, protocols, ref parsUpdateFl);
			if (protocolSrch == null)
			{
				var typeCaption = devPars[(byte)ColTypes.ProtocolType].Data;
				var nameData = devPars[(byte)ColTypes.ProtocolName];
				if (typeCaption == "")
				{
					ColTypeErrorAdd(devData, ColTypes.ProtocolType, Resources.ErEmptyProtocol);
					return;
				}
				var protLib = protLibsFs.FirstOrDefault(x => x.TagDesc == typeCaption);
				if (protLib == null)
				{
					ColTypeErrorAdd(devData, ColTypes.ProtocolType, Resources.ER_UNKNOWN_PROTOCOL);
					return;
				}

				string name = "";
				if (nameData.CheckedFl && nameData.Data != "")
				{
					name = nameData.Data;
				}
				else
				{
					name = Utility.GetUniqueCaption(protocols, (x) => x.Caption, typeCaption);
				}
				protocolSrch = Core.AtNetExchangeProtocolCreate(protLib, name);
				if (protocolSrch == null)
				{
					ColTypeErrorAdd(devData, ColTypes.N, Resources.ERR_ADD_PROTOCOL);
					return;
				}
				dev.Protocol = protocolSrch;
				await Core.AtNetDeviceUpdate(dev);
			}
			else
			{
				if (dev.Protocol != protocolSrch)
				{
					dev.Protocol = protocolSrch;
					await Core.AtNetDeviceUpdate(dev);
				}
				if (!parsUpdateFl)
				{
					return;
				}
			}
			
			bool parsChangedFl = false;
			((NetDirectoryLib?)dev.Protocol)?.Data?.SettingsPages?.Iter(x => x.SuspendFormUpdate = true);
			foreach (var specTag in ProtocolParsSpecialTags)
			{
				Parameter? par = null;
				if (DirectoryLibParSet(specTag.ColType, specTag.Tag, ((NetDirectoryLib?)dev.Protocol)?.Data,
					    devData, out par))
				{
					parsChangedFl = true;
					// When the physical server parameter really changes, its first value is also
					// copied to the device session's DestinationAddr, if a session exists.
					if (specTag.Tag == "DLMS_PHYSICAL_SERVER" && dev.Data.Session != null &&
					    par != null && par?.Values.Count >= 1)
					{
						var physServ = par?.Values[0]?.Value?.ToString();
						if (physServ != null)
						{
							dev.Data.Session.DestinationAddr = physServ;
						}
					}
				}
			}
			if (DirectoryLibOtherParsSet(ColTypes.ProtocolOtherPars, ((NetDirectoryLib?)dev.Protocol)?.Data, devData))
			{
				parsChangedFl = true;
			}
			((NetDirectoryLib?)dev.Protocol)?.Data?.SettingsPages?.Iter(x => x.SuspendFormUpdate = false);
			if (parsChangedFl)
			{
				await Core.AtNetExchangeProtocolSaveChanges(dev.Protocol);
			}
		}

		/// <summary>
		/// Returns null when the name column is absent or no channel has both the row's type and
		/// name. When a candidate has a special parameter that differs, the search stops at once
		/// and returns the first candidate. When all its special parameters match, the candidate is
		/// returned as soon as its other parameters also match. If every candidate is checked
		/// without that, updateParsFl is set and the first candidate is returned, so the caller
		/// rewrites its parameters.
		/// </summary>
		private AtNetCommChannel? CurDevCommChannelIsEqual(DeviceData devData, AtNetDevice dev, List<AtNetCommChannel> commChans, ref bool updateParsFl)
		{
			var typeCaption = devData.DeviceParamData[(byte)ColTypes.CommChanType].Data;
			var nameData = devData.DeviceParamData[(byte)ColTypes.CommChanName];
			
			if (nameData.CheckedFl == false)
			{
				return null;
			}
			
			var commChanSrchList = commChans.Where(x => x.Data?.DirectoryLibFs.TagDesc == typeCaption &&
			                                            x.Caption == nameData.Data).ToList();

			if (commChanSrchList == null || commChanSrchList.Count <= 0)
			{
				return null;
			}

			foreach (var commChanSrch in commChanSrchList)
			{
				bool parsEqualFl = false;

				foreach (var specTag in CommChannelParsSpecialTags)
				{
					if (DirectoryLibParIsEqual(specTag.ColType, specTag.Tag, commChanSrch.Data,
						    devData) == false)
					{
						parsEqualFl = true;
						break;
					}
				}
				if (parsEqualFl)
				{
					break;
				}
				// With equalityCheck true nothing is written, and true means at least one listed
				// parameter differs.
				if (DirectoryLibOtherParsSet(ColTypes.CommChanOtherPars, commChanSrch.Data,
					    devData, true) == false)
				{
					return commChanSrch;
				}
			}
			
			updateParsFl = true;
			return commChanSrchList[0];
		}

		/// <summary>
		/// Uses the same matching rules as CurDevCommChannelIsEqual, applied to protocols and the
		/// protocol columns.
		/// </summary>
		private IAtNetExchangeProtocol? CurDevProtocolIsEqual(DeviceData devData, AtNetDevice dev, List<IAtNetExchangeProtocol> protocols, ref bool updateParsFl)
		{
			var typeCaption = devData.DeviceParamData[(byte)ColTypes.ProtocolType].Data;
			var nameData = devData.DeviceParamData[(byte)ColTypes.ProtocolName];
			
			if (nameData.CheckedFl == false)
			{
				return null;
			}
			
			var protocolSrchList = protocols.Where(x => x.Data?.DirectoryLibFs.TagDesc == typeCaption &&
			                                         x.Caption == nameData.Data).ToList();
			
			if (protocolSrchList == null || protocolSrchList.Count <= 0)
			{
				return null;
			}

			foreach (var protocolSrch in protocolSrchList)
			{
				bool parsEqualFl = false;

				foreach (var specTag in ProtocolParsSpecialTags)
				{
					if (DirectoryLibParIsEqual(specTag.ColType, specTag.Tag, protocolSrch.Data,
						    devData) == false)
					{
						parsEqualFl = true;
						break;
					}
				}

				if (parsEqualFl)
				{
					break;
				}
				if (DirectoryLibOtherParsSet(ColTypes.ProtocolOtherPars, protocolSrch.Data,
					    devData, true) == false)
				{
					return protocolSrch;
				}
			}
			
			updateParsFl = true;
			return protocolSrchList[0];
		}
	
		/// <summary>
		/// An absent column counts as equal, so it never forces an update. A parameter missing from
		/// the settings counts as different. Otherwise the check compares the ParValsGet text with
		/// the cell text exactly.
		/// </summary>
		private bool DirectoryLibParIsEqual(ColTypes colType, string tag, DirectoryLibData? data, DeviceData devData)
		{
			var colData = devData.DeviceParamData[(byte)colType];
			if (colData.CheckedFl == false)
			{
				return true;
			}

			Parameter? par = null;
			var parVal = ParameterValueByTagGet(tag, data, out par);
			if (par == null)
			{
				return false;
			}
			
			if (parVal == colData.Data)
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Returns true only when ParValsSet actually assigned a value. An absent column, a missing
		/// parameter or identical text gives false without any change. Validation messages become a
		/// note on this column.
		/// </summary>
		private bool DirectoryLibParSet(ColTypes colType, string tag, DirectoryLibData? data, DeviceData devData, out Parameter? par)
		{
			var colData = devData.DeviceParamData[(byte)colType];
			if (colData.CheckedFl == false)
			{
				par = null;
				return false;
			}

			var parVal = ParameterValueByTagGet(tag, data, out par);
			if (par == null)
			{
				return false;
			}
			if (parVal == colData.Data)
			{
				return false;
			}
			
			List<string>? validationErrors = null;
			bool retrunVal = ParValsSet(colData.Data, par.Values, out validationErrors);
			if (validationErrors != null)
			{
				string errString = Resources.ParameterError + " ''" + NetDeviceColumnsDescGet()[((byte)colType)] + "'': ";
				foreach (var error in validationErrors)
				{
					errString += error + " "; 
				}
				ColTypeErrorAdd(devData, colType, errString);
			}

			return retrunVal;
		}

		/// <summary>
		/// Parses "Caption:Value|Caption:Value". Pieces without ":" and captions that match no
		/// parameter are skipped, and only the text between the first and second ":" is used as the
		/// value. Returns true if any value was written. In equalityCheck mode nothing is written,
		/// and the method returns true at the first difference.
		/// </summary>
		private bool DirectoryLibOtherParsSet(ColTypes colType, DirectoryLibData? data, DeviceData devData, bool equalityCheck = false)
		{
			var colData = devData.DeviceParamData[(byte)colType];
			if (colData.CheckedFl == false)
			{
				return false;
			}

			bool retrunVal = false;
			var pars = colData.Data.Split(ParsDevider);
			foreach (var parAsStr in pars)
			{
				var parAsPair = parAsStr.Split(ParsKeyValueDevider);
				if (parAsPair.Count() >= 2)
				{
					var par = ParameterByCaptionGet(parAsPair[0], data);
					if (par == null)
					{
						continue;
					}
					var parVal = ParValsGet(par.Values);
					if (parAsPair[1] != parVal)
					{
						if (equalityCheck)
						{
							return true;
						}
						List<string>? validationErrors = null;
						if (ParValsSet(parAsPair[1], par.Values, out validationErrors))
						{
							retrunVal = true;
						}
						if (validationErrors != null)
						{
							string errString = Resources.ParameterError + " ''" +
							                   NetDeviceColumnsDescGet()[((byte)colType)] + "''";
							bool firstFl = true; 
							foreach (var error in validationErrors)
							{
								if (error is null or "")
								{
									continue;
								}
								if (firstFl)
								{
									errString += ": ";
									firstFl = false;
								}
								errString += error + " "; 
							}
							ColTypeErrorAdd(devData, colType, errString);
						}
					}
				}
			}

			return retrunVal;
		}

		/// <summary>
		/// Walks every parameter of every group on every page. It joins those whose Symbol is not a
		/// special tag as "Caption:Value", separated by "|". Null data or null pages give "".
		/// </summary>
		private string DirectoryLibOtherParametersGet(DirectoryLibData? data, SpecTag[] specTags)
		{
			if (data == null)
			{
				return "";
			}

			if (data.SettingsPages == null)
			{
				return "";
			}

			string otherParams = "";
			for (int i = 0; i < data.SettingsPages.Count; i++)
			{
				for (int j = 0; j < data.SettingsPages[i].Groups.Count; j++)
				{
					foreach (var par in data.SettingsPages[i].Groups[j].Parameters)
					{
						var specTag = specTags.FirstOrDefault(x => x.Tag == par.Symbol);
						if (specTag == null)
						{
							if (otherParams != "")
							{
								otherParams += ParsDevider;
							}
							otherParams += par.Caption + ParsKeyValueDevider + ParValsGet(par.Values);
						}
					}
				}
			}
			
			return otherParams;
		}
		
		/// <summary>
		/// Takes, for each page, the first group parameter whose Symbol equals tag, and returns the
		/// first such hit across the pages. The result is null when nothing matches.
		/// </summary>
		private Parameter? ParameterByTagGet(string tag, DirectoryLibData? data)
		{
			if (data == null)
			{
				return null;
			}

			if (data.SettingsPages == null)
			{
				return null;
			}

			var srcGroup = data.SettingsPages.Select(p =>
			{
				var par = p.Groups.Select(g => g.Parameters.FirstOrDefault(f => f.Symbol == tag));
				if (par == null)
				{
					return null;
				}
				return par.FirstOrDefault(x => x != null);
			});
			if (srcGroup == null)
			{
				return null;
			}

			return srcGroup.FirstOrDefault(x => x != null);
		}
		
		/// <summary>
		/// Looks for the first parameter, over all pages and groups, whose Caption equals caption.
		/// Captions are compared exactly, so a caption typed differently in the sheet is skipped.
		/// </summary>
		private Parameter? ParameterByCaptionGet(string caption, DirectoryLibData? data)
		{
			if (data == null)
			{
				return null;
			}

			if (data.SettingsPages == null)
			{
				return null;
			}

			var srcGroup = data.SettingsPages.SelectMany(p => p.Groups).SelectMany(g => g.Parameters).FirstOrDefault(p => p.Caption == caption);
			
			return srcGroup;
		}
		
		/// <summary>
		/// par is always assigned, and it is null whenever "" is returned because the data, the
		/// pages or the parameter is missing.
		/// </summary>
		private string ParameterValueByTagGet(string tag, DirectoryLibData? data, out Parameter? par)
		{
			par = null;
			if (data == null)
			{
				return "";
			}

			if (data.SettingsPages == null)
			{
				return "";
			}

			par = ParameterByTagGet(tag, data);
			if (par == null)
			{
				return "";
			}
			
			return ParValsGet(par.Values);
		}

		/// <summary>
		/// Joins the non-null values with ";". TimeSpan values become whole or fractional seconds,
		/// e.g. "00:01:30" becomes "90". One TimeSpan value that fails to parse turns the whole
		/// result into "".
		/// </summary>
		private string ParValsGet(ObservableCollection<ParameterValue> vals)
		{
			string valsResult = "";
			for (int i = 0; i < vals.Count(); i++)
			{
				var val = vals[i].Value?.ToString();
				if (val != null)
				{
					if (valsResult != "")
					{
						valsResult += ParValuesDevider;
					}
					if (vals[i].Editor?.EditorValueType == EditorValueType.TimeSpan)
					{
						if(!TimeSpan.TryParse(vals[i].Value?.ToString(), out var timeToSec))
						{
							return "";
						}
						valsResult += timeToSec.TotalSeconds.ToString();
					}
					else
					{
						valsResult += val;
					}
				}
			}
			
			return valsResult;
		}
		
		/// <summary>
		/// Assigns the ";" parts to the parameter values by position. A part for a TimeSpan value
		/// must be an integer number of seconds, e.g. "90" is stored as "00:01:30", and any other
		/// text is skipped. A value is written only if IsValid accepts it. When there are more
		/// parts than values, false is returned at once, even though earlier values may already
		/// have been written. validationErrors holds the output of the last IsValid call.
		/// </summary>
		private bool ParValsSet(string valsData, ObservableCollection<ParameterValue> parVals, out List<string>? validationErrors)
		{
			validationErrors = null;
			bool retrunVal = false;
			var valsSplit = valsData.Split(ParValuesDevider);
			int parValIndex = 0;
			foreach (var val in valsSplit)
			{
				if (parValIndex >= parVals.Count)
				{
					return false;
				}
				string? parWritedVal = null;
				if (parVals[parValIndex]?.Editor?.EditorValueType == EditorValueType.TimeSpan)
				{
					if (int.TryParse(val, out var valToTimeSpan))
					{
						parWritedVal = TimeSpan.FromSeconds(valToTimeSpan).ToString();
					}
				}
				else
				{
					parWritedVal = val;
				}

				if (parWritedVal != null)
				{
					if (parVals[parValIndex].IsValid(parWritedVal, out validationErrors))
					{
						parVals[parValIndex].Value = parWritedVal;
						retrunVal = true;
					}
				}
				parValIndex++;
			}

			return retrunVal;
		}
		
		/// <summary>
		/// Returns "" when no storage provider is available or the dialog is cancelled, and
		/// otherwise the chosen local file path.
		/// </summary>
		public static async Task<string> SaveToExcelFilePathGet(string suggestFileName)
		{
			var storageProvider = Main.Shell?.GetStorageProvider();
			if (storageProvider == null)
			{
				return "";
			}
			
			var fileSaveResult = await storageProvider.SaveFilePickerAsync(new()
			{
				Title = Resources.SaveToExcel,
				DefaultExtension = "*.xlsx",
				SuggestedFileName = suggestFileName,
				FileTypeChoices = [
					XlsxFilePickerFileType
				]
			});

			if (fileSaveResult == null)
			{
				return "";
			}
			
			return fileSaveResult.Path.LocalPath;
		}
		
		/// <summary>
		/// Выбор файла "xlsx" для обмена данными.
		/// </summary>
		/// <returns>
		/// Возвращает полный путь к выбранному файлу или "".
		/// </returns>
		private static async Task<string> LoadFromExcelFilePathGet()
		{
			var storageProvider = Main.Shell?.GetStorageProvider();
			if (storageProvider == null)
			{
				return "";
			}
			
			var fileChoicheGroup = await storageProvider.OpenFilePickerAsync(new()
			{
				Title = Resources.LoadFromExcel,
				AllowMultiple = false,
				FileTypeFilter = [
					XlsxFilePickerFileType
				]
			});
			
			// An empty selection means the dialog was cancelled.
			if (fileChoicheGroup == null || fileChoicheGroup.Count() < 1)
			{
				return "";
			}

			return fileChoicheGroup[0].Path.LocalPath;
		}
		
		/// <summary>
		/// A missing file counts as free. Opening with FileMode.Open requests read-write access,
		/// and an IOException from that means some other process holds the file. Other exceptions,
		/// such as missing permission, pass on to the caller.
		/// </summary>
		public static bool IsFileInUse(string path)
		{
			if (!File.Exists(path))
			{
				return false;
			}
			
			FileStream stream = null;

			try
			{
				stream = new FileStream(path, FileMode.Open);
			}
			catch (IOException)
			{
				return true;
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}

			return false;
		}
		
		/// <summary>
		/// Returns the last row number to read. Example: FirstRowNum 1 and RowsMaxN 10000 with
		/// 12000 rows gives 12000 - 1 &gt;= 10000, so the result is 1 + 10000 - 1 = 10000.
		/// </summary>
		private int GetLastDataN(int rowsCount, ExcelImportSettings importSetts)
		{
			if (rowsCount == 0)
			{
				Main.ThrowErr(Resources.SELECTED_FILE_IS_EMPTY, "_APPLICATION CONTROL EXCEPTION_");
			}
			
			var rowNum = rowsCount;

			if (rowNum < importSetts.FirstRowNum)
			{
				Main.ThrowErr(Resources.NO_DATA_WITH_SELECTED_OPTIONS, "_APPLICATION CONTROL EXCEPTION_");
			}
			
			if (rowNum - importSetts.FirstRowNum >= importSetts.RowsMaxN)
			{
				rowNum = importSetts.FirstRowNum + importSetts.RowsMaxN - 1;
			}
			
			return rowNum;
		}
		
		/// <summary>
		/// For each ColTypes, in order, takes the first row-1 cell, from left to right, whose text
		/// equals its description. If a header appears twice, the later copy is ignored.
		/// ColumnIndex is stored zero-based.
		/// </summary>
		private void CheckAndGetAssocationSettings(ref ExcelImportSettings importSetts, IXLWorksheet? workSheet)
		{
			if (workSheet == null)
			{
				return;
			}
			
			var colNames = NetDeviceColumnsDescGet();
			
			var colCount = ColumnsCountGet(workSheet);

			for (int i = 0; i < colNames.Count(); i++)
			{
				for (int j = 0; j < colCount; j++)
				{
					if (workSheet.Cell(1, j + 1).Value.ToString() == colNames[i])
					{
						importSetts.ColumnSett.Add(new ExcelNetTree.ColumnTranslateSettings(colNames[i], (ColTypes)i, j));
						break;
					}
				}
			}
		}

		/// <summary>
		/// Колличество столбцов на листе.
		/// </summary>
		/// <param name="workSheet">
		/// Лист книги.
		/// </param>
		/// <returns>
		/// Колличество столбцов на листе.
		/// </returns>
		private int ColumnsCountGet(IXLWorksheet? workSheet)
		{
			if (workSheet == null)
			{
				return 0;
			}
			
			var col = workSheet.LastColumnUsed();
			if (col == null)
			{
				// On a sheet with no used column, the sheet's full column count is returned, so
				// header scans cover every column.
				return workSheet.ColumnCount();
			}
			
			return col.ColumnNumber();
		}
		
		/// <summary>
		/// Вывод результатов работы загрузки групп в библиотеку из Excel отдельным столбцом последнего импортируемого листа.
		/// </summary>
		/// <param name="workSheet">
		/// Лист Excel.
		/// </param>
		/// <param name="col">
		/// Колонка, в которой выводятся результаты. 
		/// </param>
		/// <param name="rowNum">
		/// Строка, в которой выводятся результаты.
		/// </param>
		/// <param name="devData">
		/// Данные по одной группе  (результаты работы).
		/// </param>
		/// <param name="importSetts">
		/// Настройки импорта данных.
		/// </param>
		private void ImportResultAdd(IXLWorksheet workSheet, ref IXLColumn? col, int rowNum, DeviceData devData, ExcelImportSettings importSetts)
		{
			if (col == null)
			{
				col = ImportResultColumnGet(workSheet);
				if (col == null)
				{
					return;
				}
			}

			// Row 1 holds the headers and never receives a result.
			if (rowNum == 1)
			{
				return;
			}
			
			// A failed row gets coral fill and the error text. A clean added or refreshed row gets
			// green. A row with notes gets yellow, plus the notes label and any report text.
			IXLCell cellN = col.Cell(rowNum);
			if (devData.ImportAction == Resources.DEVICE_IMPORT_ERR)
			{
				cellN.Value = devData.ImportAction;
				cellN.Style.Fill.BackgroundColor = XLColor.LightCoral;
				if (devData.ImportReport != "")
				{
					cellN.Value = cellN.Value + " " + devData.ImportReport;
				}
			}
			else
			{
				cellN.Value = devData.ImportAction;
				if (devData.ErrColumnTypes.Count == 0 && devData.ImportReport == "")
				{
					cellN.Style.Fill.BackgroundColor = XLColor.LightGreen;
				}
				else
				{
					cellN.Style.Fill.BackgroundColor = XLColor.LightYellow;
					if (devData.ErrColumnTypes.Count > 0)
					{
						cellN.Value = cellN.Value + " " + Resources.NotesExist;
					}
					if (devData.ImportReport != "")
					{
						cellN.Value = cellN.Value + " " + devData.ImportReport;
					}
				}
			}
			
			// Each column error colours the source cell and attaches the error as a cell comment.
			// Errors whose column is not mapped are left out.
			foreach (var err in devData.ErrColumnTypes)
			{
				var importColSett = importSetts.ColumnSett.FirstOrDefault(x => x.ColumnType == err.ColType);
				if (importColSett != null)
				{
					IXLCell cellErr = workSheet.Cell(rowNum, importColSett.ColumnIndex + 1);
					cellErr.Style.Fill.BackgroundColor = XLColor.LightCoral;
					cellErr.CreateComment().AddText(err.Desc);
				}
			}
		}
		
		/// <summary>
		/// Столбец в котором выводятся результаты работы.
		/// </summary>
		/// <param name="workSheet">
		/// Лист Excel.
		/// </param>
		/// <returns>
		/// Столбец в котором выводятся результаты работы.
		/// </returns>
		private IXLColumn? ImportResultColumnGet(IXLWorksheet workSheet)
		{
			// Runs only once per import, because the column is cached by the caller. It clears the
			// comments and fill of an earlier import before new ones are added.
			workSheet.DeleteComments();
			workSheet.Style.Fill.BackgroundColor = XLColor.NoColor;
			
			var colCount = ColumnsCountGet(workSheet);

			for (int i = 0; i < colCount; i++)
			{
				// A result column from an earlier import is reused instead of adding another.
				if (workSheet.Cell(1, i + 1).Value.ToString() == Resources.ImportResult)
				{
					return workSheet.Column(i + 1);
				}
			}

			var col = workSheet.LastColumnUsed();
			if (col == null)
			{
				return null;
			}
			var lastClmN = col.ColumnNumber();
			// Inserts the new column right after the last used one, so it does not overwrite data.
			var newCol = workSheet.Column(lastClmN).InsertColumnsAfter(1).FirstOrDefault();
			if (newCol == null)
			{
				return null;
			}

			newCol.Cell(1).Value = Resources.ImportResult;
			
			var tablesPage = workSheet.Tables;
			if (tablesPage == null) 
			{
				return newCol;
			}
			var curTable = tablesPage.FirstOrDefault();
			if (curTable == null) 
			{
				return newCol;
			}
			var firstRow = workSheet.FirstRowUsed();
			if (firstRow == null) 
			{
				return newCol;
			}
			var lastRow = workSheet.LastRowUsed();
			if (lastRow == null) 
			{
				return newCol;
			}
			var firstColumn = workSheet.FirstColumnUsed();
			if (firstColumn == null) 
			{
				return newCol;
			}
			var lastColumn = workSheet.LastColumnUsed();
			if (lastColumn == null) 
			{
				return newCol;
			}
			// Widens the sheet's first table to the whole used range, so the new column becomes
			// part of that table.
			var range = workSheet.Range(firstRow.RowNumber(), firstColumn.ColumnNumber(), lastRow.RowNumber(),lastColumn.ColumnNumber());
			curTable.Resize(range);

			return newCol;
		}

		/// <summary>
		/// ColTypes.N sends the message to the row-level ImportReport, where messages are joined by
		/// spaces. Any other type becomes an error on that column, shown as a cell comment.
		/// </summary>
		private void ColTypeErrorAdd(DeviceData devData, ColTypes colType, string errDesc)
		{
			if (colType != ColTypes.N)
			{
				devData.ErrColumnTypes.Add(new() {ColType = colType, Desc = errDesc});
			}
			else
			{
				if (devData.ImportReport != "")
				{
					devData.ImportReport += " ";
				}
				devData.ImportReport += errDesc;
			}
		}
		
		/// <summary>
		/// A match needs the same serial number and the same device library. The version is
		/// compared only when one was given, so a row without a version matches whatever version
		/// the device has.
		/// </summary>
		private AtNetDevice? NetDeviceFind(List<AtNetDevice> devList, string? serialNum, DeviceLibraryFs devLibFs, DeviceVersion? devVer)
		{
			if (serialNum == null || serialNum == "")
			{
				return null;
			}
			
			for (int i = 0; i < devList.Count; i++)
			{
				if (devList[i].SerialNumber == serialNum && devList[i].Data.DeviceVersion.DeviceLibrary == devLibFs)
				{
					if (devVer == null || devList[i].Data.DeviceVersion == devVer)
					{
						return devList[i];
					}
				}
			}
			
			return null;
		}
	}
}
