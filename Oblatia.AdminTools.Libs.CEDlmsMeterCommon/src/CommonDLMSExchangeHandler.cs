/*
 * Runs a read, write or execute exchange with a device for each page node in a tree and reports
 * progress as it goes. Exchange(CancellationToken) walks the nodes in order and calls the per-node
 * Exchange for each one. That method finds the device page registered under the same library key,
 * copies values or state into it, opens the session, exchanges the page, saves its data and closes
 * the session. Progress moves from 10% to at most 99%: one step each time a changed parameter
 * finishes executing or fails, and one step after each node with page data.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Utility;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon;

/// <summary>
/// The handler is built for one action type and one list of root nodes. All device work goes
/// through the shared session, which is opened and closed once per node that has a matching device
/// page.
/// </summary>
internal sealed class CommonDLMSExchangeHandler(
    CEDeviceConfiguration configuration,
    IKeyValueStore store,
    IDeviceSession session,
    DeviceActionType deviceActionType,
    List<TreeNode> nodes,
    UpdateProgressDelegate progressUpdate,
    ICEStringLocalizer stringLocalizerComposite,
    Runtime runtime)
{
    private readonly CEDeviceConfiguration _configuration = configuration;
    private readonly IKeyValueStore _store = store;
    private IDeviceSession _session = session;
    private DeviceActionType _deviceActionType = deviceActionType;
    private List<TreeNode> _nodes = nodes;
    private UpdateProgressDelegate _progressUpdate = progressUpdate;
    private readonly ICEStringLocalizer _stringLocalizerComposite = stringLocalizerComposite;
    private readonly Runtime _runtime = runtime;   

    public async Task Exchange(CancellationToken cancellation = default)
    {
        // An empty node list returns before any progress is reported, so the callback never sees
        // 0%.
        if (_nodes.Count == 0)
            return;

        var helper = new NodesHelper(_nodes);

        // Only parameters already marked Changed are subscribed to, so only they add progress
        // steps when they finish.
        var allParameters = helper.AllParameters
            .Where(x => x.State == ParameterState.Changed)
            .ToArray();

        // The total is the changed parameters plus the checked nodes whose page has data. For
        // example, 4 changed parameters and 6 such pages give 10 steps.
        var totalElements =
            allParameters.Length +
            helper.AllNodes
                .Where(x => x.PageObj != null && x.Checked)
                .Select(x => x.PageObj)
                .Count(x => x.Data != null);

        double processedElements = 0;
        var syncRoot = new object();

        //Для подписки на изменения в параметрах для индикации процесса
        var disposableContainer = new DisposableList();

        try
        {
            void IncreaseProgress()
            {
                processedElements += 1;
                // Exchange work maps onto the range 0.1 to 0.99, so it never shows 100%. With 10
                // steps, after 3 steps this gives 0.1 + 0.3 × 0.9 = 0.37, or 37%. If the total is
                // 0, the division gives infinity and Math.Min holds the value at 0.99.
                var p = Math.Min(0.1 + processedElements / totalElements * 0.9, 0.99);
                UpdateProgress("Exchange", p);
            }

            void ChildPropertyChanged(object? sender, PropertyChangedEventArgs e)
            {
                lock (syncRoot)
                {
                    // Only the ExecState change that ends in Executed or Failed counts. The lock
                    // guards the counter, because these events may be raised from the exchange's
                    // own continuations.
                    if (e.PropertyName == nameof(Parameter.ExecState) &&
                        (sender is Parameter { ExecState: ParameterExecutionState.Executed or ParameterExecutionState.Failed }))
                    {
                        IncreaseProgress();
                    }
                }
            }

            foreach (var it in allParameters)
            {
                it.PropertyChanged += ChildPropertyChanged;
                // Each subscription is paired with its unsubscription in the container, so the
                // outer finally detaches every handler even when the exchange throws.
                disposableContainer.Add(onDispose: () => it.PropertyChanged -= ChildPropertyChanged);
            }

            // Sending 0 and then 0.1 shows that the operation has started before any node is
            // processed.
            UpdateProgress("", 0);
            UpdateProgress("", 0.1);

            var exceptions = new List<Exception>();
            foreach (var node in _nodes)
            {
                // Cancellation is checked only between nodes. A node that is already running stops
                // only if its own exchange honours the token.
                cancellation.ThrowIfCancellationRequested();

                var actionLogMsg = _deviceActionType switch
                {
                    DeviceActionType.Read => Resources.Log_ExchangeAction_Action_Read,
                    DeviceActionType.Write => Resources.Log_ExchangeAction_Action_Write,
                    DeviceActionType.Execute => Resources.Log_ExchangeAction_Action_Execute,
                    _ => ""
                };

                _runtime.LogInfo(string.Format(Resources.Log_ExchangeAction_Start, actionLogMsg, node.Caption));
                try
                {
                    // The errors below are sorted into three groups. Cancellation ends the run at
                    // once. Exceptions that require the session to close, or that forbid going on,
                    // are rethrown. All other exceptions are collected so the remaining nodes
                    // still run.
                    await Exchange(node: node, cancellationToken: cancellation);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (AtException ex)
                {
                    // An AtException that does not require closing the session is only logged as a
                    // warning, and the loop goes on to the next node.
                    if (ex.IsCloseSessionRequired)
                        throw;

                    _runtime.LogWarning(ex.Message);
                }
                catch (UnsupportedDataException ex)
                {
                    if (!ex.CanContinueExecute)
                        throw;

                    _runtime.LogWarning(ex.Message);
                }
                catch (Exception ex)
                {
                    // Unclassified failures are kept rather than thrown, so one bad page does not
                    // stop the other pages from being exchanged.
                    exceptions.Add(ex);
                }
                finally
                {
                    _runtime.LogInfo(string.Format(Resources.Log_ExchangeAction_End, actionLogMsg, node.Caption));
                    // This step fires whether or not the node succeeded. It matches the pages with
                    // data that were counted in the total.
                    if (node.PageObj?.Data != null)
                        IncreaseProgress();
                }

            }

            // Collected failures are reported together, once every node has been attempted.
            if (exceptions.Count > 0)
            {
                throw new AggregateException(
                    message: "Exception during exchange process",
                    innerExceptions: exceptions);
            }

        }
        finally
        {
            // Every parameter handler is detached, even on cancellation or a rethrown exception.
            disposableContainer.Dispose();
        }
    }

    /// <summary>
    /// Wraps a delegate so it can be stored and run as an IDisposable.
    /// </summary>
    private class DisposableAction(Action dispose) : IDisposable
    {
        private Action _dispose = dispose;
        public void Dispose() => _dispose();
    }

    private class DisposableList : IDisposable
    {
        private List<DisposableAction> _disposableActions = new();

        public void Add(Action onDispose)
        {
            _disposableActions.Add(new DisposableAction(onDispose));
        }
        public void Dispose()
        {
            // Actions run in the order they were added. Each one is removed after it runs even if
            // it threw, because the empty catch swallows the error, so one bad action cannot stop
            // the others.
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

    private void UpdateProgress(string action, double progressNormalized)
    {
        // The cast truncates, so 0.999 becomes 99 and 0.37 becomes 37. Values above 100 are
        // clamped to 100.
        var progressPercent = (byte)(progressNormalized * 100d);
        if (progressPercent > 100)
            progressPercent = 100;

        var pData = new RunningOperationData(progress: progressPercent)
        {
            Name = _stringLocalizerComposite[_deviceActionType.ToString()],
            CurrentAction = action
        };

        _progressUpdate.Invoke(pData);
    }

    private async Task Exchange(
        TreeNode node,
        CancellationToken cancellationToken)
    {
        // A node is exchanged only if its page type has a library key attribute and the
        // configuration holds a device page under that key. Otherwise nothing happens and no
        // session is opened.
        if (node.PageObj is { } developPage &&
            developPage.GetType().GetCustomAttribute<AtLibraryKeyAttribute>() is { } attribute &&
            _configuration.Pages.TryGetValue(key: attribute.Value, out var devicePage))
        {
            Exception? exception = null;
            try
            {
                // The copy depends on the action. Write copies parameter values, and Execute
                // copies command states and action values. Read copies settings only when both
                // pages have data of the same runtime type. Each copy is skipped when the node's
                // page is already the device page.
                if (_deviceActionType == DeviceActionType.Write && developPage != devicePage)
                    CopyParametersValues(from: developPage, to: devicePage);
                else if (_deviceActionType == DeviceActionType.Execute && node.PageObj != devicePage)
                    CopyPageExecuteState(from: developPage, to: devicePage);
                else if (_deviceActionType == DeviceActionType.Read && node.PageObj != devicePage && devicePage.Data is not null && developPage.Data is not null && devicePage.Data.GetType() == developPage.Data.GetType())                   
                    developPage.Data.CopySettingsTo(devicePage.Data);

                if (node.PageObj != devicePage)
                {
                    // Every device page parameter is first reset to None. It then takes the state
                    // of the node page parameter with the same Symbol, so only parameters flagged
                    // on the node page take part.
                    foreach (var parameter in devicePage.Groups?.SelectMany(x => x.Parameters) ?? Array.Empty<Parameter>())
                    {
                        parameter.State = ParameterState.None;
                        if (node.PageObj?.Groups.SelectMany(x => x.Parameters).FirstOrDefault(x => x.Symbol == parameter.Symbol) is Parameter keyParameter)
                            parameter.State = keyParameter.State;
                    }
                }               


                //откроем сессию
                await _session.OpenSoft(cancellationToken).ConfigureAwait(true);
                // The context carries the node's own page, while the exchange runs on the device
                // page.
                var context = new PageExchangeContext(
                            DeviceActionType: _deviceActionType,
                            Session: _session,
                            page: node.PageObj,
                            null);
                
                await devicePage.Exchange(context, cancellationToken).ConfigureAwait(true);

                // The page is saved only after a successful exchange. Save errors are logged by
                // TrySavePageData and never thrown.
                await TrySavePageData(devicePage).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                // The error is held here so that the session is still closed before it is
                // rethrown.
                exception = ex;
            }

            /*возможно до закрытия сессии нужно прочитать общие параметры, 
            тогда закроем сессию после exchange, и только до этого бросим исключение если поймали*/
            await _session.CloseSoft(cancellationToken).ConfigureAwait(true);

            if (exception != null)
            {
                // Rethrowing through ExceptionDispatchInfo keeps the original stack trace. This
                // lets the caller's type-specific catch blocks see the real exception type.
                ExceptionDispatchInfo.Capture(exception).Throw();
            }
        }
    }

    /// <summary>
    /// Commands are matched by Symbol and take the source command's state. Commands with no match
    /// in the target are ignored.
    /// </summary>
    private void CopyPageExecuteState(Page from, Page to)
    {
        var fromCommands = from.Commands ?? new();
        var toCommands = to.Commands ?? new();

        foreach (var cmd in fromCommands)
        {
            var toCmd = toCommands.FirstOrDefault(x => x.Symbol == cmd.Symbol);
            if (toCmd != null)
                toCmd.State = cmd.State;
        }

        // Only parameters with ReadWriteAction access are carried over for execution. A null
        // Groups list is treated as empty.
        var fromParameters = from.Groups
            ?.SelectMany(x => x.Parameters)
            .Where(x => x.ParameterAccessLevel == ParameterAccessLevel.ReadWriteAction)
            .ToArray() ?? Array.Empty<Parameter>();

        var toParameters = to.Groups
            ?.SelectMany(x => x.Parameters)
            .Where(x => x.ParameterAccessLevel == ParameterAccessLevel.ReadWriteAction)
            .ToArray() ?? Array.Empty<Parameter>();

        foreach (var it in fromParameters)
        {
            if (toParameters.FirstOrDefault(x => x.Symbol == it.Symbol) is Parameter parameter)
            {
                parameter.Values = it.Values;
            }
        }
    }

    private void CopyParametersValues(Page from, Page to)
    {
        // Parameters are keyed by the library key attribute on their type. A parameter without
        // that attribute gets a fresh GUID key, so it can never match. Two parameters with the
        // same key make ToDictionary throw an ArgumentException.
        var parametersKeys = to.Groups
            .SelectMany(x => x.Parameters)
            .ToDictionary(
                keySelector: key => key.GetType().GetCustomAttribute<AtLibraryKeyAttribute>()?.Value ?? $"{Guid.NewGuid()}",
                elementSelector: val => val
            );

        var copyParametersKeys = from.Groups
            .SelectMany(x => x.Parameters)
            .ToDictionary(
                keySelector: key => key.GetType().GetCustomAttribute<AtLibraryKeyAttribute>()?.Value ?? $"{Guid.NewGuid()}",
                elementSelector: val => val
            );

        // Every target parameter starts at None, so only parameters that are copied successfully
        // below keep a state from the source.
        foreach (var parameter in parametersKeys)
        {
            parameter.Value.State = ParameterState.None;
        }

        foreach (var parameter in copyParametersKeys)
        {
            if (parametersKeys.TryGetValue(parameter.Key, out var it))
            {
                // A value that fails the compatibility check is logged and left at None, so the
                // write skips that parameter.
                if (!CanApply(it, parameter.Value))
                {
                    _runtime.LogWarning(string.Format(_stringLocalizerComposite["WARN_CANT_APPLY_PARAMTER_VALUE"], it.Caption));
                    it.State = ParameterState.None;
                    continue;
                }

                if (parameter.Value.ParameterAccessLevel == parameter.Value.ParameterAccessLevel &&
                    parameter.Value.Values.Count == it.Values.Count)
                {
                    // The state is copied first, and then each value is copied position by
                    // position. The count check above keeps the indexes in range.
                    it.State = parameter.Value.State;
                    for (int i = 0; i < it.Values.Count; i++)
                    {
                        it.Values[i].Value = parameter.Value.Values[i].Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Two parameters are compatible only if they have the same number of values and every pair at
    /// the same position is compatible.
    /// </summary>
    private bool CanApply(Parameter p1, Parameter p2)
    {
        if(p1.Values.Count != p2.Values.Count)
            return false;

        for (int i = 0; i < p1.Values.Count; i++) 
        {
            var d = p1.Values[i];
            var s = p2.Values[i];
            if (!CanApply(d, s))
                return false;

        }

        return true;

    }

    /// <summary>
    /// Editor type, value type and the number of valid values must all match. When both editors are
    /// missing, these checks compare null with null and pass.
    /// </summary>
    private bool CanApply(ParameterValue destination, ParameterValue source)
    {
        if (destination.Editor?.EditorsType != source.Editor?.EditorsType)
            return false;

        if (destination.Editor?.EditorValueType != source.Editor?.EditorValueType)
            return false;

        if (destination.Editor?.ValidValues?.Count != source.Editor?.ValidValues?.Count)
            return false;

        // Every valid value of the destination must also appear in the source list. Since the
        // counts are equal, this fails whenever the source's entries do not cover all of the
        // destination's.
        if (destination.Editor?.ValidValues is not null)
        {
            if(source.Editor?.ValidValues is not null)
            {
                if (!destination.Editor.ValidValues.All(x => source.Editor.ValidValues.Contains(x)))
                    return false;
            }
        
        }

        // The last check asks the destination whether it would accept the source's current value.
        // The validation message is thrown away.
        return destination.IsValid(source.Value, out var _);
    }

    /// <summary>
    /// The work runs synchronously and returns a completed task. When there is no store, nothing is
    /// saved.
    /// </summary>
    private Task TrySavePageData(Page page)
    {
        if (_store != null)
        {
            try
            {
                page.Save(_store);
            }
            catch (Exception ex)
            {
                _runtime.LogError(ex.Message);
            }
        }

        return Task.CompletedTask;
    }
}
