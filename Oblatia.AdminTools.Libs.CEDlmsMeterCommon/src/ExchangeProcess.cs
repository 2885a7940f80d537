/*
 * Runs a read, write or execute exchange with a device for each selected tree node in turn,
 * reporting progress before each one. For a node whose page object carries a library key, the page
 * registered under that key in the configuration is the one that talks to the device. Before the
 * exchange, values, command states or settings are copied from the node's page onto that page,
 * depending on the action. The session is then opened, the page exchanges through a page context,
 * its data is saved when a store was given, and the session is closed even if a step throws.
 */
#nullable disable
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon
{
    internal class ExchangeProcess
    {
        /// <summary>
        /// Its Pages map is keyed by the AtLibraryKeyAttribute value of a page type, and each entry
        /// holds the page instance that performs the device exchange.
        /// </summary>
        private readonly DlmsDeviceConfiguration _configuration;
        /// <summary>
        /// May be null, in which case TrySavePageData skips saving.
        /// </summary>
        private readonly IKeyValueStore _store;
        private IDeviceSession _session;
        private Actions _action;
        private List<TreeNode> _nodes;
        private UpdateProgressDelegate _progressUpdate;
        private readonly StringLocalizerComposite _stringLocalizerComposite;
        private readonly Runtime _runtime;

        public ExchangeProcess(DlmsDeviceConfiguration configuration, IKeyValueStore store,
            IDeviceSession session, Actions action, List<TreeNode> nodes, UpdateProgressDelegate progressUpdate,
            StringLocalizerComposite stringLocalizerComposite, Runtime runtime)
        {
            _configuration = configuration;
            _store = store;
            _session = session;
            _action = action;
            _nodes = nodes;
            _progressUpdate = progressUpdate;
            _stringLocalizerComposite = stringLocalizerComposite;
            _runtime = runtime;
        }

        public async Task RunExchange(CancellationToken cancellation = default)
        {
            // With no nodes, no progress is reported and the session is never opened.
            if (_nodes.Count == 0)
                return;

            // The count is held as a double so the division below yields fractions of the
            // total.
            double total = _nodes.Count;
            // With one node, i / total would report 0%, so a midpoint of 50% is shown instead.
            if (total == 1)
            {
                var node = _nodes[0];
                UpdateProgress(node.Caption, 0.5);

                await Exchange(node, cancellation);
            }
            else
            {
                for (var i = 0; i < _nodes.Count; i++)
                {
                    var node = _nodes[i];
                    // With 4 nodes this reports 0, 25, 50 and 75 percent, so 100% is never
                    // reported from this loop.
                    UpdateProgress(node.Caption, i / total);

                    await Exchange(node, cancellation);
                }
            }
        }

        private void UpdateProgress(string action, double v)
        {
            // The cast truncates, so 0.999 becomes 99.
            byte procent = (byte)(v * 100);
            if (procent > 100) procent = 100;

            // The operation name is the localized text looked up by the action enum's name.
            _progressUpdate(new RunningOperationData()
            {
                Name = _stringLocalizerComposite[_action.ToString()],
                CurrentAction = action,
                Progress = procent
            });
        }

        private async Task Exchange(TreeNode node, CancellationToken cancellationToken)
        {
            // A node without a page object, or whose page type lacks the key attribute, is skipped
            // without opening the session.
            if ((node.PageObj is { } page) && (page.GetType().GetCustomAttribute<AtLibraryKeyAttribute>() is { } key))
            {
                // A key absent from the configuration is also skipped silently.
                if (_configuration.Pages.TryGetValue(key.Value, out var pageInfo))
                {
                    try
                    {
                        // Copying only happens when the node holds a different instance from the
                        // configured page; if they are the same object, there is nothing to carry
                        // over.
                        if (_action == Actions.Read && page != pageInfo)
                        {
                            CopyParametersValues(page, pageInfo);
                        }
                        else if (_action == Actions.Execute && node.PageObj != pageInfo)
                        {
                            CopyPageExecuteState(page, pageInfo);
                        }
                        else if (_action == Actions.Write && node.PageObj != pageInfo)
                        {
                            // Settings are copied only when both pages have Data of the same
                            // runtime type.
                            if (pageInfo.Data != null && page.Data != null)
                            {
                                if (pageInfo.Data.GetType() == page.Data.GetType())
                                {
                                    page.Data.CopySettingsTo(pageInfo.Data);
                                }
                            }
                        }

                        // Every parameter of the configured page is reset to Displed, then takes
                        // the state of the node-page parameter with the same TagSymbol when one
                        // exists.
                        if (node.PageObj != pageInfo)
                        {
                            // Вручную чищу состояния
                            foreach (var parameter in pageInfo.Groups?.SelectMany(x => x.Parameters)
                                     ?? Array.Empty<Parameter>())
                            {
                                parameter.State = ParStates.Displed;
                                // Откопировали состояния экшенов
                                var copyedState = node.PageObj?.Groups.SelectMany(x => x.Parameters)
                                    .FirstOrDefault(x => x.TagSymbol == parameter.TagSymbol);
                                if (copyedState != null)
                                {
                                    parameter.State = copyedState.State;
                                }
                            }
                        }

                        // The try starts before OpenSoft, so CloseSoft in the finally runs even
                        // when copying or opening throws.
                        await _session.OpenSoft(cancellationToken).ConfigureAwait(true);

                        var pageContext = new PageExchangeContext(_action, _session);
                        await pageInfo.Exchange(pageContext, cancellationToken).ConfigureAwait(true);
                        // Saving comes after the exchange so the stored data reflects what the
                        // device returned.
                        await TrySavePageData(pageInfo).ConfigureAwait(true);
                        pageContext = null;
                    }
                    finally
                    {
                        await _session.CloseSoft(cancellationToken).ConfigureAwait(true);
                    }
                }
            }
        }

        /// <summary>
        /// Commands are matched by UniqueName and execute-type parameters by TagSymbol. Items with
        /// no counterpart are ignored, and null collections are treated as empty.
        /// </summary>
        private void CopyPageExecuteState(Page from, Page to)
        {
            var sourceCommands = from.Commands ?? new ObservableCollection<AtCommand>();
            var destinationCommands = to.Commands ?? new ObservableCollection<AtCommand>();

            foreach (var cmd in sourceCommands)
            {
                var find = destinationCommands.FirstOrDefault(x => x.UniqueName == cmd.UniqueName);
                if (find != null)
                    find.State = cmd.State;
            }

            var sourceExecutes = from.Groups?.SelectMany(x => x.Parameters)
                .Where(x => x.ParType == ParTypes.Execute).ToArray() ?? Array.Empty<Parameter>();
            var destinationExecutes = to.Groups?.SelectMany(x => x.Parameters)
                .Where(x => x.ParType == ParTypes.Execute).ToArray() ?? Array.Empty<Parameter>();

            foreach (var it in sourceExecutes)
            {
                var find = destinationExecutes.FirstOrDefault(x => x.TagSymbol == it.TagSymbol);
                if (find != null)
                {
                    find.Values = it.Values;
                }
            }
        }

        /// <summary>
        /// Parameters are keyed by the attribute on their runtime type. One without the attribute
        /// gets a fresh GUID, so it never matches the other side. Two parameters with the same key
        /// make ToDictionary throw.
        /// </summary>
        private void CopyParametersValues(Page from, Page to)
        {
            var dst = to.Groups.SelectMany(x => x.Parameters).ToDictionary(key =>
                    key.GetType().GetCustomAttribute<AtLibraryKeyAttribute>()?.Value
                    ?? $"{Guid.NewGuid()}",
                val => val);
            var src = from.Groups.SelectMany(x => x.Parameters).ToDictionary(key =>
                    key.GetType().GetCustomAttribute<AtLibraryKeyAttribute>()?.Value
                    ?? $"{Guid.NewGuid()}",
                val => val);

            // Every destination parameter starts as Displed; only matched, compatible ones get the
            // source state below.
            foreach (var kv in dst)
            {
                kv.Value.State = ParStates.Displed;
            }
            
            foreach (var kv in src)
            {
                if (dst.TryGetValue(kv.Key, out var parameter))
                {
                    // An incompatible value is logged as a warning with the parameter caption and
                    // left Displed.
                    if (!CanApply(parameter, kv.Value))
                    {
                        _runtime.LogWarning(string.Format(_stringLocalizerComposite["WARN_CANT_APPLY_PARAMTER_VALUE"],
                            parameter.Caption));
                        parameter.State = ParStates.Displed;
                    }
                    else
                    {
                        // A parameter type or value-count mismatch also leaves the destination
                        // Displed, with its values unchanged.
                        if (parameter.ParType != kv.Value.ParType)
                        {
                            continue;
                        }

                        if (kv.Value.Values.Count != parameter.Values.Count)
                        {
                            continue;
                        }
                        
                        parameter.State = kv.Value.State;

                        // Only each Value is assigned, so the destination ParValue objects keep
                        // their own editors and validators.
                        for (var i = 0; i < parameter.Values.Count; i++)
                        {
                            parameter.Values[i].Value = kv.Value.Values[i].Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parameters are compatible only when they have the same number of values and every pair
        /// at the same index passes the value check.
        /// </summary>
        private bool CanApply(Parameter p1, Parameter p2)
        {
            if (p1.Values.Count != p2.Values.Count)
            {
                return false;
            }

            for (var i = 0; i < p1.Values.Count; i++)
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
        /// Editor type, value type and valid-value count must match, and each destination valid
        /// value must be among the source's. The destination then validates the source value.
        /// Example: when both EditorObj are null, every comparison is null == null, so only IsValid
        /// decides.
        /// </summary>
        private bool CanApply(ParValue v1, ParValue v2)
        {
            if (v1.EditorObj?.EditorsType != v2.EditorObj?.EditorsType) return false;
            if (v1.EditorObj?.ValueType != v2.EditorObj?.ValueType) return false;
            if (v1.EditorObj?.ValidValues?.Count != v2.EditorObj?.ValidValues?.Count) return false;

            if (v1.EditorObj?.ValidValues != null && v2.EditorObj?.ValidValues != null)
            {
                if (!v1.EditorObj.ValidValues.All(x => v2.EditorObj.ValidValues.Contains(x)))
                    return false;
            }

            return v1.IsValid(v2.Value, out var errors);
        }

        /// <summary>
        /// The save is synchronous; the returned task is already complete.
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
}
