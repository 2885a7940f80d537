/*
 * Reads the device's cell signal quality once per exchange and shows it in a read-only group of
 * four single-value rows: time, raw signal quality, bit error rate and a scaled value derived from
 * the quality. The constructor builds the group and keeps a reference to each row, so Exchange can
 * write results straight into them. Exchange calls ExecuteAsync, which performs the session call
 * and sets every row's execution state. The returned values are then formatted into the rows.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.CellSignalQuality;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.State.StatusGsmGprsInterface;

public class CommunicationQualityGroup : GroupWrapperBase
{
    private Parameter _signalQualityPercentParameter;
    private Parameter _signalQualityhParameter;
    private Parameter _bitErrorRateParameter;
    private Parameter _timeParameter;

    public CommunicationQualityGroup(Runtime runtime)
    {
        _runtime = runtime;

        group = new Group
        {
            Caption = Main.GetString("CommunicationQualityGroup"),
            Symbol = "GsmGprsInterfaceStatusPage_CommunicationQualityGroup",
            Editable = false,
            CheckBoxShow = false,
            Parameters = new ObservableCollection<Parameter>
            {
                _timeParameter = new ReadParameter("DateTime"),
                _signalQualityhParameter = new ReadParameter("SignalQuality"),
                _bitErrorRateParameter = new ReadParameter("BitErrorRate"),
                _signalQualityPercentParameter = new ReadParameter("SignalQualityPercent"),
            }
        };
    }
    
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        var result = await ExecuteAsync<ResultCellSignalQuality>(context, ct, "ReadCellSignalQuality");

        // A null quality stays null, so the row gets the empty display form; otherwise the raw
        // value is multiplied by 3.225 and rounded up, e.g. 10 gives 32.25 and then 33.
        var resSignal = result.SignalQuality == null ? (int?)null :(int?) Math.Ceiling(result.SignalQuality.Value * 3.225);

        // Each row is written through its first value slot.
        this._timeParameter.Values[0].Value = result.Time.FormatDateTime();
        this._signalQualityhParameter.Values[0].Value = result.SignalQuality.ToDisplayString();
        this._bitErrorRateParameter.Values[0].Value = result.BitErrorRate.ToDisplayString();
        this._signalQualityPercentParameter.Values[0].Value = resSignal.ToDisplayString();
    }

    private async Task<T> ExecuteAsync<T>(PageExchangeContext context, CancellationToken ct, string method)
    {
        try
        {
            // Rows are marked Finish only after the call has returned, so a call that throws never
            // leaves them finished.
            var result = await context.Session.Invoke<Task<T>>(method, ct);

            foreach (var item in this.group.Parameters)
                item.ExecState = ParameterExecutionState.Finish;

            return result;
        }
        catch (TimeoutException)
        {
            // A channel in any state other than NotConnected selects the device-not-responding text;
            // a null channel or NotConnected selects the connection-not-established text.
            var state = context.Session.Channel is { } channel && channel.ConnectionState != ConnectionStates.NotConnected;

            // A timeout is replaced by a new TimeoutException carrying a localized message, and
            // the rows' execution state is left as it was.
            throw new TimeoutException(state ? Main.GetString("Error_DeviceNotResponding") : Main.GetString("Error_ConnectionNotEstablished"));
        }
        catch (Exception e)
        {
            foreach (var item in this.group.Parameters)
                item.ExecState = ParameterExecutionState.Error;

            // Any other failure marks every row Error and rethrows the inner exception when there
            // is one, so a wrapped error surfaces as its cause.
            throw e.InnerException ?? e;
        }
    }
}
