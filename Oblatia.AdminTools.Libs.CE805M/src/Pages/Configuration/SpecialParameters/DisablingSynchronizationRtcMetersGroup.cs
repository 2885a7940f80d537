/*
 * Maps two checkboxes to the meter's RTC sync parameters block and moves both in one exchange. The
 * constructor builds the UI group and keeps a reference to each parameter. Exchange either packs
 * both checkbox values into one MeterTimeSyncParameters write, or reads that block once and copies
 * its two flags back onto the checkboxes.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.SpecialParameters;

public class DisablingSynchronizationRtcMetersGroup : GroupWrapperBase
{
    public DisablingSynchronizationRtcMetersGroup(Runtime runtime)
    {
        _runtime = runtime;
        // Each parameter is assigned to its field inside the collection initializer, so the field
        // and the group's collection hold the same object that Exchange later reads and updates.
        group = new Group
        {
            Caption = Main.GetString("DisablingSynchronizationRtcMetersGroup"),
            Symbol = "SpecialParametersPage_DisablingSynchronizationRtcMetersGroup",
            Parameters = new ObservableCollection<Parameter>
            {
                (_NoSyncParameter = new ReadWriteRelationParameter("CEAR_DIMS_RTC_SYNC_PARS_NO_SYNC", "DisablingSynchronizationRtcMetersGroup", Editor.CreateCheckbox())),
                (_batteryDischargedParameter= new ReadWriteRelationParameter("CEAR_DIMS_RTC_SYNC_PARS_BATTERY_DISCHARGED", "DisablingSynchronizationRtcMetersGroup", Editor.CreateCheckbox()))
            }
        };
    }

    private Parameter _NoSyncParameter { get; set; }
    private Parameter _batteryDischargedParameter { get; set; }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Both flags go out together in one write; a missing parameter or a null value
            // converts to false, so it is written as cleared.
            var time = new MeterTimeSyncParameters
            {
                NoNtpSync = Convert.ToBoolean(_NoSyncParameter?.Values[0].Value),
                LowRtcBattery = Convert.ToBoolean(_batteryDischargedParameter?.Values[0].Value)
            };

            await ExchangeHelpers.ExecuteAsync<MeterTimeSyncParameters>(context, group, "WriteDimsRtcSyncPars", time, ct);
        }
        else
        {
            // Every action type other than Write is handled as a read.
            var time = await ExchangeHelpers.ExecuteAsync<MeterTimeSyncParameters>(context, group, "ReadDimsRtcSyncPars", ct);

            if (_NoSyncParameter is not null)
                _NoSyncParameter.Values[0].Value = time.NoNtpSync;

            if (_batteryDischargedParameter is not null)
                _batteryDischargedParameter.Values[0].Value = time.LowRtcBattery;
        }
    }
}
