/*
 * Maps a set of checkbox parameters onto one InitiativeMessageObjects flags value kept in the
 * session state under a single key. The constructor picks the parameters by device version and
 * links each one back to the group. HandleAction then runs Read or Write, but only when at least
 * one parameter is in range. Read parses the stored string and ticks each parameter whose flag is
 * set; Write ORs together the flags of the ticked parameters and stores the number. In both
 * directions the flag comes from the parameter type's AtMeta attribute keyed HES_STATE_KEY, and
 * types without that attribute are skipped.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Группа состояния объектов к коммуникации в событиях
/// </summary>
public class ObjectsParametersGroup : GroupEx
{
    /// <summary>
    /// Session state key shared by Read and Write, so both work on the same flags value.
    /// </summary>
    private const string state = "ST_PUSH_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST";
    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;
    public ObjectsParametersGroup(
        Runtime runtime,
        ICEStringLocalizer localizer,
        DeviceVersion version,
        ObjectLogicalNameParameter ObjectLogicalNameParameter,
        OutputCurrentStatusParameter OutputCurrentStatusParameter,
        OutputFilterParameter OutputFilterParameter,
        ObjectListParameter ObjectListParameter,
        EventSourceParameter EventSourceParameter,
        LastLogEntryDetailsParameter LastLogEntryDetailsParameter,
        SerialNumberParameter SerialNumberParameter,
        DeviceTypeParameter DeviceTypeParameter,
        WaiParameter WaiParameter,
        WaeParameter WaeParameter,
        WriParameter WriParameter,
        WreParameter WreParameter,
        WaiScalerUnitParameter WaiScalerUnitParameter,
        WaeScalerUnitParameter WaeScalerUnitParameter,
        WriScalerUnitParameter WriScalerUnitParameter,
        WreScalerUnitParameter WreScalerUnitParameter,
        EnergyEnterruptStartParameter EnergyEnterruptStartParameter,
        EnergyEnterruptDurationParameter EnergyEnterruptDurationParameter,
        EnergyEnterruptEndParameter EnergyEnterruptEndParameter)
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;

        Caption = localizer["AT_PUSH_OUTPUT_MESSAGES_CAPTION"];
        Visible = true;
        CheckBoxShow = true;
        Editable = true;

        // A symbol containing "SPODES v2" (a case-sensitive ordinal match) gets seven parameters;
        // any other symbol gets only the first three.
        Parameters = version.Symbol.Contains("SPODES v2")
            ? new ObservableCollection<Parameter>
            {
                ObjectLogicalNameParameter,
                OutputCurrentStatusParameter,
                OutputFilterParameter,
                EventSourceParameter,
                LastLogEntryDetailsParameter,
                SerialNumberParameter,
                DeviceTypeParameter
            }
            : new ObservableCollection<Parameter>{
                ObjectLogicalNameParameter,
                OutputCurrentStatusParameter,
                OutputFilterParameter
            };

        // Back-reference from each chosen parameter to this group.
        foreach (Parameter par in Parameters)
        {
            par.GroupObj = this;
        }
    }

    public async override Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Nothing is sent unless at least one parameter is InRange, and actions other than Read
        // and Write are ignored.
        var check = Parameters
            .Where(w => w.State == ParStates.InRange);
        if (!check.Any())
            return;
        switch (context.Action)
        {
            case Actions.Read:
                await Read(context, cancellationToken);
                break;
            case Actions.Write:
                await Write(context, cancellationToken);
                break;
        }
    }

    /// <summary>
    /// Прочитать состояние
    /// </summary>
    /// <param name="context">Контекст</param>
    /// <param name="cancellationToken">Токен отмены</param>    
    public async Task Read
        (
            PageExchangeContext context,
            CancellationToken cancellationToken
        )
    {
        try
        {
            // A null or unparsable result leaves every parameter unchanged and raises no error.
            // Enum.TryParse also accepts a numeric string, such as the one Write stores.
            string? fRes = await context.Session.ReadState(state, cancellationToken);
            if (fRes != null && Enum.TryParse<InitiativeMessageObjects>(fRes, out InitiativeMessageObjects result))
            {
                foreach (ObjectsParameter para in Parameters.OfType<ObjectsParameter>())
                {
                    if (para is null)
                        continue;

                    var meta = para.GetType().GetCustomAttributes<AtMetaAttribute<InitiativeMessageObjects>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY")?.Value;

                    if (meta is null)
                    {
                        continue;
                    }

                    // HasFlag is true only when all bits of the flag are set, and it is always
                    // true for a flag of zero.
                    para.Values[0].Value = result.HasFlag(meta.Value);
                    para.ExecState = ParExecStates.Success;
                }
            }
        }
        catch
        {
            // Any exception passes false to SetExecutionResultState for all parameters before it
            // propagates.
            Parameters.SetExecutionResultState(false);
            throw;
        }
    }

    /// <summary>
    /// Записать состояние
    /// </summary>
    /// <param name="context">Контекст</param>
    /// <param name="cancellationToken">Токен отмены</param>    
    private async Task Write
        (
            PageExchangeContext context,
            CancellationToken cancellationToken
        )
    {
        try
        {
            // Starts with no flags, and unticked parameters add nothing. For example, ticked
            // parameters with flags 1 and 4 give 5, which is written as "5".
            InitiativeMessageObjects fRes = default;

            foreach (ObjectsParameter para in Parameters.OfType<ObjectsParameter>())
            {
                if (para is null)
                    continue;

                var meta = para.GetType().GetCustomAttributes<AtMetaAttribute<InitiativeMessageObjects>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY")?.Value;

                if (meta is null)
                {
                    continue;
                }

                object fMes = para.Values[0].Value;

                // Read stores a bool here, and its ToString form "True" or "False" is accepted by
                // bool.TryParse.
                if (fMes is not null && bool.TryParse(fMes.ToString(), out bool result))
                {
                    if (result)
                        fRes |= meta.Value;
                }
                else
                {
                    // One null or non-boolean value marks that parameter failed and ends Write
                    // before anything is sent, dropping the flags gathered so far.
                    para.ExecState = ParExecStates.Fail;
                    return;
                }
            }

            // The uint cast writes the flags as a decimal number, which Read can parse back.
            bool res = await context.Session.WriteState(state, ((uint)fRes).ToString(), cancellationToken);

            // Every parameter receives WriteState's own success result.
            Parameters.SetExecutionResultState(res);
        }
        catch
        {
            Parameters.SetExecutionResultState(false);
            throw;
        }
    }
}
