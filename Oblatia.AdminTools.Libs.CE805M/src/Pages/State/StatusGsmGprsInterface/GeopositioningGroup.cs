/*
 * Reads the device's GPS status once per exchange and shows it in a read-only group of five
 * single-value rows: latitude, longitude, diagnostic info, altitude and fix time. The constructor
 * builds the group and keeps a reference to each row. Exchange calls ExecuteAsync, which performs
 * the session call and sets every row's execution state, and then writes the results into each
 * row's first value. A timeout is rethrown with a localized message, and any other failure marks
 * the rows Error.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.GpsStatus;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.State.StatusGsmGprsInterface;

public class GeopositioningGroup : GroupWrapperBase
{
    private Parameter _LatitudeParameter;
    private Parameter _LongitudeParameter;
    private Parameter _DiagnosticInfoParameter;
    private Parameter _AltitudeParameter;
    private Parameter _StatusFixDateTimeParameter;

    public GeopositioningGroup(Runtime runtime)
    {
        _runtime = runtime;

        group = new Group
        {
            Caption = Main.GetString("GeopositioningGroup"),
            Symbol = "GsmGprsInterfaceStatusPage_GeopositioningGroup",
            Editable = false,
            CheckBoxShow = false,
            Parameters = new ObservableCollection<Parameter>
            {
                _LatitudeParameter = new ReadParameter(nameof(GpsStatus.Latitude)),
                _LongitudeParameter = new ReadParameter(nameof(GpsStatus.Longitude)),
                _DiagnosticInfoParameter = new ReadParameter(nameof(GpsStatus.DiagnosticInfo)),
                _AltitudeParameter = new ReadParameter(nameof(GpsStatus.Altitude)),
                _StatusFixDateTimeParameter = new ReadParameter("DateTime"),
            }
        };
    } 


    
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        var result = await ExecuteAsync<GpsStatus>(context, ct, "ReadGpsStatus");

        // Latitude, longitude, diagnostic info and altitude are passed through as returned; only
        // the fix time is formatted.
        this._LatitudeParameter.Values[0].Value = result.Latitude;
        this._LongitudeParameter.Values[0].Value = result.Longitude;
        this._DiagnosticInfoParameter.Values[0].Value = result.DiagnosticInfo;
        this._AltitudeParameter.Values[0].Value = result.Altitude;
        this._StatusFixDateTimeParameter.Values[0].Value = result.StatusFixDateTime.FormatDateTime();
    }

    private async Task<T> ExecuteAsync<T>(PageExchangeContext context, CancellationToken ct, string method)
    {
        try
        {
            // All five rows are marked Finish only after the call has returned successfully.
            var result = await context.Session.Invoke<Task<T>>(method, ct);

            foreach (var item in this.group.Parameters)
                item.ExecState = ParameterExecutionState.Finish;

            return result;
        }
        catch (TimeoutException)
        {
            // A channel that reports NotConnected selects the connection-not-established text; a null
            // channel or any other state selects the device-not-responding text.
            var state = context.Session.Channel?.ConnectionState == ConnectionStates.NotConnected;

            // The replacement TimeoutException carries only the localized text, and the rows'
            // execution state is left as it was.
            throw new TimeoutException(state ? Main.GetString("Error_ConnectionNotEstablished") : Main.GetString("Error_DeviceNotResponding"));
        }
        catch (Exception e)
        {
            foreach (var item in this.group.Parameters)
                item.ExecState = ParameterExecutionState.Error;

            // Any other failure marks every row Error and rethrows the inner exception when one is
            // set, otherwise the caught exception itself.
            throw e.InnerException ?? e;
        }
    }
}
