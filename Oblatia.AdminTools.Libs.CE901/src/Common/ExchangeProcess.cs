/*
 * Runs a device read, write or command action over a list of tree nodes in order, awaiting each
 * node before the next and reporting progress through the supplied delegate. A node is handled
 * only when its page object is a Page whose type carries a library key found in the
 * configuration's page map. The configured page is then brought in line with the node's page:
 * parameter values for writes, command states and system parameter values for commands, data
 * settings for reads, plus each parameter's state. Then the session is opened, the configured page
 * runs the exchange, and its data is saved when a store exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE901.Common;

internal class ExchangeProcess
{
    private readonly CEDeviceConfiguration _configuration;
    /// <summary>
    /// May be null; after an exchange the page is then not saved.
    /// </summary>
    private readonly IKeyValueStore _store;
    private IDeviceSession _session;
    private DeviceActionType _deviceActionType;
    private List<TreeNode> _nodes;
    private UpdateProgressDelegate _progressUpdate;
    private readonly ICEStringLocalizer _stringLocalizerComposite;
    private readonly Runtime _runtime;

    public ExchangeProcess(CEDeviceConfiguration configuration, IKeyValueStore store, IDeviceSession session,
        DeviceActionType deviceActionType, List<TreeNode> nodes, UpdateProgressDelegate progressUpdate,
        ICEStringLocalizer stringLocalizerComposite, Runtime runtime)
    {
        _configuration = configuration;
        _store = store;
        _session = session;
        _deviceActionType = deviceActionType;
        _nodes = nodes;
        _progressUpdate = progressUpdate;
        _stringLocalizerComposite = stringLocalizerComposite;
        _runtime = runtime;
    }

    /// <summary>
    /// Nodes are exchanged one at a time, and progress is reported before each exchange starts. An
    /// empty list returns at once with no progress report.
    /// </summary>
    public async Task RunExchange(CancellationToken cancellation = default)
    {
        if (_nodes.Count == 0)
        {
            return;
        }

        var total = (double)_nodes.Count;
        // A single node is shown at 50% so that progress does not sit at 0 for the whole run.
        if (total == 1)
        {
            var node = _nodes[0];

            UpdateProgress(node.Caption, 0.5);
            await Exchange(node, cancellation);
        }
        else
        {
            for (int i = 0; i < _nodes.Count; i++)
            {
                var node = _nodes[i];
                // With 4 nodes this reports 0, 0.25, 0.5 and 0.75, so this method itself never
                // reports 100%.
                UpdateProgress(node.Caption, i / total);
                await Exchange(node, cancellation);
            }
        }
    }

    private void UpdateProgress(string action, double v)
    {
        // The fraction becomes a percentage by truncation, e.g. 2/3 gives 66.67 and then 66, and
        // anything above 100 is clamped.
        byte currentProgress = (byte)(v * 100);
        if (currentProgress > 100)
        {
            currentProgress = 100;
        }

        _progressUpdate(new RunningOperationData(currentProgress)
        {
            Name = _stringLocalizerComposite[_deviceActionType.ToString()],
            CurrentAction = action
        });
    }

    /// <summary>
    /// Nodes whose page is not a Page, whose page type has no library key, or whose key is not in
    /// the configuration are skipped without any message.
    /// </summary>
    private async Task Exchange(TreeNode node, CancellationToken cancellationToken)
    {
        if (node.PageObj is Page pageObj &&
            pageObj.GetType().GetCustomAttribute<AtLibraryKeyAttribute>() is AtLibraryKeyAttribute keyAttribute &&
            _configuration.Pages.TryGetValue(keyAttribute.Value, out var page))
        {
            // Copying is needed only when the node holds a different instance from the configured
            // page, because the configured page is the one that runs the exchange.
            if (_deviceActionType == DeviceActionType.Write && pageObj != page)
            {
                CopyParametersValues(pageObj, page);
            }
            else if (_deviceActionType == DeviceActionType.Command && node.PageObj != page)
            {
                CopyPageExecuteState(pageObj, page);
            }
            else if (_deviceActionType == DeviceActionType.Read && node.PageObj != page &&
                     page.Data != null &&
                     pageObj.Data != null &&
                     page.Data.GetType() == pageObj.Data.GetType())
            {
                // Settings are copied only when both pages have data of the same runtime type.
                pageObj.Data.CopySettingsTo(page.Data);
            }

            if (node.PageObj != page)
            {
                // Each configured parameter is reset to Normal and then takes the state of the
                // node parameter with the same Symbol, so parameters with no match stay Normal.
                foreach (var parameter in page.Groups?.SelectMany(x => x.Parameters) ?? [])
                {
                    parameter.State = ParameterState.Normal;
                    var state = node.PageObj?.Groups.SelectMany(x => x.Parameters)
                        .FirstOrDefault(x => x.Symbol == parameter.Symbol);

                    if (state != null)
                    {
                        parameter.State = state.State;
                    }
                }
            }

            // The session is opened again for every node, before that page's exchange.
            await _session.OpenSoft(cancellationToken).ConfigureAwait(true);

            // The node's own page goes into the context, while the configured page performs the
            // exchange.
            var cntx = new PageExchangeContext(_deviceActionType, _session, node.PageObj, null);

            await page.Exchange(cntx, cancellationToken).ConfigureAwait(true);
            // Saving happens only after the exchange has finished.
            await TrySavePageData(page).ConfigureAwait(true);
        }
    }

    /// <summary>
    /// Commands are matched by Symbol and take the source's State. Only System-level parameters are
    /// matched by Symbol, and the source's Values are assigned to them. Unmatched items are left
    /// unchanged.
    /// </summary>
    private void CopyPageExecuteState(Page from, Page to)
    {
        var fromCommands = from.Commands ?? [];
        var toCommands = to.Commands ?? [];

        foreach (var cmd in fromCommands)
        {
            var target = toCommands.FirstOrDefault(x => x.Symbol == cmd.Symbol);
            if (target != null)
            {
                target.State = cmd.State;
            }
        }

        var toParameters = to.Groups?.SelectMany(x => x.Parameters).Where(x =>
                x.ParameterAccessLevel == ParameterAccessLevel.System)
            .ToArray() ?? [];

        var fromParameters = from.Groups?.SelectMany(x => x.Parameters).Where(x =>
                x.ParameterAccessLevel == ParameterAccessLevel.System)
            .ToArray() ?? [];

        foreach (var parameter in fromParameters)
        {
            var p2 = toParameters.FirstOrDefault(x => x.Symbol == parameter.Symbol);
            if (p2 != null)
            {
                p2.Values = parameter.Values;
            }
        }
    }

    private void CopyParametersValues(Page from, Page to)
    {
        // The names are reversed: this dictionary holds the configured page ("to") and the next
        // holds the node's page ("from"), so values flow from the node into the configured page.
        // Keys come from each parameter type's library key. A type without one gets a fresh GUID,
        // so it never matches. Two types sharing a key make ToDictionary throw.
        var fromParameters = to.Groups.SelectMany(x => x.Parameters)
            .ToDictionary(key => key.GetType().GetCustomAttribute<AtLibraryKeyAttribute>()?.Value ??
                                 $"{Guid.NewGuid()}", val => val);

        var toParameters = from.Groups.SelectMany(x => x.Parameters)
            .ToDictionary(key => key.GetType().GetCustomAttribute<AtLibraryKeyAttribute>()?.Value ??
                                 $"{Guid.NewGuid()}", val => val);

        // Configured states start at Normal, so parameters without a match end up Normal.
        foreach (var fp in fromParameters)
        {
            fp.Value.State = ParameterState.Normal;
        }

        foreach (var parameter in toParameters)
        {
            if (fromParameters.TryGetValue(parameter.Key, out var fromParam))
            {
                // If the node's parameter is incompatible, a localized warning names the
                // configured parameter, and that parameter keeps its own values.
                if (!CanApply(fromParam, parameter.Value))
                {
                    _runtime.LogWarning(string.Format(_stringLocalizerComposite["WARN_CANT_APPLY_PARAMTER_VALUE"],
                        fromParam.Caption));
                    fromParam.State = ParameterState.Normal;
                    continue;
                }

                // If the value counts differ, the configured parameter keeps its values and its
                // Normal state.
                if (parameter.Value.ParameterAccessLevel != parameter.Value.ParameterAccessLevel ||
                    parameter.Value.Values.Count != fromParam.Values.Count)
                {
                    continue;
                }
                else
                {
                    // Values are copied by index, which relies on the count check above.
                    fromParam.State = parameter.Value.State;
                    for (int j = 0; j < fromParam.Values.Count; j++)
                    {
                        fromParam.Values[j].Value = parameter.Value.Values[j].Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parameters are compatible only when they have the same number of values and each pair at the
    /// same index is compatible.
    /// </summary>
    private bool CanApply(Parameter p1, Parameter p2)
    {
        if (p1.Values.Count != p2.Values.Count)
        {
            return false;
        }

        for (int i = 0; i < p1.Values.Count; i++)
        {
            var v1 = p1.Values[i];
            var v2 = p2.Values[i];
            if (!CanApply(v1, v2))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Two null editors compare equal here, so values without editors pass the first three checks.
    /// </summary>
    private bool CanApply(ParameterValue v1, ParameterValue v2)
    {
        if (v1.Editor?.EditorsType != v2.Editor?.EditorsType)
        {
            return false;
        }

        if (v1.Editor?.EditorValueType != v2.Editor?.EditorValueType)
        {
            return false;
        }

        if (v1.Editor?.ValidValues?.Count != v2.Editor?.ValidValues?.Count)
        {
            return false;
        }

        // Only membership is checked, so the order of the valid values does not matter.
        if (v1.Editor?.ValidValues != null && v2.Editor?.ValidValues != null &&
            !v1.Editor.ValidValues.All(x => v2.Editor.ValidValues.Contains(x)))
        {
            return false;
        }

        // The incoming value must also pass the configured value's own validation.
        return v1.IsValid(v2.Value, out _);
    }

    /// <summary>
    /// Saving is synchronous, and the method returns an already completed task.
    /// </summary>
    private Task TrySavePageData(Page page)
    {
        if (_store != null)
        {
            page.Save(_store);
        }

        return Task.CompletedTask;
    }
}
