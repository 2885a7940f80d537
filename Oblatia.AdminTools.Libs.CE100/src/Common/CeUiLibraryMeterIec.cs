/*
 * Adapts a meter reached over the IEC protocol to the device-library base class. Version detection
 * runs the session's map detection, then returns the version for one fixed device type. Before a
 * session opens, the stored password and destination address are copied into the protocol
 * configuration. Exchange runs an ExchangeProcess over the chosen tree nodes on the thread pool
 * and turns ordinary failures into an error result after a soft session close. In every outcome it
 * fires each node's exchange callback and reports full progress.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CE100.Common
{
    public abstract class CeUiLibraryMeterIec
    : CeUiLibraryDeviceBase
    {
        /// <summary>
        /// Derived classes map a device type string to its version; TryGetDeviceVersion relies on
        /// this mapping.
        /// </summary>
        protected abstract DeviceVersion GetIecDeviceVersion(string deviceType);
        /// <summary>
        /// Kept so each Exchange call can hand them to a new ExchangeProcess.
        /// </summary>
        private StringLocalizerComposite _stringLocalizer;
        private Runtime _runtime;

        protected CeUiLibraryMeterIec(Assembly assembly, DeviceVersion version, StringLocalizerComposite stringLocalizer, Runtime runtime)
            : base(new CEDeviceSettings(assembly, version, stringLocalizer, runtime))
        {
            _stringLocalizer = stringLocalizer;
            _runtime = runtime;
        }

        public override async Task<DeviceVersion> TryGetDeviceVersion(
            IDeviceSession session,
            CancellationToken cancellationToken = default)
        {
            await session.TryDetectMap(cancellationToken);

            // The detection result is not inspected; the version always comes from this fixed type
            // string.
            return GetIecDeviceVersion("CE100 (103)");
        }

        protected override void OnSessionOpeningCallback(
            DeviceConfiguration config)
        {
            // Missing session data yields an empty string rather than null, so both keys are
            // always set.
            config.ProtocolConfig["IEC_PASSWORD_DEVICE"] = DeviceData?.Session?.Password ?? "";
            config.ProtocolConfig["IEC_ADDRESS_DEVICE"] = DeviceData?.Session?.DestinationAddr ?? "";
        }

        protected override void SortRootNodes(
            ObservableCollection<TreeNode> nodes)
        {
            DefaultLibraryTreeSkeleton.Skeleton.SortDataModelNodes(nodes);
        }

        ///. <inheritdoc/>
        public sealed override async Task<ActionResult> Exchange(
            IDeviceSession session,
            DeviceActionType deviceActionType,
            List<TreeNode> nodes,
            UpdateProgressDelegate progressUpdate,
            ParameterValueUpdatedArg rview,
            CancellationToken cancellationToken = default)
        {
            var exh = new ExchangeProcess(
                Configuration,
                Store,
                session,
                deviceActionType,
                nodes,
                progressUpdate,
                _stringLocalizer,
                _runtime
                );

            try
            {
                await Task.Run(async () => { await exh.Exchange(cancellationToken); }, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                // Cancellation and unsupported data propagate to the caller, but the finally block
                // still runs the callbacks and reports progress.
                throw;
            }
            catch (UnsupportedDataException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Closing may itself fail on a broken link; that failure is discarded so the
                // result carries the original error message.
                try
                {
                    await Task.Run(async () => await CloseSessionSoft(session));
                }
                catch (Exception) { }

                return new ActionResult()
                {
                    ResultCode = ResultCode.Error,
                    ErrorDescription = ex.Message ?? ""
                };
            }
            finally
            {
                // The set holds each node once, so a node listed twice has its callback invoked
                // only once.
                var nodesToFinalize = new HashSet<TreeNode>(nodes);

                foreach (var node in nodes)
                {
                    nodesToFinalize.Add(node);
                }

                foreach (var node in nodesToFinalize)
                {
                    node.ExchangeCallbackObj?.Callback?.Invoke();
                }

                progressUpdate.Invoke(new RunningOperationData(100));
            }

            return new ActionResult
            {
                ResultCode = ResultCode.OK,
                ErrorDescription = "",
            };
        }

    }
}
