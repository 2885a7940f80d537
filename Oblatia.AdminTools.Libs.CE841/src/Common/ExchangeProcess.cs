/*
 * Runs one device exchange over a list of tree nodes and reports its progress to a callback. The
 * public Exchange method collects the parameters marked to send and the common page data,
 * subscribes to their property changes and walks the nodes in order. For each node it finds the
 * configured page that matches the node's page and copies values, command states or settings into
 * it according to the action type. It then syncs parameter states, opens the session, runs the
 * page exchange, saves the page to the store and closes the session. Progress starts at 10% and
 * grows with each counted step, capped at 99%.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Utility;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;


namespace Oblatia.AdminTools.Libs.CE841.Common
{

    internal class ExchangeProcess
    {
        /// <summary>
        /// Holds the configured page instances, looked up by library key; exchanges run on these
        /// rather than on the node pages.
        /// </summary>
        private readonly CEDeviceConfiguration _configuration;
        /// <summary>
        /// Optional store; when it is null, page data is not saved.
        /// </summary>
        private readonly IKeyValueStore _store;
        private IDeviceSession _session;
        private DeviceActionType _deviceActionType;
        private List<TreeNode> _nodes;
        private UpdateProgressDelegate _progressUpdate;
        private readonly ICEStringLocalizer _stringLocalizerComposite;
        private readonly Runtime _runtime;

        /// <summary>
        /// Only stores its arguments; the exchange starts in Exchange.
        /// </summary>
        public ExchangeProcess(CEDeviceConfiguration configuration, IKeyValueStore store, IDeviceSession session, DeviceActionType deviceActionType, List<TreeNode> nodes, UpdateProgressDelegate progressUpdate, ICEStringLocalizer stringLocalizerComposite, Runtime runtime)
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


        public async Task Exchange(CancellationToken cancellation = default)
        {
            // With no nodes there is nothing to do, and no progress is ever reported.
            if (_nodes.Count == 0)
                return;

            NodesHelper helper = new NodesHelper(_nodes);
            // Gathers the ToSend parameters from the helper's flat list together with those found
            // in the data sources of common page data.
            var toSend = helper.AllParameters.Where(x => x.State == ParameterState.ToSend).Concat(helper.AllNodes.
                Select(node => node.PageObj).
                Where(page => page?.Data is CommonPageData).
                Select(page => (CommonPageData)page!.Data).SelectMany(data => data.DataSource.OfType<Parameter>()).
                Where(param => param.State == ParameterState.ToSend))
                .ToArray();

            var pages = helper.AllNodes.
                Select(node => node.PageObj).
                Where(page => page?.Data is CommonPageData).
                Select(page => (CommonPageData)page!.Data).ToArray();

            // The total counts parameters to send, plus common data pages, plus checked nodes
            // whose page has data. Example: 4 parameters, 2 pages and 3 checked pages give 9.
            double totalElements = toSend.Length + pages.Length + helper.AllNodes.Where(x => x.PageObj != null && x.Checked).Select(x => x.PageObj).Where(x => x!.Data != null).Count();
            double processedElements = 0;
            // Guards the shared counter, because parameter change events and the node loop both
            // increment it.
            var syncRoot = new object();

            void UpdateProgress()
            {
                lock (syncRoot)
                {
                    processedElements++;
                    // The first 10% is reserved and the remaining 90% is spread over the elements.
                    // Example: 3 of 9 done gives 0.1 + 0.3 = 0.4. The result is capped at 0.99 so
                    // the bar stays short of done.
                    var progress = Math.Min(0.1 + processedElements / totalElements * 0.9, 0.99);
                    this.UpdateProgress(nameof(DeviceActionType.Exchange), progress);
                    // Once the cap is reached the counter restarts from zero, so later increments
                    // climb again from 10%.
                    if (progress == 0.99)
                        processedElements = 0;
                }
            }

            void PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                lock (syncRoot)
                {
                    // Reacts to ExecState or ExecStateDateTime changes on subscribed parameters by
                    // counting one step.
                    if (e.PropertyName == nameof(Parameter.ExecState) ||
                        e.PropertyName == nameof(Parameter.ExecStateDateTime) &&
                        sender is Parameter parameter &&
                        parameter.ExecState is ParameterExecutionState.Alocated or ParameterExecutionState.Executed)
                    {
                        UpdateProgress();
                    }
                }
            }
            // Disposing the container at method exit unsubscribes every handler, including when a
            // node exchange throws or is cancelled.
            using var disposableContainer = new DisposableList();

            foreach (var it in toSend)
            {
                // The reset happens before the handler is attached, so it is not counted as
                // progress.
                if (it.ExecState != ParameterExecutionState.WaitingForExecute)
                    it.ExecState = ParameterExecutionState.WaitingForExecute;
                it.PropertyChanged += PropertyChanged;
                // Registers the matching unsubscribe so the handler does not outlive this
                // exchange.
                disposableContainer.Add(() => it.PropertyChanged -= PropertyChanged);
            }

            // Reports 0 and then the reserved 10% before any node runs, with an empty action name.
            this.UpdateProgress("", 0);
            this.UpdateProgress("", 0.1);

            // Nodes run one after another in list order. Only the top-level list is walked, and a
            // failure in one node stops the rest.
            for (int pageIndex = 0; pageIndex < _nodes.Count; pageIndex++)
            {
                var node = _nodes[pageIndex];
                await Exchange(node, cancellation);
                if (node.PageObj?.Data != null)
                    UpdateProgress();
            }
        }
        private void UpdateProgress(string action, double progressNormalized)
        {
            // The fraction becomes a whole percent by truncation, so 0.557 gives 55.
            byte progressPercent = (byte)(progressNormalized * 100);
            if (progressPercent > 100) progressPercent = 100;

            var progressData = new RunningOperationData(progressPercent)
            {
                Name = _stringLocalizerComposite[_deviceActionType.ToString()],
                CurrentAction = action
            };

            _progressUpdate.Invoke(progressData);

        }


        /// <summary>
        /// Pages whose type has no library key attribute, or whose key is not in the configuration,
        /// are skipped without error.
        /// </summary>
        private async Task Exchange(TreeNode node, CancellationToken cancellationToken)
        {
            var page = node.PageObj;
            if (page != null)
            {
                var typeName = page.GetType().GetCustomAttribute<AtLibraryKeyAttribute>();
                if (typeName != null)
                {
                    if (_configuration.Pages.TryGetValue(typeName.Value, out var rnd))
                    {
                        Exception? exctemp = null;

                        try
                        {
                            // The copy step depends on the action type and is skipped when the
                            // node already holds the configured instance. Settings are copied only
                            // when both data objects exist and share a runtime type.
                            if (_deviceActionType == DeviceActionType.GetValues && page != rnd)
                                CopyParametersValues(page, rnd);
                            else if (_deviceActionType == DeviceActionType.ExecuteCommand && node.PageObj != rnd)
                                CopyPageExecuteState(page, rnd);
                            else if (_deviceActionType == DeviceActionType.GetSetting && node.PageObj != rnd && rnd.Data != null && page.Data != null && rnd.Data.GetType() == page.Data.GetType())
                                page.Data.CopySettingsTo(rnd.Data);

                            if (node.PageObj != rnd)
                            {
                                // Every configured parameter first becomes Ignored and then takes
                                // the state of the node parameter with the same Symbol. Only
                                // parameters the node page has, and has marked, take part.
                                foreach (var parameter in rnd.Groups?.SelectMany(x => x.Parameters) ?? [])
                                {
                                    parameter.State = ParameterState.Ignored;
                                    var sourceParameter = node.PageObj?.Groups.SelectMany(x => x.Parameters).FirstOrDefault(x => x.Symbol == parameter.Symbol);
                                    if (sourceParameter != null)
                                        parameter.State = sourceParameter.State;
                                }
                            }

                            // ConfigureAwait(true) resumes each step on the captured context.
                            await _session.OpenSoft(cancellationToken).ConfigureAwait(true);

                            // The context carries the node's page while the exchange itself runs
                            // on the configured page.
                            var context = new PageExchangeContext(_deviceActionType, _session, node.PageObj!, null);

                            await rnd.Exchange(context, cancellationToken).ConfigureAwait(true);
                            await TrySavePageData(rnd).ConfigureAwait(true);
                        }
                        catch (Exception exc)
                        {
                            exctemp = exc;
                        }
                        // The session is closed soft whether or not the exchange failed, and the
                        // same token is used.
                        await _session.CloseSoft(cancellationToken).ConfigureAwait(true);

                        if (exctemp != null)
                            ExceptionDispatchInfo.Capture(exctemp).Throw();
                    }
                }
            }
        }

        private void CopyPageExecuteState(Page from, Page to)
        {
            // Command states are matched by Symbol, and commands missing on the target are passed
            // over.
            foreach (var cmd in from.Commands ?? [])
            {
                var toCmd = to.Commands?.FirstOrDefault(x => x.Symbol == cmd.Symbol);
                if (toCmd != null)
                    toCmd.State = cmd.State;
            }
            // Only parameters with Write access take part on both sides.
            var fromParameters = from.Groups?.SelectMany(x => x.Parameters).Where(x => x.ParameterAccessLevel == ParameterAccessLevel.Write).
                ToArray() ?? Array.Empty<Parameter>();
            var toParameters = to.Groups?.SelectMany(x => x.Parameters).Where(x => x.ParameterAccessLevel == ParameterAccessLevel.Write).
                ToArray() ?? Array.Empty<Parameter>();

            foreach (var it in fromParameters)
            {
                var toParameter = toParameters.FirstOrDefault(x => x.Symbol == it.Symbol);
                if (toParameter != null)
                    toParameter.Values = it.Values;
            }
        }


        /// <summary>
        /// Copies values from the parameters of the from page into the matching parameters of the
        /// to page, matched by the library key on each parameter's type.
        /// </summary>
        private void CopyParametersValues(Page from, Page to)
        {
            // Parameters without the key get a fresh Guid string, so they never match and never
            // collide. A repeated key on one page makes ToDictionary throw.
            var fromDic = to.Groups.SelectMany(x => x.Parameters).ToDictionary(key =>
            {
                var attrName = key.GetType().GetCustomAttribute<AtLibraryKeyAttribute>();
                if (attrName != null)
                    return attrName.Value;
                else
                    return $"{Guid.NewGuid()}";
            }, val => val);

            var toDic = from.Groups.SelectMany(x => x.Parameters).ToDictionary(key =>
            {
                var attrName = key.GetType().GetCustomAttribute<AtLibraryKeyAttribute>();
                if (attrName != null)
                    return attrName.Value;
                else
                    return $"{Guid.NewGuid()}";
            }, val => val);

            // Every target parameter starts Ignored, so only those that receive a value take the
            // source state.
            foreach (var fromItem in fromDic)
                fromItem.Value.State = ParameterState.Ignored;

            foreach (var toItem in toDic)
            {
                if (fromDic.TryGetValue(toItem.Key, out var parameter))
                {
                    // When the shape or validity differs, a localized warning naming the parameter
                    // caption is logged and the target stays Ignored.
                    if (!CanApply(parameter, toItem.Value))
                    {
                        _runtime.LogWarning(string.Format(_stringLocalizerComposite["WARN_CANT_APPLY_PARAMTER_VALUE"], parameter.Caption));
                        parameter.State = ParameterState.Ignored;
                        continue;
                    }

                    if (toItem.Value.ParameterAccessLevel == toItem.Value.ParameterAccessLevel && toItem.Value.Values.Count == parameter.Values.Count)
                    {
                        parameter.State = toItem.Value.State;
                        // Values are copied element by element at equal indexes, once their counts
                        // are known to be equal.
                        for (int i = 0; i < parameter.Values.Count; i++)
                        {
                            parameter.Values[i].Value = toItem.Value.Values[i].Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Two parameters match only if they have the same number of values and every pair at the
        /// same index passes the value check.
        /// </summary>
        private bool CanApply(Parameter p1, Parameter p2)
        {
            if (p1.Values.Count != p2.Values.Count)
                return false;

            for (int index = 0; index < p1.Values.Count; index++)
            {
                var destination = p1.Values[index];
                var source = p2.Values[index];
                if (!CanApply(destination, source))
                    return false;
            }
            return true;
        }

        private bool CanApply(ParameterValue destination, ParameterValue source)
        {
            // The editor kinds, value types and valid value counts must agree, and a null editor
            // on one side only fails the check.
            if (destination.Editor?.EditorsType != source.Editor?.EditorsType)
                return false;
            if (destination.Editor?.EditorValueType != source.Editor?.EditorValueType)
                return false;
            if (destination.Editor?.ValidValues?.Count != source.Editor?.ValidValues?.Count)
                return false;

            if (destination.Editor?.ValidValues != null)
            {
                if (source.Editor?.ValidValues != null)
                {
                    // Every valid value of the destination must also be among the source's valid
                    // values.
                    if (!destination.Editor.ValidValues.All(x => source.Editor.ValidValues.Contains(x)))
                        return false;
                }
            }

            // Finally the destination itself must accept the source's current value.
            return destination.IsValid(source.Value, out _);
        }


        /// <summary>
        /// Saves synchronously and logs any failure instead of throwing, so one failed save does
        /// not stop the exchange. The Task return is always already completed.
        /// </summary>
        private Task TrySavePageData(Page page)
        {
            if (_store != null)
            {
                try
                {
                    page.Save(_store);
                }
                catch (Exception exc)
                {
                    _runtime.LogError(exc.Message);
                }
            }
            return Task.CompletedTask;
        }




        private class DisposableList : IDisposable
        {
            public void Add(Action onDispose)
            {
                _disposableActions.Add(new DisposableAction(onDispose));
            }
            public void Dispose()
            {
                // Runs the actions in the order they were added and swallows any exception. Each
                // entry is removed even if its action threw, so the loop always ends.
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
            List<DisposableAction> _disposableActions = new List<DisposableAction>();
        }
        private class DisposableAction : IDisposable
        {
            private Action _onDispose;
            public DisposableAction(Action dispose)
            {
                _onDispose = dispose;
            }
            public void Dispose()
            {
                // Runs the action it was given, once per Dispose call.
                _onDispose.Invoke();
            }
        }

    }
}
