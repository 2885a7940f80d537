/*
 * Groups the schedule-tariffing and emergency-tariff parameters on one page and moves their values
 * between the page and a device session. Handle picks the active read/write parameters. On read it
 * fetches each one by its state key and passes the text to SetValue; on write it takes GetValue,
 * sends it and stores the success flag in the parameter's state. Each parameter class owns its own
 * text conversion, and this group only routes by action type.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Threading;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.General;

public class TariffProgramGeneralGroup : GroupEx
{
    private readonly EmergencyTariffNumberParameter _emergencyTariffNumberParameter;
    private readonly TariffingAccordingScheduleParameter _tariffingAccordingScheduleParameter;
    
    private readonly ICEStringLocalizer _localizer;
    private Runtime _runtime;
    
    public TariffProgramGeneralGroup(
        ICEStringLocalizer localizer,
        Runtime runtime,
        DeviceVersion version,
        EmergencyTariffNumberParameter emergencyTariffNumberParameter,
        TariffingAccordingScheduleParameter tariffingAccordingScheduleParameter)
    {
        _runtime = runtime;
        _localizer = localizer;

        _emergencyTariffNumberParameter = emergencyTariffNumberParameter;
        _tariffingAccordingScheduleParameter = tariffingAccordingScheduleParameter;
        
        Editable = true;
        
        Caption = _localizer["AT_TARIFF_GENERAL"];
        
        // The list order sets the display order, and each parameter gets a back reference to this
        // group.
        Parameters = new ObservableCollection<Parameter>()
        {
            _tariffingAccordingScheduleParameter,
            _emergencyTariffNumberParameter
        };

        foreach (var p in Parameters)
        {
            p.GroupObj = this;
        }
    }

    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Only parameters in Active state take part, so others such as NotRead are skipped, and an
        // empty selection ends the call early.
        var filteredParameters = Parameters
            .Where(w => w?.State == ParameterState.Active);
        
        if (!filteredParameters.Any())
            return;

        foreach (var para in filteredParameters.OfType<Libs.CEDlmsMeterCommon.CommonControls.CommonReadWriteParameter>())
        {           
            try
            {
                // Parameters without a state key are skipped without any state change.
                var key = para.GetStateKey();
                if (key is null)
                    continue;

                switch (context.DeviceActionType)
                {
                    case DeviceActionType.Read:                                
                        string? valRead = await context.Session.ReadState(key, cancellationToken);
                        para.SetValue(valRead, true);
                        break;

                    case DeviceActionType.Write:                                
                        // A null from GetValue means the editor holds no valid value. GetValue has
                        // already marked the parameter failed, so nothing is sent.
                        string? valWrite = para.GetValue();
                        if (valWrite != null)
                        {
                            var result = await context.Session.WriteState(key, valWrite, cancellationToken);
                            para.SetState(result);
                        }
                        break;
                }                        
            }
            catch(OperationCanceledException) {
                // Пробрасываем наверх
                throw;
            }                
            catch
            {
                // Any failure other than cancellation marks this parameter failed and is rethrown,
                // so parameters later in the loop are not processed.
                para.SetState(false);                
                throw;
            }
        }
    }
}
