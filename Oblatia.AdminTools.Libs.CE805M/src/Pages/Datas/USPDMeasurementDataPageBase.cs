/*
 * Measurement data page for the USPD device, built on DataPageBase. The constructor wires the
 * page's push button to run a serial-number read command. Exchange branches on the action type. A
 * measurement read can fill the MDI list from the device, then refreshes the period from device
 * state, then delegates to the base exchange. A ReadAll fetches serial numbers only after that
 * command has succeeded. GetDataType maps the page's data-type string and period kind to the
 * driver's DataType; LoadAdditionalData and UpdateDateTimePeriod both depend on that mapping.
 * Results go back through the ObservableValue passed in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Requests;
using Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.DataTypesPage;
using Oblatia.AdminTools.Libs.CE805M.Ports.Services;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;
using USPD_Exchange = Oblatia.Hes.Exchanger.Drivers.CE805M.Models;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas;

public class USPDMeasurementDataPageBase : DataPageBase
{
    /// <summary>
    /// Receives the MDI tags and the serial-number category read from the device.
    /// </summary>
    private ObservableValue _observableValue; 
    /// <summary>
    /// Kept here to reach the primary layout's button in the constructor.
    /// </summary>
    private MeasurementPageData _initialData; 
    public USPDMeasurementDataPageBase(string dataStoreKey, MeasurementPageData initialData, ReadingStrategy strategy, ObservableValue observableValue) : base(dataStoreKey, initialData, strategy)
    {
        _observableValue = observableValue;
        _initialData = initialData;
        // The button handler below always runs Commands[0], so this serial-number command must
        // stay first.
        Commands = [new ReadSNCommand()];
        
        // Requires the primary layout to hold at least one AtPushButton among its direct children;
        // only the first one is wired.
        _initialData.PrimaryLayout.Children.OfType<AtPushButton>().FirstOrDefault()!.Clicked += (s, e) =>
        {
            Main.Send(new RunCommandRequest(Commands[0]));
        };
    }

    protected override void LoadAdditionalData(MeasurementPageData saved)
    {
        // Data is the current page data; saved holds the previously stored settings whose period
        // is carried over.
        MeasurementPageData data = (MeasurementPageData)Data!;
        USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType dataType = GetDataType(data);

        // Only profile and network-parameter pages carry over a stored period; other data types
        // keep their defaults. GetDataType throws ArgumentException for a combination it does not
        // recognise.
        switch (dataType)
        {
            case USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.CommercialProfile:
            case USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.NetworkParameters:
                // Normalises the saved period to seconds: Min 30 becomes 1800, and Sec 60 stays
                // 60. Any other saved kind keeps the value already in data.
                data.DateTimePeriodValue = saved.TimePeriodKind switch
                {
                    MeasurementDateTimePeriodKind.Sec => saved.DateTimePeriodValue,
                    MeasurementDateTimePeriodKind.Min => saved.DateTimePeriodValue * 60,
                    _ => data.DateTimePeriodValue
                };
                // The kind is forced to Sec even when the value was kept from data.
                data.TimePeriodKind = MeasurementDateTimePeriodKind.Sec;
                break;
        }
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        switch (context.DeviceActionType)
        {
            case DeviceActionType.Meas:
            {
                // With MdiType 0, the MDI list is replaced by the indices of all configured meters
                // read from the device.
                if (_observableValue.MdiType == 0)
                {
                    _observableValue.MDI = await GetAllConfiguredMdi(context, ct);
                }
                
                // Runs before base.Exchange so that the base exchange sees the period read from
                // the device.
                await UpdateDateTimePeriod(context, ct);
                await base.Exchange(context, ct);
     
                break;
            }
            case DeviceActionType.ReadAll:
            {
                // Only the first command in Ok state is checked, and serial numbers load only if
                // it has this symbol. This branch never calls base.Exchange.
                if (Commands.FirstOrDefault(x => x.State == AtCommandState.Ok)?.Symbol == "USPD_READ_SERIAL_NUMBER")
                {
                    await LoadSerialNumbers(context, ct);
                }
                break;
            }
            default:
                await base.Exchange(context, ct);
                break;
        }
    }

    public static IMeasurementDataPage GetMeasurementDataPageFactory(DeviceVersion version)
    {
        // Every version symbol maps to the v4_16 page, since the switch has only the discard arm.
        return version.Symbol switch
        {
            _ => new MeasurementDataPageUSPD_v4_16()
        };
    }

    private async Task<MeasurementDataTag[]> GetAllConfiguredMdi(PageExchangeContext context, CancellationToken ct)
    {
        var mdiParameters =
            new System.Collections.Generic.List<USPD_Exchange.ModelsAnswer.GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>>();

        // The state holds the number of configured meters as text; int.Parse throws
        // FormatException if that text is not numeric.
        string lastConfigured =
            await context.Session.ReadState("ST_LAST_CONFIGURED_METER", ct);

        var meterNumber = int.Parse(lastConfigured);

        // Meter indices run from 0 to count-1: a count of 3 gives 0, 1, 2, and a count of 0 gives
        // an empty request.
        var numbers = Enumerable
            .Range(0, meterNumber)
            .Select(x => (ushort)x)
            .ToArray();
        // Answers are streamed and fully buffered before filtering.
        await foreach (var item in context.Session.Invoke<System.Collections.Generic.IAsyncEnumerable<USPD_Exchange.ModelsAnswer.GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>>>("ReadGroupParametersSCIAsyncEnum", numbers, ct))
        {
            mdiParameters.Add(item);
        }
        // An answer is dropped when it is null or when its meter is both of type None and Absent;
        // a meter with either field set is kept. Each tag symbol is the device index as a string.
        return mdiParameters
            .Where(item => item.Answer != null && (item.Answer.Type != MeterType.None || item.Answer.State != MeterStatus.Absent))
            .Select(item => new MeasurementDataTag(item.IndexDevice.ToString()))
            .ToArray();
    }
    
    private async Task LoadSerialNumbers(PageExchangeContext context, CancellationToken ct)
    {
        string lastConfigured =
            await context.Session.ReadState("ST_LAST_CONFIGURED_METER", ct);
        var meterNumber = int.Parse(lastConfigured);

        // Same index range as in GetAllConfiguredMdi.
        var numbers = Enumerable
            .Range(0, meterNumber)
            .Select(x => (ushort)x)
            .ToArray();
        IAsyncEnumerable<USPD_Exchange.ModelsAnswer.GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>? serialNumbers =
            context.Session
                .Invoke<IAsyncEnumerable<USPD_Exchange.ModelsAnswer.GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>>(
                    "DevicesExchangeResult",
                    numbers,
                    ct);
        
        System.Collections.Generic.List<USPD_Exchange.ModelsAnswer.GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>>
        resultSerialNumber = [];
        await foreach (var item in serialNumbers)
        {
            resultSerialNumber.Add(item);
        }

        MeasurementTagCategory category = new MeasurementTagCategory() {Symbol = "SERIAL_NUMBER_CATEGORY"};
        ObservableCollection<MeasurementDataTag> tagss = [];
        // Only devices that reported a non-empty manufactory number become tags. The symbol is the
        // device index and the caption is that number.
        foreach (var tag in resultSerialNumber
                     .Where(item => item.Answer != null && 
                                    !string.IsNullOrEmpty(item.Answer.ManufactoryNumber))
                     .Select(item => new MeasurementDataTag(item.IndexDevice.ToString())
                     {
                         Caption = item.Answer.ManufactoryNumber
                     }))
        {
            tagss.Add(tag);
        }
        category.Tags = tagss;
       
        // Replaces the whole category, so devices missing from this read disappear from the list.
        _observableValue.SerialNumbers = category;
    }

    private async Task UpdateDateTimePeriod(PageExchangeContext context, CancellationToken ct)
    {
        MeasurementPageData data = (MeasurementPageData)Data!;
        
        USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType dataType = GetDataType(data);
        // The current and cumulative pages take no period from the device, so the state is not
        // read for them.
        if (dataType is USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.CurrentValues or USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.CumulativeEndOfMonth or USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.CumulativeEndOfDay)
        {
            return;
        }

        // The state is JSON holding the period settings per data type, and the deserialized result
        // is assumed to be non-null.
        var json = await context.Session.ReadState("ST_PROF_TIME_PERIOD", ct);

        DataTypeDto profTimePeriod =
            JsonSerializer.Deserialize<DataTypeDto>(json)!;

        // The commercial profile takes the CommercialProfile setting, and network parameters take
        // the CircuitParameters setting.
        var period = dataType switch {
            USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.CommercialProfile => profTimePeriod.CommercialProfile,
            USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.NetworkParameters => profTimePeriod.CircuitParameters,
            _ => throw new InvalidDataException(Main.GetString("ExchangeState_InvalidResponse"))
        };
        // Only the minute unit is accepted. Any other unit is reported as an invalid response.
        data.TimePeriodKind = (USPD_Exchange.ModelsAnswer.ProfTimePeriod.ProfTimePeriodUnit)period.TimeUnit switch
        {
            USPD_Exchange.ModelsAnswer.ProfTimePeriod.ProfTimePeriodUnit.Minute => MeasurementDateTimePeriodKind.Min,
            _ => throw new InvalidDataException(Main.GetString("ExchangeState_InvalidResponse"))
        };
       
        // Overwrites the seconds value set by the factory or LoadAdditionalData: a device period
        // of 30 minutes yields Min and 30.
        data.DateTimePeriodValue = (int)period.Count;
        
    }
       
    private static USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType GetDataType(MeasurementPageData data)
    {
        // DT_INTEGRAL is split by period kind: Day gives end-of-day and Month gives end-of-month.
        // Any other kind with DT_INTEGRAL, or an unknown string, throws ArgumentException. The
        // DT_INTERVAL and DT_PARAMETERS arms ignore the kind, so switching between Sec and Min
        // keeps the mapping.
        return data.DataType switch
        {
            "DT_CURRENT" => USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.CurrentValues,
            "DT_INTEGRAL" when data.TimePeriodKind == MeasurementDateTimePeriodKind.Day =>
                USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.CumulativeEndOfDay,
            "DT_INTEGRAL" when data.TimePeriodKind == MeasurementDateTimePeriodKind.Month =>
                USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.CumulativeEndOfMonth,
            "DT_INTERVAL" => USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.CommercialProfile,
            "DT_PARAMETERS" => USPD_Exchange.ModelsRequest.ReadDataV2_2.DataType.NetworkParameters,
            _ => throw new ArgumentException()
        };
    }
}
