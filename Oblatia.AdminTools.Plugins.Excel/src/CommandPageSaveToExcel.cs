/*
 * Adds a plugin command that saves a page for the chosen tree node to an Excel file, with captions
 * picked by the save type given to the constructor. InvokeAsync needs a TreeNode context. It
 * fetches the device list, asks for a save path with a default name from FileNameDefGet, and packs
 * node, path and devices into a tuple. That tuple goes to the shell's long-running operation,
 * where MyLongRunningOperation unpacks it and runs ExcelPageTables with a progress reporter bound
 * to the cancellation token. Cancellation is only logged, and other exceptions go to the common
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.AdminTools.Plugins.Excel.Language;

namespace Oblatia.AdminTools.Plugins.Excel;

public class CommandPageSaveToExcel : PluginCommandBase
{
  private readonly ExcelMain PluginMain;
  private PageSaveToExcelTypes PageSaveToExcelType;

  public IShell Shell => PluginMain.Shell;

  private ILogger Logger => PluginMain.Logger;

  public string Description { get; set; } = "";

  public CommandPageSaveToExcel(ExcelMain plugin, PageSaveToExcelTypes type) : base(plugin)
  {
    PluginMain = plugin;
    Icon = Main.SvgImageInBytesGet(Images.SavePageToExcel);
    PageSaveToExcelType = type;
    // This must come after the type is stored above, because the caption and description are
    // chosen from that type.
    SetCaptions();
  }

  public override async Task InvokeAsync(object? context, CancellationToken cancellationToken = default)
  {
    Logger.LogInformation(Resources.SaveNetTreeObjectsToExcel);

    try
    {
      if (context is not TreeNode tr)
        return;
      AtNetDevice? dev; string path;
      List<AtNetDevice>? devsList = await DevicesAndNodesGet(Main.Core);
      if (devsList == null || devsList.Count <= 0)
        return;
      dev = null;
      // The default file name gets a device prefix only when exactly one device is listed; with
      // several devices dev stays null and the name starts with the node caption.
      if (devsList.Count == 1)
        dev = devsList[0];
      // Диалог выбора файла для сохранения
      path = await ExcelNetTree.SaveToExcelFilePathGetAndCheck(FileNameDefGet(tr, dev));
      if (path == "") return; // Отказ от сохранения
      // Блокировка длительным выполнением повторный запуск 
      await Shell.RunLongRunningOperation((updateProgressDelegate, o) =>
        MyLongRunningOperation(updateProgressDelegate, o, (context, path, devsList)));
    }
    catch (Exception exception)
    {
      // Cancellation from the path dialog or the long operation ends with a log entry instead of
      // going to the common error handler.
      if (exception is OperationCanceledException)
      {
        Logger.LogInformation("Operation cancelled.");
        return;
      }

      Main.ExceptionCommonProc(exception);
    }
  }

  private async Task MyLongRunningOperation(UpdateProgressDelegate updateProgressDelegate, 
    CancellationToken cancellationToken, object? context)
  {
    // The context is the tuple packed in InvokeAsync, and the cast below throws if anything else
    // arrives.
    if (context == null) return;
    (object nodeObj, string path, List<AtNetDevice>? devsList) = ((object nodeObj, string path, List<AtNetDevice>? devsList))context;
    if (nodeObj is not TreeNode sourceNode) return;
    // The export is skipped when Main.Core is null.
    if (Main.Core is not { } core) return;
    Progress progress = new(updateProgressDelegate, Resources.SavingToExcel, cancellationToken);
    ExcelPageTables excelSavePageTables = new ExcelPageTables(progress, Main.Core, PageSaveToExcelType); 
    await excelSavePageTables.SaveToExcel( path, sourceNode, devsList);
    // This throws OperationCanceledException if the token was cancelled by the time the export
    // finished.
    await Task.Delay(1, cancellationToken);
  }
  
  /// <summary>
  /// Установка заголовка и описания в зависимости от типа сохранения
  /// </summary>
  internal void SetCaptions()
  {
    // Any other type leaves Caption and Description unchanged.
    switch(PageSaveToExcelType)
    {
      case PageSaveToExcelTypes.SaveAll:
        Caption = Resources.SaveAll;
        Description = Resources.SaveAllDescription;
        break;
      case PageSaveToExcelTypes.SaveSelected:
        Caption = Resources.SaveSelected;
        Description = Resources.SaveSelectedDescription;
        break;
    }
  }
  
  public static string FileNameDefGet(TreeNode? tr, AtNetDevice? dev)
  {
    string adrPref = "";
    if (dev != null)
      adrPref = ExcelPageTables.DeviceInfoInStringGet(dev); 
    string fPath = adrPref;
    if(tr != null)
      fPath = fPath + tr.Caption + " ";
    // The time uses hyphens rather than colons because Windows file names cannot contain colons;
    // the result reads prefix, node caption, space, then day.month.year hour-minute-second.
    fPath = fPath + DateTime.Now.ToString("dd.MM.yyyy HH-mm-ss");
    return fPath;
  }

  /// <summary>
  /// Получить списки устройств  
  /// Если данный список пуст - юзеру был выдан warning
  /// </summary>
  public async Task<List<AtNetDevice>?> DevicesAndNodesGet(AtCore? core)
  {
    // A null result means there was no core, so InvokeAsync ends without saving.
    if (core == null) return null;
    AtNet dn = await core.GetAtNet();
    return await global::AdminTools.Dialogs.Dialog.DevicesExchangeWarningShow(core.ApplicationState.SelectedDevice, dn);
  }
}
