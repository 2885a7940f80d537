using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State;

/// <summary>
/// Read-only table of device states: on Read each checked parameter is read by its own state key.
/// Groups that read one combined state override Handle.
/// </summary>
public class StateGroupCommon : GroupEx
{
    protected readonly Runtime _runtime;
    protected readonly DeviceVersion _version;
    protected readonly ICEStringLocalizer _localizer;

    /// <summary>
    /// Each parameter given here gets GroupObj set to this group. Parameters added to the
    /// collection later are not bound by this constructor.
    /// </summary>
    public StateGroupCommon(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, string caption, params CommonOperationParameter[] parameters)
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;
        Caption = caption;
        ShowTable = true;
        Visible = true;
        Editable = false;
        Parameters = new ObservableCollection<Parameter>(parameters);
        foreach (var parameter in Parameters)
            parameter.GroupObj = this;
    }

    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Every action other than Read leaves all rows untouched.
        if (context.DeviceActionType != DeviceActionType.Read)
            return;

        // Only checked rows are read, one ReadState call each, in collection order.
        foreach (var para in Parameters.OfType<CommonOperationParameter>().Where(x => x.State == ParameterState.Checked))
        {
            var key = para.GetStateKey();
            // A parameter with no state key is skipped and keeps its current state.
            if (key == null)
                continue;
            try
            {
                var value = await context.Session.ReadState(key, cancellationToken);
                // Only the two read parameter types take the value. Any other type has its row
                // marked failed even though the read succeeded.
                if (para is CommonReadParameter reader)
                    reader.SetValue(value);
                else if (para is CommonReadWriteParameter readWrite)
                    readWrite.SetValue(value);
                else
                    para.SetState(false);
            }
            catch (OperationCanceledException)
            {
                // Cancellation passes through without marking the row.
                throw;
            }
            catch (UnsupportedDataException ex)
            {
                // The meter lacks this state: only this row fails and the rest are still read.
                para.SetState(ex.ExeptionType == ExeptionType.DiscardError ? ParameterExecutionState.NotSupported : ParameterExecutionState.Error);
            }
            catch (Exception)
            {
                // Any other failure marks this row failed and ends the whole read, so later
                // checked rows are not read.
                para.SetState(false);
                throw;
            }
        }
    }
}
