/*
 * Runs one device read, write or clone over a list of tree nodes. Each node's page is matched to a
 * configured page through the library-key attribute on its type. Values, states or settings are
 * copied between the two before the configured page exchanges with the session, and the configured
 * page is then saved to a key-value store if one was given. RunExchange drives the loop and turns
 * forced parameters' property-change events and finished pages into progress reports. Non-fatal
 * failures are gathered until every node has been tried, while fatal ones and cancellation end the
 * run at once.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.Libs.CE805M.Exceptions;
using Attrubutes = Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Utility;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
namespace Oblatia.AdminTools.Libs.CE805M.Common
{
    /// <summary>
    /// Each instance holds the inputs of one exchange run, all set in the constructor and never
    /// reassigned.
    /// </summary>
    internal class ExchangeProcess
    {
        private readonly CEDeviceConfiguration _configuration;
        private readonly IKeyValueStore _store;
        private IDeviceSession _session;
        private DeviceActionType _deviceActionType;
        private List<TreeNode> _nodes;
        private UpdateProgressDelegate _progressUpdate;
        private readonly ICEStringLocalizer _stringLocalizerComposite;
        private readonly Runtime _runtime;

        public ExchangeProcess(
            CEDeviceConfiguration configuration,
            IKeyValueStore store,
            IDeviceSession session,
            DeviceActionType deviceActionType,
            List<TreeNode> nodes,
            UpdateProgressDelegate progressUpdate,
            ICEStringLocalizer stringLocalizerComposite, 
			Runtime runtime)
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


        public async Task RunExchange(CancellationToken cancellation = default)
        {
            // An empty node list returns before any progress is reported, so the progress delegate
            // is never called.
            if (_nodes.Count == 0)
            {
                return;
            }
            NodesHelper nodesHelper = new NodesHelper(_nodes);

            // Forced parameters come from two places, the nodes themselves and the data sources of
            // CommonPageData pages. Only these are watched for execution-state changes.
            var allForcedParameters = nodesHelper.AllParameters.Where(x => x.State == ParameterState.Forced);

            var allForcedPageParameters = nodesHelper.AllNodes.Select(node => node.PageObj)
                .Where(page => page?.Data is CommonPageData)
                .Select(page => (CommonPageData)page.Data)
                .SelectMany(data => data.DataSource.OfType<Parameter>())
                .Where(param => param.State == ParameterState.Forced);


            // This query runs again each time it is enumerated, and it is only used for counting
            // below.
            var pages = nodesHelper.AllNodes.Select(node => node.PageObj)
                .Where(page => page?.Data is CommonPageData)
                .Select(page => (CommonPageData)page.Data);

            Parameter[] allParameters = allForcedParameters.Concat(allForcedPageParameters).ToArray();

            // The total is forced parameters, plus nodes whose page holds CommonPageData, plus
            // checked nodes whose page has data. For example, 3 + 2 + 4 gives 9.
            int totalElements = allParameters.Length + pages.Count()
                + nodesHelper.AllNodes.Where(x => x.PageObj != null && x.Checked)
                .Select(x => x.PageObj)
                .Count(x => x.Data != null);

            double processedElements = 0;
            object syncRoot = new object();
            void UpdateProgress()
            {
                double progress;
                lock (syncRoot)
                {
                    processedElements += 1;
                    // The first 10% is reserved for the start, and the rest is spread over the
                    // elements. With a total of 9, the first step gives 0.1 + 1/9 × 0.9 = 0.2. The
                    // ninth gives 1.0, which is clamped to 0.99.
                    progress = Math.Min(0.1 + (processedElements / totalElements * 0.9), 0.99);
                }
                this.UpdateProgress(Main.GetString("Exchange"), progress);
                // After the cap is reached, the counter goes back to zero, so the next step
                // reports 0.2 again in the example above.
                if (progress == 0.99)
                {
                    // Progress maximum reached, reset counter for next step
                    processedElements = 0;
                }
            }

            // Disposal at method exit removes every handler added below, including on exceptions
            // and cancellation.
            using var disposableContainer = new DisposableList();

            foreach (var it in allParameters)
            {
                // ExecState is reset before the handler is attached, so the reset itself does not
                // count as progress.
                if (it.ExecState != ParameterExecutionState.NoChanges)
                {
                    it.ExecState = ParameterExecutionState.NoChanges;
                }
                it.PropertyChanged += OnChange;
                // Removing a new delegate for the same local function works because delegate
                // equality compares the target and the method.
                disposableContainer.Add(() => { it.PropertyChanged -= OnChange; });
            }

            // Reports 0 first and then 0.1, the base from which per-element progress starts.
            this.UpdateProgress("", 0);
            this.UpdateProgress("", 0.1);

            List<string> errors = new List<string>();

            // Nodes are processed in list order, one at a time. A fatal UspdException or a
            // cancellation stops the remaining nodes. A non-fatal one is logged with the node
            // caption and then collected.
            for (int i = 0; i < _nodes.Count; i++)
            {
                TreeNode node = _nodes[i];
                try
                {
                    await Exchange(node, cancellation);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (UspdException ex)
                {
                    if (ex.IsFatal)
                        throw;

                    var msg = string.Format(Main.GetString("ErrorReadingPage"), node.Caption, ex.Message);
                    _runtime.LogWarning(msg);
                    errors.Add(ex.Message);
                }

                // Progress advances for every node whose page has data, whether its exchange
                // succeeded or not.
                if (node.PageObj?.Data != null)
                {
                    UpdateProgress();
                }
            }

            if (errors.Count > 0)
            {
                // The run is reported as non-fatal and carries only the last collected message.
                throw new UspdException(false, errors.Count > 0 ? errors.Last() : "Unexpected error");
            }


            // A parameter counts when its ExecState changes, or when its ExecStateDateTime changes
            // while it is Changed or Error, so one parameter may advance progress more than once.
            // The lock is re-entrant, so taking it again inside UpdateProgress does not block.
            void OnChange(object sender, PropertyChangedEventArgs e)
            {
                lock (syncRoot)
                {
                    if (e.PropertyName == "ExecState" ||
                        (e.PropertyName == "ExecStateDateTime" && (sender as Parameter)?.ExecState is ParameterExecutionState.Changed or ParameterExecutionState.Error))
                    {
                        UpdateProgress();
                    }
                }
            }
        }

        private void UpdateProgress(string action, double progressNormalized)
        {
            // The cast truncates, so 0.99 becomes 99 and 0.2 becomes 20.
            var progressInPercent = (byte)(progressNormalized * 100);
            if (progressInPercent > 100)
            {
                progressInPercent = 100;
            }
            var data = new RunningOperationData(progressInPercent)
            {
                Name = _stringLocalizerComposite[_deviceActionType.ToString()],
                CurrentAction = action
            };
            _progressUpdate(data);
        }

        /// <summary>
        /// Nodes without a page are skipped without error. So are pages whose type lacks the
        /// library-key attribute, and keys missing from the configuration.
        /// </summary>
        private async Task Exchange(TreeNode node, CancellationToken cancellationToken)
        {
            var page = node.PageObj;
            if (page == null)
            {
                return;
            }

            var data = page.GetType().GetCustomAttribute<Attrubutes.AtLibraryKeyAttribute>();
            if (data == null)
            {
                return;
            }

            if (_configuration.Pages.TryGetValue(data.Value, out Page _page))
            {
                // Copying runs only when the node's page is a different instance from the
                // configured one. Read copies parameter values, Clone copies command states and
                // read-write values, and Write copies settings only when both data objects have
                // the same runtime type.
                if (_deviceActionType == DeviceActionType.Read && page != _page)
                {
                    CopyParametersValues(page, _page);
                }
                else if (_deviceActionType == DeviceActionType.Clone && node.PageObj != _page)
                {
                    CopyPageExecuteState(page, _page);
                }
                else if (_deviceActionType == DeviceActionType.Write && node.PageObj != _page)
                {
                    if (_page.Data != null && page.Data != null && _page.Data.GetType() == page.Data.GetType())
                    {
                        page.Data.CopySettingsTo(_page.Data);
                    }
                }
                
                // Every configured parameter is first reset to Normal and then takes the state of
                // the node-page parameter with the same Symbol. Parameters with no match stay
                // Normal.
                if (node.PageObj != _page)
                {
                    foreach (var parameter in _page.Groups?.SelectMany(x => x.Parameters) ?? Array.Empty<Parameter>())
                    {
                        parameter.State = ParameterState.Normal;
                        var item = node.PageObj?.Groups?.SelectMany(x => x.Parameters)
                            .FirstOrDefault(x => x.Symbol == parameter.Symbol);
                        if (item != null)
                        {
                            parameter.State = item.State;
                        }

                    }
                }
                try
                {
                    try
                    {
                        // The context carries the node's own page along with the action and
                        // session. ConfigureAwait(true) resumes on the captured context.
                        await _page.Exchange(new PageExchangeContext(_deviceActionType, _session, node.PageObj), cancellationToken).ConfigureAwait(true);
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // A failure counts as fatal when the session is closed or the channel is
                        // not connected, and a missing channel also counts as not connected.
                        bool isFatal = _session.Status == DeviceSessionStatus.Closed
                            || _session.Channel?.ConnectionState != ConnectionStates.Connected;
                        throw new UspdException(isFatal, ex.Message, ex);
                    }
                }
                finally
                {
                    // The page is saved even when the exchange throws or is cancelled.
                    await TrySavePageData(_page).ConfigureAwait(true);
                }
            }
        }

        private void CopyPageExecuteState(Page from, Page to)
        {
            // Despite the names, toArr holds the source commands and fromArr holds the target's.
            // Commands are matched by Symbol, and only their State is copied.
            var toArr = from.Commands ?? new ObservableCollection<AtCommand>();
            var fromArr = to.Commands ?? new ObservableCollection<AtCommand>();
            foreach (var cmd in toArr)
            {
                var item = fromArr.FirstOrDefault(x => x.Symbol == cmd.Symbol);
                if (item != null)
                {
                    item.State = cmd.State;
                }
            }


            // Only READWRITE parameters take part, matched by Symbol. A missing Groups collection
            // gives an empty array.
            var itemsFrom = from.Groups?.SelectMany(x => x.Parameters).Where(x => x.ParameterAccessLevel == ParameterAccessLevel.READWRITE).ToArray() ?? [];
            var itemsTo = to.Groups?.SelectMany(x => x.Parameters).Where(x => x.ParameterAccessLevel == ParameterAccessLevel.READWRITE).ToArray() ?? [];
            foreach (var it in itemsFrom)
            {
                var item = itemsTo.FirstOrDefault(x => x.Symbol == it.Symbol);
                if (item != null)
                {
                    item.Values = it.Values;
                }
            }
        }

        private void CopyParametersValues(Page from, Page to)
        {
            // Parameters are keyed by the library-key attribute on their type. Those without it
            // get a fresh GUID, so they never match across pages. Two parameters with the same key
            // make ToDictionary throw.
            Dictionary<string, Parameter> keyValuePairs = to.Groups.SelectMany(x => x.Parameters).ToDictionary(
                   key => key.GetType().GetCustomAttribute<Attrubutes.AtLibraryKeyAttribute>()?.Value ?? $"{Guid.NewGuid()}",
                   val => val
               );
            Dictionary<string, Parameter> keyValuePairsTemplate = from.Groups.SelectMany(x => x.Parameters).ToDictionary(
                key => key.GetType().GetCustomAttribute<Attrubutes.AtLibraryKeyAttribute>()?.Value ?? $"{Guid.NewGuid()}",
                val => val
            );
            // All target parameters are reset to Normal first, so any without a compatible source
            // end up Normal.
            foreach (var pair in keyValuePairs)
                pair.Value.State = ParameterState.Normal;
            foreach (var pair in keyValuePairsTemplate)
            {
                if (keyValuePairs.TryGetValue(pair.Key, out var parameter))
                {
                    // Incompatible pairs are logged with the target caption and left unchanged.
                    if (!CanApply(parameter, pair.Value))
                    {
                        _runtime.LogWarning(string.Format(_stringLocalizerComposite["WARN_CANT_APPLY_PARAMTER_VALUE"], parameter.Caption));
                        parameter.State = ParameterState.Normal;
                        continue;
                    }

                    // Values are copied by position, and only when the access levels and value
                    // counts match.
                    if (pair.Value.ParameterAccessLevel == parameter.ParameterAccessLevel && pair.Value.Values.Count == parameter.Values.Count)
                    {
                        parameter.State = pair.Value.State;
                        for (int i = 0; i < parameter.Values.Count; i++)
                        {
                            parameter.Values[i].Value = pair.Value.Values[i].Value;
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Two parameters are compatible when they have the same number of values and each pair at
        /// the same index is compatible.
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
        /// Editors must agree on type, value type and valid-value count, and every valid value of
        /// the first must appear in the second. Two missing editors pass these checks. Finally, the
        /// target value must accept the source value as valid.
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
            if (v1.Editor?.ValidValues != null)
            {
                if (v2.Editor?.ValidValues != null && !v1.Editor.ValidValues.All(x => v2.Editor.ValidValues.Contains(x)))
                {
                    return false;
                }
            }

            return v1.IsValid(v2.Value, out _);
        }

        /// <summary>
        /// Saving happens synchronously. Without a store nothing is saved, and the completed task
        /// is returned either way.
        /// </summary>
        private Task TrySavePageData(Page page)
        {
            if (_store != null)
            {
                page.Save(_store);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Dispose runs the actions in the order they were added and swallows their exceptions, so
        /// one failing unsubscription does not stop the rest. Each action is removed after it runs,
        /// so a second Dispose does nothing.
        /// </summary>
        private class DisposableList : IDisposable
        {
            private List<DisposableAction> _disposableActions = new List<DisposableAction>();

            public void Add(Action onDispose)
            {
                _disposableActions.Add(new DisposableAction(onDispose));
            }

            public void Dispose()
            {
                while (_disposableActions.Count > 0)
                {
                    try
                    {
                        _disposableActions[0].Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    _disposableActions.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Wraps a single action so it can be run through IDisposable.
        /// </summary>
        private class DisposableAction : IDisposable
        {
            private Action _dispose;

            public DisposableAction(Action dispose)
            {
                _dispose = dispose;
            }

            public void Dispose()
            {
                _dispose.Invoke();
            }
        }
    }
}
