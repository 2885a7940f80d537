using ClosedXML.Excel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.Excel;
using Oblatia.AdminTools.Plugins.PushListener.Converters;
using Oblatia.AdminTools.Plugins.PushListener.Helpers;
using Oblatia.AdminTools.Plugins.PushListener.Models;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;
using Confirm = Oblatia.AdminTools.Plugins.PushListener.ConfirmBuilder.confirmBuilder;

namespace Plugins.Tests;

/// <summary>The rules the two plugins' jobs rest on.</summary>
public class RulesTests
{
    [Fact]
    public void The_hdlc_confirmation_carries_the_addresses_and_both_checksums_over_what_precedes_them()
    {
        var frame = Confirm.BuildHdlcFrame([0x10, 1, 2, 3, 4], 0x10, 0x100, 0x13);

        // The 0x7E flag opens and closes the frame. The byte at index 2 counts every byte but the
        // two flags.
        Assert.Equal(0x7E, frame[0]);
        Assert.Equal(0x7E, frame[^1]);
        Assert.Equal(frame.Length - 2, frame[2]);
        Assert.Equal(new byte[] { 0x21, 0x04, 0x01, 0x13 }, frame[3..7]);
        // The header checksum covers bytes 1 to 6. The frame checksum covers everything from byte
        // 1 up to itself, the payload included.
        Assert.Equal(Crc(frame[1..7]), frame[7..9]);
        Assert.Equal(Crc(frame[1..^3]), frame[^3..^1]);
        Assert.Equal(new byte[] { 0xE6, 0xE6, 0x00, 0x10, 1, 2, 3, 4 }, frame[9..^3]);
    }

    [Fact]
    public void The_wrapper_confirmation_goes_from_the_listeners_port_to_the_meters()
    {
        Assert.Equal(new byte[] { 0, 1, 0, 1, 0, 0x10, 0, 2, 0xAA, 0xBB }, Confirm.BuildWrapperFrame([0xAA, 0xBB], 1, 0x10));
    }

    [Fact]
    public void Pushes_that_come_in_one_read_are_split_into_their_frames()
    {
        // Two 9-byte frames sit back to back in one buffer, so the split falls at index 9.
        byte[] wrapper = [0, 1, 0, 1, 0, 0x10, 0, 1, 0x0F, 0, 1, 0, 1, 0, 0x10, 0, 1, 0x0E];
        Assert.Equal([wrapper[..9], wrapper[9..]], SplitFramesHelper.SplitWrapperFrames(wrapper));

        // The flag closing one frame is followed by the flag opening the next. The lone trailing
        // 0x7E gives no frame.
        byte[] hdlc = [0x7E, 0xA0, 0x05, 0x7E, 0x7E, 0x01, 0x7E, 0x7E];
        Assert.Equal([hdlc[..4], hdlc[4..7]], SplitFramesHelper.SplitHdlcFrames(hdlc));
    }

    [Fact]
    public void The_last_log_entry_of_a_push_is_named_by_its_journal_and_event_or_by_their_codes()
    {
        // A known journal code gets a name, while an unknown code comes back unchanged.
        Assert.NotEqual("0.0.99.98.4.255", EventJournalConverter.GetJournalName("0.0.99.98.4.255"));
        Assert.Equal("1.2.3.4.5.255", EventJournalConverter.GetJournalName("1.2.3.4.5.255"));
        Assert.NotEqual("1", EventJournalConverter.GetEventDescription("0.0.99.98.4.255", "01"));
        // An event code with no name comes back as its hex value in decimal, so 0x1C gives 28.
        // Text that is not hex comes back as it is.
        Assert.Equal("28", EventJournalConverter.GetEventDescription("0.0.99.98.4.255", "1C"));
        Assert.Equal("zz", EventJournalConverter.GetEventDescription("0.0.99.98.4.255", "zz"));
    }

    [Fact]
    public void Sheet_names_are_made_legal_and_unique_within_the_workbook()
    {
        using var book = new XLWorkbook();
        foreach (var caption in new[] { "A/B:C", "Data", "Data", "Data" })
            book.Worksheets.Add(ExcelOp.WorksheetCaptionGet(book, caption));

        // '/' becomes '-' and ':' becomes a space. Repeated names are numbered from 1.
        Assert.Equal(["A-B C", "Data", "Data (1)", "Data (2)"], book.Worksheets.Select(x => x.Name));
        // Names are cut to 31 characters, the Excel sheet-name limit.
        Assert.Equal(31, ExcelOp.WorksheetCaptionGet(book, new string('x', 40)).Length);
    }

    [Fact]
    public async Task A_measurement_the_device_has_no_data_for_is_saved_as_the_empty_text_with_its_status_colour()
    {
        var time = new DateTimeOffset(2024, 3, 5, 14, 0, 0, TimeSpan.Zero);
        var page = new MeasurementPageData { DataType = "DT_CURRENT", Fraction = 1 };
        page.Store.Add(new MeasurementData { FixDt = time, Value = 5, PhysType = new MeasurementPhysType("PHT_WAI") { Caption = "Import" }, Status = MeasurementStatus.Normal });
        page.Store.Add(new MeasurementData { FixDt = time, Value = 7, PhysType = new MeasurementPhysType("PHT_WAE") { Caption = "Export" }, Status = MeasurementStatus.NoDataInDevice });
        var node = new TreeNode { Symbol = "CURRENT", Caption = "Current", PageObj = new Page { Data = page } };
        var device = new Device(node);
        var path = Path.Combine(Path.GetTempPath(), $"rules-{Guid.NewGuid():N}.xlsx");
        try
        {
            await new ExcelPageTables(new Progress(_ => { }, "", default), null!, PageSaveToExcelTypes.SaveAll).SaveToExcel(path, node, [device]);

            using var book = new XLWorkbook(path);
            var cells = book.Worksheet(1).CellsUsed().ToList();
            var import = cells.Single(x => x.GetString().StartsWith("Import"));
            var export = cells.Single(x => x.GetString().StartsWith("Export"));
            // Formatting with F1 in the current culture keeps the check valid whatever the decimal
            // separator.
            Assert.Equal((5.0).ToString("F1"), import.CellRight().GetString());
            Assert.Equal("-", export.CellRight().GetString());
            Assert.Equal(XLColor.FromHtml("#FFC7CE"), export.CellRight().Style.Fill.BackgroundColor);
        }
        finally { File.Delete(path); }
    }

    private static byte[] Crc(byte[] data)
    {
        var crc = Crc16IbmSdldc.Compute(data);
        // The checksum goes low byte first, so 0x1234 becomes 0x34, 0x12.
        return [(byte)(crc & 0xFF), (byte)(crc >> 8)];
    }

    private sealed class Device : AtNetDevice
    {
        public Device(TreeNode node)
        {
            Caption = "Meter";
            SerialNumber = "42";
            // The Data property initializer runs before this body, so the node is added to that
            // DeviceData.
            Data.TreeNodes.Add(node);
        }

        public override DeviceData Data { get; } = new(new DeviceVersion(new DeviceLibraryFs()) { Caption = "CE208" });
        public override void Inject(MeasurementDescriptor measurementDescriptor, TimestampSequence<Measurement> dataSequence) { }
        public override void Inject(StateDescriptor state, string value) { }
    }
}
