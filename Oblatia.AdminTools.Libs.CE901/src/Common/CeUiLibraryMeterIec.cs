/*
 * Identifies which of two supported meter models is attached, supplies and checks the IEC session
 * password, records the serial number once a session opens, and runs data exchanges. Subclasses
 * only map a model string to a DeviceVersion. Exchange turns most failures into an error result
 * after a soft session close, while cancellation and unsupported-data errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Libs.CE901.Common
{
    public abstract class CeUiLibraryMeterIec : CeUiLibraryDeviceBase
    {
        readonly StringLocalizerComposite m_localizer;
        readonly Runtime m_runtime;

        protected CeUiLibraryMeterIec(System.Reflection.Assembly assembly, DeviceVersion version, StringLocalizerComposite localizer, Runtime runtime)
            : base(new CEDeviceSettings(assembly, version, localizer, runtime))
        {
            m_localizer = localizer;
            m_runtime = runtime;
        }

        protected abstract DeviceVersion? GetIecDeviceVersion(string deviceType);

        public override async Task<DeviceVersion?> TryGetDeviceVersion(
            IDeviceSession session, CancellationToken cancellationToken = default)
        {
            var deviceType = await session.TryDetectMap(cancellationToken);
            if (deviceType == null)
                return null;

            // Case-insensitive substring tests run in order, and the constant, not the raw string,
            // is passed on; for example "x emr9ce9012.1" fails the first test and yields
            // GetIecDeviceVersion("EMR9CE9012.1"). Any other string yields null.
            if (deviceType.Contains("EMR5CE9012.1", StringComparison.InvariantCultureIgnoreCase))
            {
                const string ver = "EMR5CE9012.1";
                return GetIecDeviceVersion(ver);
            }
            if (deviceType.Contains("EMR9CE9012.1", StringComparison.InvariantCultureIgnoreCase))
            {
                const string ver = "EMR9CE9012.1";
                return GetIecDeviceVersion(ver);
            }

            return null;
        }

        protected override void OnSessionOpeningCallback(DeviceConfiguration config)
        {
            // A missing session or password becomes an empty string, which then fails the length
            // check.
            config.ProtocolConfig["IEC_PASSWORD"] = DeviceData?.Session?.Password ?? "";

            // Проверка корректности пароля
            if (config.ProtocolConfig["IEC_PASSWORD"].Length < 6)
            {
                // Reached for passwords under six characters; the localized message is both logged
                // and carried by the exception.
                var message = m_localizer["IEC_ERROR_MSG_MINIMAL_PASSWORD"];
                m_runtime.LogError(message);
                throw new AtInvalidParameterSettingsException(message);
            }
        }

        protected override async Task OnSessionOpenCompleteCallback(IDeviceSession session)
        {
            // A missing serial number is stored as an empty string, and nothing is stored without
            // a device context.
            var serialNumber = await session.ReadState("ST_SERIAL_NUMBER") ?? string.Empty;
            DeviceContext?.SerialNumber = serialNumber;
        }

        public sealed override async Task<ActionResult> Exchange(
            IDeviceSession session, DeviceActionType deviceActionType,
            List<TreeNode> nodes, UpdateProgressDelegate progressUpdate, ParameterValueUpdatedArg? rview,
            CancellationToken cancellationToken = default)
        {
            var exchanger = new ExchangeProcess(
                Configuration, Store, session, deviceActionType, nodes,
                progressUpdate, m_localizer, m_runtime);
            try
            {
                // The same token stops the exchange and can cancel the Task.Run before it starts.
                await Task.Run(async () => await exchanger.RunExchange(cancellationToken), cancellationToken);
            }
            catch (OperationCanceledException)
            {
                // These are rethrown as they are, with no soft close and no error result.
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
                    // CancellationToken.None keeps the close independent of the exchange's token;
                    // its result is discarded.
                    _ = await Task.Run(async () => await CloseSessionSoft(session, CancellationToken.None));
                }
                catch (Exception)
                {
                    // errors while closing the session are ignored
                }

                return new ActionResult { ResultCode = ResultCode.Error, ErrorDescription = ex.Message ?? "" };
            }
            finally
            {
                // Callbacks run once per distinct node whether the exchange succeeded, returned an
                // error or rethrew.
                var uniqueNodes = new HashSet<TreeNode>(nodes);
                foreach (var node in nodes)
                    uniqueNodes.Add(node);

                // вызываем обработчиков после выполнения
                foreach (var node in uniqueNodes)
                    node.ExchangeCallbackObj?.Callback?.Invoke();
            }

            // Reached only on success, so 100 percent progress is never reported after a failure.
            progressUpdate(new RunningOperationData(100));

            return new ActionResult { ResultCode = ResultCode.OK, ErrorDescription = "" };
        }
    }
}
