/*
 * Edits serial number truncation settings: an on/off flag plus a start month and an end month,
 * typed as MM.yyyy text. On write, Exchange parses and range-checks both months with
 * TryParseAndValidateDate. The first failure is logged and the method returns without sending
 * anything; otherwise one SerialNumberShortener is written. On read, it fetches that block and
 * formats each YearMonth back into MM.yyyy text, the same form the write path parses.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.SpecialParameters;

public class ShorteningMdiSerialNumbersGroup : GroupWrapperBase
{
    public ShorteningMdiSerialNumbersGroup(Runtime runtime)
    {
        _runtime = runtime;
        group = new Group
        {
            Caption = Main.GetString("ShorteningMdiSerialNumbersGroup"),
            Symbol = "SpecialParametersPage_ShorteningMdiSerialNumbersGroup",
            Parameters = new ObservableCollection<Parameter>
            {
                (_usageParameter = new ReadWriteRelationParameter("CEAR_MWDIS_SNS_TRUNCATE_USAGE", "ShorteningMdiSerialNumbersGroup", Editor.CreateCheckbox())),
                (_startParameter = new ReadWriteRelationParameter("CEAR_MWDIS_SNS_TRUNCATE_START", "ShorteningMdiSerialNumbersGroup", Editor.CreateCommonTextEditor(0,20))),
                (_endParameter = new ReadWriteRelationParameter("CEAR_MWDIS_SNS_TRUNCATE_END", "ShorteningMdiSerialNumbersGroup", Editor.CreateCommonTextEditor(0, 20))),
            }
        };
    }

    /// <summary>
    /// Bounds are first-of-month dates and both ends are included. The start range ends on the
    /// month the end range begins, so 03.2018 is accepted for both.
    /// </summary>
    private readonly DateTime _minAllowedStart = new DateTime(2015, 2, 1); // MM.yyyy -> 02.2015
    private readonly DateTime _maxAllowedStart = new DateTime(2018, 3, 1); // MM.yyyy -> 03.2018

    private readonly DateTime _minAllowedEnd = new DateTime(2018, 3, 1);  // MM.yyyy -> 03.2018
    private readonly DateTime _maxAllowedEnd = new DateTime(2018, 12, 1); // MM.yyyy -> 12.2018

    private Parameter _usageParameter { get; set; }
    private Parameter _startParameter { get; set; }
    private Parameter _endParameter { get; set; }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Built as tuples to match the (start, end) parameter of TryParseAndValidateDate.
            var rangeStart = (_minAllowedStart, _maxAllowedStart);
            var rangeEnd = (_minAllowedEnd, _maxAllowedEnd);

            string startStr = Convert.ToString(_startParameter?.Values[0].Value) ?? String.Empty;
            string endStr = Convert.ToString(_endParameter?.Values[0].Value) ?? String.Empty;

            // Парсинг и валидация Start
            if (!TryParseAndValidateDate(startStr, rangeStart, out int startMonth, out int startYear, out string startError))
            {
                // A failure logs the message and returns, so nothing reaches the meter. Start is
                // checked first, so when both months are invalid only the start error is reported.
                _runtime.LogError(startError);
                return;
            }

            // Парсинг и валидация End
            if (!TryParseAndValidateDate(endStr, rangeEnd, out int endMonth, out int endYear, out string endError))
            {
                // Reached only when start passed, so this message always concerns the end month
                // alone.
                _runtime.LogError(endError);
                return;
            }

            // Reached only when both months passed. The months are validated whatever the usage
            // flag says.
            var mwdisSnsTruncate = new SerialNumberShortener
            {
                IsEnabled = Convert.ToBoolean(_usageParameter?.Values[0].Value),
                Start = new YearMonth(startYear, startMonth),
                End = new YearMonth(endYear, endMonth)
            };

            await ExchangeHelpers.ExecuteAsync<SerialNumberShortener>(context, group, "WriteMwdisSnsTruncate", mwdisSnsTruncate, ct);
        }
        else
        {
            var mwdisSnsTruncate = await
                    ExchangeHelpers.ExecuteAsync<SerialNumberShortener>(context, group, "ReadMwdisSnsTruncate", ct);

            if (_usageParameter is not null)
                _usageParameter.Values[0].Value = mwdisSnsTruncate.IsEnabled;

            if (_startParameter is not null)
                _startParameter.Values[0].Value = $"{mwdisSnsTruncate.Start.Month:D2}.{mwdisSnsTruncate.Start.Year}";

            if (_endParameter is not null)
                _endParameter.Values[0].Value = $"{mwdisSnsTruncate.End.Month:D2}.{mwdisSnsTruncate.End.Year}";
        }
    }

    /// <summary>
    /// Parses MM.yyyy text with the invariant culture and checks it against an inclusive range of
    /// first-of-month dates. Example: "05.2016" parses to 1 May 2016, lies inside 02.2015–03.2018,
    /// and yields month 5 and year 2016. "04.2018" parses, but against that range it fails with the
    /// range message.
    /// </summary>
    public static bool TryParseAndValidateDate(
       string input,
       (DateTime start, DateTime end) range,
       out int month,
       out int year,
       out string errorMessage)
    {
        // The outs are set first so every return path leaves them defined; on failure, month and
        // year stay 0.
        month = 0;
        year = 0;
        errorMessage = string.Empty;

        // Парсинг даты
        if (!DateTime.TryParseExact(input, "MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var inputDate))
        {
            errorMessage = string.Format(Main.GetString("WrongFormatDate"), input);
            return false;
        }

        // Проверка диапазона
        if (inputDate < range.start || inputDate > range.end)
        {
            // The bounds are shown in the same MM.yyyy form the user types, next to the rejected
            // input.
            var startStr = range.start.ToString("MM.yyyy");
            var endStr = range.end.ToString("MM.yyyy");
            errorMessage = string.Format(Main.GetString("WrongDateRange"), input, startStr, endStr);
            return false;
        }

        month = inputDate.Month;
        year = inputDate.Year;
        return true;
    }
}
