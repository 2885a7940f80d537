/*
 * Base for DLMS meter libraries. It runs tree-node and parameter exchanges through handler
 * objects, finds the device version from the protocol map the session reports, and adjusts the
 * DLMS session configuration when a session opens. Exceptions other than cancellation and
 * unsupported data become an error result after a forced session close. OnSessionOpeningCallback
 * stores the authentication level that OnSessionOpenCompleteCallback checks later, so opening must
 * come before completion for that check to see the current level.
 */
#nullable enable
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Cloud.Primitives.Client.Nodes;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using static Oblatia.AdminTools.DataModel.LibErrCodes;
using Oblatia.AdminTools.DataModel.LoggerConstants;
using Oblatia.Hes.Exchanger.Core.Iec1107;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.AdminTools.Libs.Shared;
using System.Text.RegularExpressions;
using System.Data.Common;
using Oblatia.Hes.Exchanger.Core.Services;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon
{
    public abstract class CEMeterBase : CEDeviceBase
    {
        private StringLocalizerComposite _localizer;
        private Runtime _runtime;
        /// <summary>
        /// Set in OnSessionOpeningCallback and read in OnSessionOpenCompleteCallback to decide
        /// whether the serial number is read.
        /// </summary>
        private SPODES_AUTH_LEVEL _spodesAuthLevel;

        public sealed override async Task<ReturnResult> Exchange(IDeviceSession session, Actions action, List<TreeNode> nodes, UpdateProgressDelegate progressUpdate, RefreshView rview, CancellationToken cancellationToken = default)
        {
            CommonDLMSExchangeHandler exchangeProcess;
            exchangeProcess = new(Configuration, Store, session, action, nodes, progressUpdate, _localizer, _runtime);

            try
            {
                // The handler runs off the calling thread, and the same token is passed to both
                // Task.Run and the handler.
                await Task.Run(async () => await exchangeProcess.Exchange(cancellationToken), cancellationToken);
            }
            catch (OperationCanceledException)
            {
                throw; //DO NOT touch this exception
            }
            catch (UnsupportedDataException)
            {
                throw; //DO NOT touch this exception
            }
            catch (Exception ex)//ВСЕ ПРОЧЕЕ ТРАКТОВАТЬ АККУРАТНО, КАК ОШИБКУ В ПОТОКЕ!
            {
                // Any other failure closes the session and is returned as an error result instead
                // of being thrown; the finally block still runs the node callbacks.
                return await CloseSessionHard(session, ex);
            }
            finally
            {
                // The set collapses duplicate nodes, so each distinct node's callback runs once
                // whether the exchange succeeded, failed or was cancelled.
                var tmp = new HashSet<TreeNode>(nodes);

                foreach (var node in nodes) //добавляем в общий список
                    tmp.Add(node);

                foreach (var node in tmp)
                {
                    node.ExchangeCallbackObj?.Callback?.Invoke();// вызовется произвольный callback из УСпд (например, при перечитывании данных из прибора, будет обновляться илбиотека)
                }
            }

            // Reached only when the exchange finished without an exception; the error path returns
            // earlier and rethrown exceptions skip it.
            progressUpdate.Invoke(new RunningOperationData(100));//всегда выводим 100% в конце логгирования
            return new ReturnResult { ErrorCode = Ok, ErrorDescription = "" }; //全部OK 
        }

        /// <summary>
        /// Failures while closing only go to debug output, so the caller gets the message of the
        /// original exception, or an empty string if it has none.
        /// </summary>
        private async Task<ReturnResult> CloseSessionHard(IDeviceSession session, Exception ex)
        {
            try
            {
                await Task.Run(async () =>
                {
                    await CloseSession(session);
                });
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
            }

            return new ReturnResult { ErrorCode = ErrError, ErrorDescription = ex.Message ?? "" };
        }

        /// <summary>
        /// Unlike the tree-node overload, this one turns every exception, cancellation included,
        /// into an error result after a hard close.
        /// </summary>
        public override async Task<ReturnResult> Exchange(IDeviceSession session, Actions action, IEnumerable<Parameter> parameters, UpdateProgressDelegate progressUpdate, CancellationToken cancellationToken = default)
        {
            try
            {
                var handler = new DlmsParametersExchangeHandler(session, Configuration, action, parameters);
                return await handler.Exchange(cancellationToken);
            }
            catch (Exception ex)            
            {
                return await CloseSessionHard(session, ex);
            }
        }

        #region Protected members

        protected abstract DeviceVersion GetDlmsDeviceVersion(String deviceType, String spodesVersion);

        /// <exception cref="Oblatia.Hes.Exchanger.Core.Exceptions.UnsupportedDataException">В случае неправильных данных</exception>
        /// <exception cref="ExchangerException">В случае проблем обмена.</exception>
        /// <exception cref="OperationCanceledException">Был вызван CancellationToken произвольного метода библиотеки</exception>
        /// <exception cref="OuterException">В обратном вызове (пользовательском, переданном в Libs.Manager) был сгенерирован какой-либо Exception.</exception>
        /// <exception cref="InnerException">При работе библиотеки был сгенерирован какой-либо Exception</exception>
        public override async Task<DeviceVersion?> TryGetDeviceVersion(IDeviceSession session, CancellationToken cancellationToken = default)
        {
            // Registered before map detection so the configuration hook is in place for any
            // session opening that detection causes.
            session.SetConfigHandler(OnSessionOpeningCallback);
            var proto = await session.TryDetectMap(cancellationToken);
            if (proto is null) return null;
            // For example, "PROTO_MAP_SPODES_CE308_S.2.0" gives device type "308" in group 1 and
            // SPODES version "2" in group 3.
            var spodesMatch = Regex.Match(proto, @"^PROTO_MAP_SPODES_CE(\d{3})(\d*[.]{1}\d*)*_S\.(2|4)[\.]0$");
            if (spodesMatch.Success)
            {
                var deviceType = spodesMatch.Groups[1].Value;
                var spodesVersion = spodesMatch.Groups[3].Value;
                return GetDlmsDeviceVersion(deviceType, spodesVersion);
            }

            // For example, "PROTO_MAP_SMP_M_CE207_V3" looks up the symbol "CE207 (SMPM v3)"; if no
            // library version has that symbol, the result is null.
            var proMatch = Regex.Match(proto, @"^PROTO_MAP_SMP_M_CE(\d{3})(\d*[.]{1}\d*)*_V(\d{1})$");
            if (proMatch.Success)
            {
                var deviceType = proMatch.Groups[1].Value;
                var smpVersion = proMatch.Groups[3].Value;
                return Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.Symbol == $"CE{deviceType} (SMPM v{smpVersion})");
            }

            // A map that matches neither pattern gives no version.
            return null;
        }

        protected override void SortRootNodes(ObservableCollection<TreeNode> nodes)
        {
            // Root nodes are ordered by the default library skeleton.
            var skeleton = DefaultLibraryTreeSkeleton.Skeleton;
            skeleton.SortDataModelNodes(nodes);
        }

        protected override void OnSessionOpeningCallback(Oblatia.Hes.Exchanger.Core.Model.DeviceConfiguration config)
        {
            var protocol = config.ProtocolSymbol;
            // Only DLMS configurations are changed; other protocols keep their settings.
            if (protocol != "PROTO_DLMS")
                return;
            _spodesAuthLevel = Helper.GetAuthLevel(config.ProtocolConfig);
            // The stored session password replaces the configured one only when it is non-empty;
            // otherwise the existing value is written back.
            config.ProtocolConfig["DLMS_PASSWORD"] =
                string.IsNullOrEmpty(DeviceData?.Session?.Password) ? config.ProtocolConfig["DLMS_PASSWORD"]
                : DeviceData.Session.Password;
            // A non-null destination address overrides the configured server, even when it is an
            // empty string.
            config.ProtocolConfig["DLMS_PHYSICAL_SERVER"] = DeviceData?.Session?.DestinationAddr ?? config.ProtocolConfig["DLMS_PHYSICAL_SERVER"];
        }


        protected override async Task OnSessionOpenCompleteCallback(IDeviceSession session, DeviceInformation devInfo)
        {
            try
            {
                // The serial number is read only above the LOW level; a null result is stored as
                // an empty string.
                if (_spodesAuthLevel > SPODES_AUTH_LEVEL.LOW)
                {
                    var serialNumber = await session.ReadState("ST_SERIAL_NUMBER");
                    devInfo.SerialNumber = serialNumber ?? string.Empty;
                }
            }
            finally
            {
                // The session is soft-closed even when reading the serial number throws.
                await session.CloseSoft();
            }
        }

        #endregion
    }
}
