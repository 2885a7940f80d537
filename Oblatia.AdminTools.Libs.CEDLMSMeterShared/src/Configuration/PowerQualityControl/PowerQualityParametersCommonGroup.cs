/*
 * Serves as the base for the power-quality groups. It shows a table of checkable parameters and
 * persists their values in a key-value store under each parameter type's AtLibraryKey. It also
 * reads or writes the checked parameters on the meter through the session's state keys. The
 * constructor links every parameter back to the group. Handle selects the checked value-control
 * parameters and passes them to Read or Write, which stop at the first failure after marking that
 * parameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using System.Reflection;
using Oblatia.AdminTools.DataModel.Common.UILib;
using CoreException = Oblatia.Hes.Exchanger.Core.Exceptions;
using Abstractions = Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;
public abstract class PowerQualityParametersCommonGroup : GroupEx
{
    private readonly ICEStringLocalizer _localizer;
    private readonly Abstractions.Runtime _runtime;

    /// <summary>
    /// The caption and each entry of parValueCaptions are localization keys passed through the
    /// localizer. The parameter array is copied into a new observable collection, and each
    /// parameter's GroupObj is set to point back at this group.
    /// </summary>
    public PowerQualityParametersCommonGroup(
        ICEStringLocalizer localizer,
        Abstractions.Runtime runtime,
        DeviceVersion version,
        string caption,
        string[] parValueCaptions,
        Parameter[] parameters)
    {
        _localizer = localizer;
        _runtime = runtime;

        CheckBoxShow = true;
        Editable = true;

        ShowTable = true;

        Caption = localizer[caption];

        ParValueCaptions = new List<string>(parValueCaptions.Select(s => localizer[s]));

        Parameters = new ObservableCollection<Parameter>(parameters);

        foreach (Parameter x in Parameters)
        {
            x.GroupObj = this;
        }
    }



    /// <summary>
    /// Pairs each parameter with the value of the AtLibraryKey attribute on its runtime type and
    /// drops parameters without one, so undecorated parameters are never stored; the query is
    /// deferred and runs again on each enumeration.
    /// </summary>
    private IEnumerable<(Parameter parameter, string? key)> LoadableParameters
    {
        get
        {
            return Parameters.Select(x => (x, key: x.GetType().GetCustomAttribute<AtLibraryKeyAttribute>()?.Value)).Where(x => x.key != null);
        }
    }

    /// <summary>
    /// A key missing from the store leaves the parameter's current value untouched. Only
    /// value-control parameters are filled; other keyed parameters are skipped here even though
    /// Save writes them.
    /// </summary>
    public override void Load(IKeyValueStore store)
    {
        foreach (var item in LoadableParameters)
        {
            string? value = store.Load(item.key!);

            if (value == null)
            {
                continue;
            }

            (item.parameter as ValueControlCommonParameter)?.SetValue(value);
        }
    }

    public override void Save(IKeyValueStore store)
    {
        foreach (var item in LoadableParameters)
        {
            // Value-control parameters save the same value that is written to the meter; others
            // save the first value column. A null value is stored as an empty string.
            store.Save(item.key!, item.parameter is ValueControlCommonParameter vc
                ? vc.GetValue() ?? ""
                : item.parameter.Values[0].Value?.ToString() ?? "");
        }
    }

    /// <summary>
    /// Only value-control parameters in the Checked state take part, and with none of them nothing
    /// is sent. Action types other than Read and Write fall through the switch and do nothing.
    /// </summary>
    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;
        var deviceActionType = context.DeviceActionType;

        var check = Parameters.Where(w => w is ValueControlCommonParameter a && a.State == ParameterState.Checked);

        if (!check.Any())
        {
            return;
        }

        switch (deviceActionType)
        {
            case DeviceActionType.Read:
                await this.Read(context, check, cancellationToken);
                break;
            case DeviceActionType.Write:
                await this.Write(context, check, cancellationToken);
                break;
        }

    }

    /// <summary>
    /// Reads each checked parameter's state key from the session and passes the returned string to
    /// SetValue, which parses it and sets the parameter's state itself.
    /// </summary>
    private async Task Read(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
    {
        foreach (var parameter in check)
        {
            try
            {
                var para = (ValueControlCommonParameter)parameter;

                var key = para.GetStateKey();

                // если ключ не определен, пропускаем параметр
                if (key == null)
                {
                    continue;
                }

                var stateStr = await context.Session.ReadState(key, cancellationToken);
                para.SetValue(stateStr);
            }
            catch (OperationCanceledException)
            {
                // Cancellation passes through without marking the parameter as failed.
                throw;
            }
            catch
            {
                // Any other error marks this parameter as failed and rethrows, so the parameters
                // after it in the loop are not read.
                var para = (ValueControlCommonParameter)parameter;
                para.SetState(false);
                throw;
            }
        }
    }

    /// <summary>
    /// Writes each checked parameter's current value to its state key and records the session's
    /// boolean result as the parameter's state.
    /// </summary>
    private async Task Write(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
    {
        foreach (var parameter in check)
        {
            try
            {
                var para = (ValueControlCommonParameter)parameter;

                var key = para.GetStateKey();

                // если ключ не определен, пропускаем параметр
                if (key == null)
                {
                    continue;
                }

                string? value = para.GetValue();

                if (value != null)
                {
                    var ret = await context.Session.WriteState(key, value, cancellationToken);
                    para.SetState(ret);
                }
                else
                {
                    // When no value has been entered, nothing is sent and the parameter is marked
                    // as failed.
                    para.SetState(false);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                var para = (ValueControlCommonParameter)parameter;
                // An UnsupportedDataException of type NotSupported marks the parameter as not
                // supported, and any other exception marks it as failed; rethrowing then stops the
                // remaining writes.
                para.SetState(ex is CoreException.UnsupportedDataException unsupported && unsupported.ExeptionType == CoreException.ExeptionType.NotSupported
                    ? ParameterExecutionState.NotSupported
                    : ParameterExecutionState.Fail);
                throw;
            }
        }
    }
}
