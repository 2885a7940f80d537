using System.Net;
using Avalonia.Headless.XUnit;
using ClosedXML.Excel;
using MeterStandIn;
using MeterStandIn.Dlms;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.Excel;

namespace Plugins.Tests;

/// <summary>
/// The Excel plugin's page export in the program, against the DLMS meter stand-in.
/// </summary>
public class ExcelExportTests
{
    /// <summary>
    /// "Selected" with a data page chosen in the device's tree (a CE208's Current, read) saves that
    /// page's table.
    /// </summary>
    [AvaloniaFact]
    public async Task The_selected_data_page_saved_to_xlsx_holds_its_table()
    {
        using var meter = new DlmsMeterResponder();
        DlmsResponder.Fill(meter.Objects, "CE208");
        meter.Start(IPAddress.Loopback, 0);
        await using var host = await PluginsHost.Start("EXCEL_PLUGIN");
        var device = await host.AddCe208(meter.Port);
        device.SelectedNode = device.Nodes.SelectMany(x => x.Flatten).First(x => x.Symbol == "AT_LIB_NODE_CURRENT");
        await device.ReadCommand.ExecuteAsync(null);
        var data = (MeasurementPageData)device.SelectedPage!.Data!;
        Assert.True(await PluginsHost.Until(() => data.Store.Any(x => x.PhysType?.Symbol == "PHT_WAI")));
        host.SaveAs = Path.Combine(Path.GetTempPath(), $"selected-{Guid.NewGuid():N}.xlsx");
        try
        {
            // The plugin's page commands: save all, then save selected.
            var selected = host.Vm.Ports.TreeNodeTopLevelCommands.RegisteredCommands.OfType<CommandPageSaveToExcel>().ElementAt(1);
            await host.Vm.RunPluginCommand(selected, device.SelectedNode);

            Assert.True(await PluginsHost.Until(() => File.Exists(host.SaveAs)));
            using var book = new XLWorkbook(host.SaveAs);
            Assert.Contains(book.Worksheets.SelectMany(x => x.CellsUsed()).Select(x => x.GetString().Trim()), x => x.StartsWith(112.345.ToString()));
        }
        finally { File.Delete(host.SaveAs); }
    }
}
