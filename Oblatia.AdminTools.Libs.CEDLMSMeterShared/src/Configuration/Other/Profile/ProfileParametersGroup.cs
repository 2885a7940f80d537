/*
 * Groups the profile configuration and averaging interval parameters and exchanges them with the
 * meter when the page is read or written. Handle lets only read and write actions through. Action
 * then walks the two parameters in order, reading each one's state key into it or writing its
 * current value back, and records success or failure on the parameter.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.Profile;

public class ProfileParametersGroup : GroupEx
{
    private readonly Hes.Exchanger.Core.Abstractions.Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;

    public ProfileParametersGroup(Hes.Exchanger.Core.Abstractions.Runtime runtime,
        ICEStringLocalizer localizer,
        DeviceVersion version, ProfileConfigurationParameter profileConfigurationParameter,
        ProfileAveragingIntervalParameter profileAveragingIntervalParameter)
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;

        Caption = localizer["AT_PROFILE_CONFIGURATION_GROUP"];
        ShowTable = true;
        Visible = true;
        Editable = true;

        // Both parameters are always present with the configuration first, so it is exchanged
        // before the interval.
        Parameters = new ObservableCollection<Parameter>()
        {
            profileConfigurationParameter,
            profileAveragingIntervalParameter
        };
    }

    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        if (context.DeviceActionType is not (DeviceActionType.Read or DeviceActionType.Write))
        {
            return;
        }

        await Action(context, cancellationToken);
    }

    public async Task Action(PageExchangeContext context, CancellationToken cancellationToken)
    {
        foreach (var para in this.Parameters.OfType<CommonReadWriteParameter>())
        {
            if (para == null)
            {
                continue;
            }

            try
            {
                // A parameter without a state key is skipped with no state change.
                var meta = para.GetStateKey();
                if (meta == null)
                {
                    continue;
                }

                // ProfileConfigurationParameter starts with State ReadOnly, so it takes part only
                // once its State has been changed to ReadWrite.
                if (para.State != ParameterState.ReadWrite)
                {
                    continue;
                }

                switch (context.DeviceActionType)
                {
                    case DeviceActionType.Read:
                        var value = await context.Session.ReadState(meta, cancellationToken);
                        para.SetValue(value);
                        break;
                    case DeviceActionType.Write:
                        var write = para.GetValue();
                        // A null value, such as no selection, fails the parameter without
                        // contacting the meter.
                        if (write == null)
                        {
                            para.SetState(false);
                            continue;
                        }

                        var rep = await context.Session.WriteState(meta, write, cancellationToken);
                        // The reply from WriteState is recorded through SetState as the
                        // parameter's outcome.
                        para.SetState(rep);
                        break;
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                // A failure other than cancellation marks this parameter failed and rethrows, so
                // the second parameter is left unprocessed if the first one fails.
                para.SetState(false);
                throw;
            }
        }
    }
}
