/*
 * Exports the pages of one AtNetDevice to an Excel file, using the page type fixed at
 * construction. InvokeAsync checks the context and gets a file path, then starts a long-running
 * shell operation. It passes the device, the path and a one-item device list to
 * MyLongRunningOperation as a tuple. That method unpacks the tuple and saves through
 * ExcelPageTables with progress reporting. Cancellation is only logged; other exceptions go to
 * Main.ExceptionCommonProc.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Extensions.Logging;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.AdminTools.Plugins.Excel.Language;

namespace Oblatia.AdminTools.Plugins.Excel;

/// <summary>
/// Команда выгружает в ексель все страницы (данные, синхронизация, мониторинг) для переданного в контексте объекта (должен быть *AtNetDevice*).
/// </summary>
public class CommandDeviceTabsSaveToExcel
        : PluginCommandBase
{
    /// <summary>Команда выгружает в ексель все страницы (данные, синхронизация, мониторинг) для переданного в контексте объекта (должен быть *AtNetDevice*).</summary>
    public CommandDeviceTabsSaveToExcel(ExcelMain plugin, PageSaveToExcelTypes type) : base(plugin)
    {
        PluginMain = plugin;
        Icon = Main.SvgImageInBytesGet(Images.SavePageToExcel);
        PageSaveToExcelType = type;
        // Must run after PageSaveToExcelType is assigned, because the caption depends on it.
        SetCaptions();
    }//CommandDeviceTabsSaveToExcel

    private readonly ExcelMain PluginMain;
    
    private PageSaveToExcelTypes PageSaveToExcelType;

    /// <inheritdoc />
    public IShell Shell => PluginMain.Shell!;
    
    private ILogger Logger => PluginMain.Logger;

    /// <inheritdoc />
    public override async Task InvokeAsync(object context, CancellationToken cancellationToken = default)
    {
        Logger.LogInformation(Resources.SaveNetTreeObjectsToExcel);
        try
        {
            // Any context that is not an AtNetDevice ends the command silently.
            if (context is not AtNetDevice dev) return;

            string path = await ExcelNetTree.SaveToExcelFilePathGetAndCheck(CommandPageSaveToExcel.FileNameDefGet(null, dev));
            // An empty path ends the command before any export starts.
            if (path == "") return;

            List<AtNetDevice> netDevices = new();  netDevices.Add(dev);

            // The shell supplies the progress delegate and cancellation token; the tuple travels
            // as the object context.
            await Shell.RunLongRunningOperation((updateProgressDelegate, g) =>
            {
                return MyLongRunningOperation(updateProgressDelegate, g, (context, path, netDevices));
            });
        }
        catch (Exception ex)
        {
            // Cancellation raised inside the long operation ends up here and is logged as
            // information, not as an error.
            if (ex is OperationCanceledException)
            {
                Logger.LogInformation("Operation cancelled.");
                return;
            }
            Main.ExceptionCommonProc(ex);
        }
    }//InvokeAsync

    /// <summary>Общий метод вызываемый с разными типами страниц</summary>
    private async Task MyLongRunningOperation(UpdateProgressDelegate updateProgressDelegate,
                    CancellationToken cancellationToken, Object? context)
    {
        if (context == null) return;
        (object contextObj, string path, List<AtNetDevice> netDev) = ((object, string, List<AtNetDevice>))context;
        if (contextObj is not AtNetDevice) return;
        // Without a core, nothing is saved.
        if (Main.Core == null) return;
        
        ExcelPageTables T = new ExcelPageTables(new Progress(updateProgressDelegate, Resources.SavingToExcel, cancellationToken),
            Main.Core, PageSaveToExcelType);
        await T.SaveToExcel(path, null, netDev); 

        // Throws OperationCanceledException if cancellation was requested by the time the save
        // finished.
        await Task.Delay(1, cancellationToken);
    }//MyLongRunningOperation

    /// <summary>Локализует надпись команды</summary>
    internal void SetCaptions()
    {
        // Only the All type sets a caption; other types keep the caption from the base class.
        if (PageSaveToExcelType == PageSaveToExcelTypes.All)  Caption = Resources.SaveAllDeviceTabs;//таблица (data, sync, monitoring);
    }//SetCaptions
}//class CommandDeviceTabsSaveToExcel
