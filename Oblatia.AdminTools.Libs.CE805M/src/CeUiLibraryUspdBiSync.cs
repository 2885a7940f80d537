using System.Collections.ObjectModel;
using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.Libs.CE805M.Common;
using Oblatia.AdminTools.Libs.CE805M.Exceptions;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Libs.CE805M
{
    /// <summary>
    /// The CE805M device over BiSync: the version from the firmware the unit reports, the session's
    /// user and password handed to the protocol, the pages exchanged through ExchangeProcess and the
    /// selected node commands (APPLY_CONFIGURATION_CMD) run through CommandsManager.
    /// </summary>
    internal abstract class CeUiLibraryUspdBiSync : CeUiLibraryDeviceBase
    {
        private readonly Runtime _runtime;
        private readonly CommandsManager _commands = new();

        protected CeUiLibraryUspdBiSync(DeviceVersion version, Runtime runtime)
            : base(new CEDeviceSettings(Assembly.GetExecutingAssembly(), version, Main.StringLocalizer, runtime))
        {
            _runtime = runtime;
        }

        /// <summary>The device version whose ScopDescription is the firmware "major.minor" (e.g. "4.17").</summary>
        protected abstract DeviceVersion GetBiSyncDeviceVersion(string deviceType);

        public override async Task<DeviceVersion> TryGetDeviceVersion(IDeviceSession session, CancellationToken cancellationToken = default)
            => GetBiSyncDeviceVersion(await session.TryDetectMap(cancellationToken));

        protected override void OnSessionOpeningCallback(DeviceConfiguration config)
        {
            config.ProtocolConfig["BISYNC_USER_NAME"] = DeviceData?.Session?.UserName ?? "";
            config.ProtocolConfig["BISYNC_PASSWORD"] = DeviceData?.Session?.Password ?? "";
        }

        protected override void SortRootNodes(ObservableCollection<TreeNode> nodes)
        {
            DefaultLibraryTreeSceleton.Skeleton.SortDataModelNodes(nodes);
        }

        public sealed override async Task<ActionResult> Exchange(IDeviceSession session, DeviceActionType deviceActionType,
            List<TreeNode> nodes, UpdateProgressDelegate progressUpdate, ParameterValueUpdatedArg rview,
            CancellationToken cancellationToken = default)
        {
            // A page's own button's command (kept out of the palette: the meters' serial numbers) is taken
            // by its page under Execute or, the command back in its Ok state, under the ReadAll that
            // follows; a data page refuses Execute, so it has the ReadAll alone.
            var commanded = deviceActionType == DeviceActionType.Execute
                ? nodes.Where(x => x.PageObj?.Commands.Any(c => c.State == AtCommandState.SelectedExecution && !c.ShowInCommandPalette) == true).ToList() : [];
            var exchange = new ExchangeProcess(Configuration, Store, session, deviceActionType, nodes.Where(x => !(commanded.Contains(x) && x.PageObj is DataPageBase)).ToList(), progressUpdate, Main.StringLocalizer, _runtime);
            try
            {
                await Task.Run(() => exchange.RunExchange(cancellationToken), cancellationToken);
                if (commanded.Count > 0)
                {
                    foreach (var command in commanded.SelectMany(x => x.PageObj!.Commands))
                        command.State = AtCommandState.Ok;
                    var readAll = new ExchangeProcess(Configuration, Store, session, DeviceActionType.ReadAll, commanded, progressUpdate, Main.StringLocalizer, _runtime);
                    await Task.Run(() => readAll.RunExchange(cancellationToken), cancellationToken);
                }
                if (deviceActionType == DeviceActionType.Execute)
                    foreach (var command in nodes.SelectMany(x => x.Commands).Where(x => x.State == AtCommandState.SelectedExecution).ToArray())
                    {
                        command.State = AtCommandState.Processing;
                        try
                        {
                            await _commands.Handle(command, session, _runtime, cancellationToken);
                        }
                        finally
                        {
                            command.State = AtCommandState.Default;
                        }
                    }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (UnsupportedDataException)
            {
                throw;
            }
            catch (Exception ex)
            {
                try
                {
                    // Only a fatal page error (the session or the channel is lost) closes the session.
                    if (ex is UspdException { IsFatal: true })
                        await CloseSessionSoft(session, CancellationToken.None);
                }
                catch (Exception)
                {
                }
                return new ActionResult { ResultCode = ResultCode.Error, ErrorDescription = ex.Message ?? "" };
            }
            finally
            {
                foreach (var node in nodes.Distinct())
                    node.ExchangeCallbackObj?.Callback?.Invoke();
                progressUpdate(new RunningOperationData(100));
            }
            return new ActionResult { ResultCode = ResultCode.OK, ErrorDescription = "" };
        }
    }
}
