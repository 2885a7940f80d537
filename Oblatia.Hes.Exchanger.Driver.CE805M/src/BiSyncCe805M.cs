/*
 * Exposes a concentrator device to the exchange runtime as a table of named commands, each bound
 * by reflection to a public method of this instance and stored in Exports when the object is
 * built. A call then flows from the runtime through that delegate into a method such as
 * ReadGroupParametersSCIAsyncEnum, which passes the request to the _device driver inside the
 * shared _interceptor. Setup has a fixed order: the constructor creates the interceptor and the
 * export table, but it leaves _device unset, so _device must be assigned before the runtime
 * invokes any command. The driver's results are returned to the caller unchanged as async streams
 * of per-group answers.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.BiSync;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using System;
using System.Collections.Generic;
using System.Threading;

using Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;
using Oblatia.Hes.Exchanger.Driver.CE805M.Localization;

namespace Oblatia.Hes.Exchanger.Driver.CE805M
{
    public partial class BiSyncCe805M : Device
    {
        private Channel _channel;
        /// <summary>
        /// Nullable because the protocol is not created in the constructor and may be absent until
        /// a connection is set up.
        /// </summary>
        private BiSyncProtocol? _protocol;
        /// <summary>
        /// Assigned once, in the constructor, and shared by every wrapped call, so it is never null
        /// afterwards. Callers hand it a lambda rather than a finished result, so the driver call
        /// is not evaluated until Execute invokes it. For example, if _device is still unset, the
        /// null dereference in ReadGroupParametersSCIAsyncEnum happens inside Execute rather than
        /// before Execute is entered.
        /// </summary>
        private readonly ExceptionInterceptorLocalizator _interceptor;
        /// <summary>
        /// Upper bound for a clock shift, kept beside the time commands FUNC_CORRECT_TIME and
        /// FUNC_SET_TIME.
        /// </summary>
        private const int MaxTimeShift = 15;
        /// <summary>
        /// Device-level driver that carries out the concentrator commands. Callers such as
        /// ReadGroupParametersSCIAsyncEnum dereference it with no null check, so it must be
        /// assigned before any exported command runs.
        /// </summary>
        public Ce805MDeviceDrive _device { get; set; }

        /// <summary>
        /// The base constructor runs first, so assigning Exports here replaces any table it set.
        /// The lookup uses GetType(), so it searches this object's runtime type, which may be a
        /// subclass. Type.GetMethod(string) matches names case-sensitively, sees only public
        /// methods and throws AmbiguousMatchException when overloads share a name, so each exported
        /// method needs a single, unique public name. As a worked case, the key
        /// "WriteSCIParameters" resolves GetMethod("WriteSCIParametersAsyncEnum"), and the
        /// resulting delegate is bound to this instance. These delegates exist as soon as
        /// construction ends, but they cannot do useful work until _device has been assigned.
        /// </summary>
        public BiSyncCe805M(Runtime runtime) : base(runtime)
        {
            // The interceptor receives a lambda rather than the Runtime value, so it reads Runtime
            // each time it needs it and picks up the current runtime instead of the one present at
            // construction.
            _interceptor = new ExceptionInterceptorLocalizator(() => Runtime);

            // Each export is bound by reflection on this instance's runtime type, so a method name
            // with no matching public method passes null to ExportUtils.CreateDelegate and fails
            // here, in the constructor, rather than when the command is first called. Renaming a
            // method therefore needs the string in this table changed to match.
            Delegate Export(string methodName) => ExportUtils.CreateDelegate(GetType().GetMethod(methodName), this);

            // The keys are the command names the exchange runtime sees, and they are not always
            // the method names. For example, "GetUSPDLog" runs CMD_R_USPD_LOG,
            // "DevicesExchangeResult" runs ReadExchangeResultAsyncEnum and "WriteSCIParameters"
            // runs WriteSCIParametersAsyncEnum. Renaming a key changes the published command name,
            // while renaming a method only needs its string here updated. A repeated key in this
            // initializer throws when the dictionary is built, because the indexer form replaces
            // silently only after construction and the table is assigned whole.
            Exports = new Dictionary<string, Delegate>
            {
                ["GetUSPDLog"] = Export("CMD_R_USPD_LOG"),
                ["DevicesExchangeResult"] = Export("ReadExchangeResultAsyncEnum"),
                ["FUNC_RELAY_TURN_ON"] = Export("FUNC_RELAY_TURN_ON"),
                ["FUNC_CORRECT_TIME"] = Export("FUNC_CORRECT_TIME"),
                ["FUNC_SET_TIME"] = Export("FUNC_SET_TIME"),
                ["GetRelayControlState"] = Export("GetRelayControlState"),
                ["GetRelayControlStateGroup"] = Export("GetRelayControlStateGroup"),
                ["CEAC_R_MWDI_RELAY_ST_FORMAT_2_LOAD"] = Export("CEAC_R_MWDI_RELAY_ST_FORMAT_2_LOAD"),
                ["CEAC_R_MWDI_RELAY_ST_FORMAT_2_SIGNAL"] = Export("CEAC_R_MWDI_RELAY_ST_FORMAT_2_SIGNAL"),
                ["CEAC_R_MWDI_RELAY_ST_EX"] = Export("CEAC_R_MWDI_RELAY_ST_EX"),
                ["ActionByConfiguration"] = Export("ActionByConfiguration"),
                ["DeleteDataFormat1"] = Export("DeleteDataFormat1"),
                ["DeleteDataFormat2"] = Export("DeleteDataFormat2"),
                ["ReadCommChannelsGroupAsync"] = Export("ReadCommChannelsGroupAsync"),
                ["WriteCommChannelsGroupAsync"] = Export("WriteCommChannelsGroupAsync"),
                ["ReadTasksGroupAsync"] = Export("ReadTasksGroupAsync"),
                ["WriteTasksGroupAsync"] = Export("WriteTasksGroupAsync"),
                ["ReadAccountingGroupsGroupAsync"] = Export("ReadAccountingGroupsGroupAsync"),
                ["WriteAccountingGroupsGroupAsync"] = Export("WriteAccountingGroupsGroupAsync"),
                ["ReadAccountingGroupsMeasurementsKinds"] = Export("ReadAccountingGroupsMeasurementsKinds"),
                ["WriteAccountingGroupsMeasurementsKindsAsync"] = Export("WriteAccountingGroupsMeasurementsKindsAsync"),
                ["ReadCollectedLogsSettingAsync"] = Export("ReadCollectedLogsSettingAsync"),
                ["WriteCollectedLogsSettingAsync"] = Export("WriteCollectedLogsSettingAsync"),
                ["ReadGroupParametersSCIAsyncEnum"] = Export("ReadGroupParametersSCIAsyncEnum"),
                ["WriteSCIParameters"] = Export("WriteSCIParametersAsyncEnum"),
                ["ReadMWDIPasswords"] = Export("ReadMWDIPasswords"),
                ["WriteMWDIPasswords"] = Export("WriteMWDIPasswords"),
                ["ReadGsmModuleWorkMode"] = Export("ReadGsmModuleWorkMode"),
                ["WriteGsmModuleWorkMode"] = Export("WriteGsmModuleWorkMode"),
                ["ReadGsmGprsParametersSignalQualityRequestPeriod"] = Export("ReadGsmGprsParametersSignalQualityRequestPeriod"),
                ["WriteGsmGprsParametersSignalQualityRequestPeriod"] = Export("WriteGsmGprsParametersSignalQualityRequestPeriod"),
                ["ReadGsmGprsParametersGPRSAuthType"] = Export("ReadGsmGprsParametersGPRSAuthType"),
                ["WriteGsmGprsParametersGPRSAuthType"] = Export("WriteGsmGprsParametersGPRSAuthType"),
                ["ReadGsmGprsParametersCsdExchangeSpeed"] = Export("ReadGsmGprsParametersCsdExchangeSpeed"),
                ["WriteGsmGprsParametersCsdExchangeSpeed"] = Export("WriteGsmGprsParametersCsdExchangeSpeed"),
                ["ReadGsmGprsParametersPreferredMode"] = Export("ReadGsmGprsParametersPreferredMode"),
                ["WriteGsmGprsParametersPreferredMode"] = Export("WriteGsmGprsParametersPreferredMode"),
                ["ReadCsdSimnumCfg"] = Export("ReadCsdSimnumCfg"),
                ["WriteCsdSimnumCfg"] = Export("WriteCsdSimnumCfg"),
                ["ReadCsdParsRestartPeriod"] = Export("ReadCsdParsRestartPeriod"),
                ["WriteCsdParsRestartPeriod"] = Export("WriteCsdParsRestartPeriod"),
                ["ReadCsdParsRestartOnDisconnect"] = Export("ReadCsdParsRestartOnDisconnect"),
                ["WriteCsdParsRestartOnDisconnect"] = Export("WriteCsdParsRestartOnDisconnect"),
                ["ReadCsdParsInactivityRestartTimeout"] = Export("ReadCsdParsInactivityRestartTimeout"),
                ["WriteCsdParsInactivityRestartTimeout"] = Export("WriteCsdParsInactivityRestartTimeout"),
                ["ReadCsdParsCommunicationProtocol"] = Export("ReadCsdParsCommunicationProtocol"),
                ["WriteCsdParsCommunicationProtocol"] = Export("WriteCsdParsCommunicationProtocol"),
                ["ReadGprsSystemAddr"] = Export("ReadGprsSystemAddr"),
                ["WriteGprsSystemAddr"] = Export("WriteGprsSystemAddr"),
                ["ReadGprsServerIp"] = Export("ReadGprsServerIp"),
                ["WriteGprsServerIp"] = Export("WriteGprsServerIp"),
                ["ReadDomainName"] = Export("ReadDomainName"),
                ["WriteDomainName"] = Export("WriteDomainName"),
                ["ReadGprsServerPort"] = Export("ReadGprsServerPort"),
                ["WriteGprsServerPort"] = Export("WriteGprsServerPort"),
                ["ReadGprsServCmdTimeout"] = Export("ReadGprsServCmdTimeout"),
                ["WriteGprsServCmdTimeout"] = Export("WriteGprsServCmdTimeout"),
                ["ReadGprsServCmdRerequest"] = Export("ReadGprsServCmdRerequest"),
                ["WriteGprsServCmdRerequest"] = Export("WriteGprsServCmdRerequest"),
                ["ReadGprsChanelPingTime"] = Export("ReadGprsChanelPingTime"),
                ["WriteGprsChanelPingTime"] = Export("WriteGprsChanelPingTime"),
                ["ReadGprsSimChgMaxTries"] = Export("ReadGprsSimChgMaxTries"),
                ["WriteGprsSimChgMaxTries"] = Export("WriteGprsSimChgMaxTries"),
                ["ReadInterBetwConnAtt"] = Export("ReadInterBetwConnAtt"),
                ["WriteInterBetwConnAtt"] = Export("WriteInterBetwConnAtt"),
                ["ReadEncriptionKey"] = Export("ReadEncriptionKey"),
                ["WriteEncriptionKey"] = Export("WriteEncriptionKey"),
                ["ReadConnTestingServer"] = Export("ReadConnTestingServer"),
                ["WriteConnTestingServer"] = Export("WriteConnTestingServer"),
                ["ReadGprsApn"] = Export("ReadGprsApn"),
                ["WriteGprsApn"] = Export("WriteGprsApn"),
                ["ReadCellSignalQuality"] = Export("ReadCellSignalQuality"),
                ["ReadBalanceResponse"] = Export("ReadBalanceResponse"),
                ["ReadGpsStatus"] = Export("ReadGpsStatus"),
                ["ReadNetworkRegistrationStatus"] = Export("ReadNetworkRegistrationStatus"),
                ["ReadGpsStatusV4_11"] = Export("ReadGpsStatusV4_11"),
                ["ReadSignalQualityStat"] = Export("ReadSignalQualityStat"),
                ["ReadCipsState"] = Export("ReadCipsState"),
                ["ReadTcpServerParams"] = Export("ReadTcpServerParams"),
                ["WriteTcpServerParams"] = Export("WriteTcpServerParams"),
                ["ReadObjectId"] = Export("ReadObjectId"),
                ["WriteObjectId"] = Export("WriteObjectId"),
                ["ReadUspdId"] = Export("ReadUspdId"),
                ["WriteUspdId"] = Export("WriteUspdId"),
                ["ReadUspdAddr"] = Export("ReadUspdAddr"),
                ["WriteUspdAddr"] = Export("WriteUspdAddr"),
                ["ReadSessionTimeout"] = Export("ReadSessionTimeout"),
                ["WriteSessionTimeout"] = Export("WriteSessionTimeout"),
                ["ReadDirectAccess"] = Export("ReadDirectAccess"),
                ["WriteDirectAccess"] = Export("WriteDirectAccess"),
                ["ReadMwdiMaxTimeDiff"] = Export("ReadMwdiMaxTimeDiff"),
                ["WriteMwdiMaxTimeDiff"] = Export("WriteMwdiMaxTimeDiff"),
                ["ReadInterfacesPriority"] = Export("ReadInterfacesPriority"),
                ["WriteInterfacesPriority"] = Export("WriteInterfacesPriority"),
                ["ReadEthernetParameters"] = Export("ReadEthernetParameters"),
                ["WriteEthernetParameters"] = Export("WriteEthernetParameters"),
                ["ReadInterface"] = Export("ReadInterface"),
                ["WriteInterface"] = Export("WriteInterface"),
                ["ReadWifiParameters"] = Export("ReadWifiParameters"),
                ["WriteWifiParameters"] = Export("WriteWifiParameters"),
                ["ReadInterfacesLocking"] = Export("ReadInterfacesLocking"),
                ["WriteInterfacesLocking"] = Export("WriteInterfacesLocking"),
                ["ReadSshClientParams"] = Export("ReadSshClientParams"),
                ["WriteSshClientParams"] = Export("WriteSshClientParams"),
                ["ReadSshServerParams"] = Export("ReadSshServerParams"),
                ["WriteSshServerParams"] = Export("WriteSshServerParams"),
                ["ReadLoggingParameters"] = Export("ReadLoggingParameters"),
                ["WriteLoggingParameters"] = Export("WriteLoggingParameters"),
                ["ReadLoggingOffDateTime"] = Export("ReadLoggingOffDateTime"),
                ["WriteLoggingOffDateTime"] = Export("WriteLoggingOffDateTime"),
                ["ReadModemsTimeouts"] = Export("ReadModemsTimeouts"),
                ["WriteModemsTimeouts"] = Export("WriteModemsTimeouts"),
                ["ReadConcurrentCollection"] = Export("ReadConcurrentCollection"),
                ["WriteConcurrentCollection"] = Export("WriteConcurrentCollection"),
                ["ReadMaxPacket"] = Export("ReadMaxPacket"),
                ["WriteMaxPacket"] = Export("WriteMaxPacket"),
                ["ReadAddrOriginControl"] = Export("ReadAddrOriginControl"),
                ["WriteAddrOriginControl"] = Export("WriteAddrOriginControl"),
                ["ReadMetersExchangeBan"] = Export("ReadMetersExchangeBan"),
                ["WriteMetersExchangeBan"] = Export("WriteMetersExchangeBan"),
                ["ReadLoadProfInterCtrl"] = Export("ReadLoadProfInterCtrl"),
                ["WriteLoadProfInterCtrl"] = Export("WriteLoadProfInterCtrl"),
                ["ReadRelStRdArc"] = Export("ReadRelStRdArc"),
                ["WriteRelStRdArc"] = Export("WriteRelStRdArc"),
                ["ReadBattEventsFilt"] = Export("ReadBattEventsFilt"),
                ["WriteBattEventsFilt"] = Export("WriteBattEventsFilt"),
                ["ReadRdTotArc"] = Export("ReadRdTotArc"),
                ["WriteRdTotArc"] = Export("WriteRdTotArc"),
                ["ReadPowRdArc"] = Export("ReadPowRdArc"),
                ["WritePowRdArc"] = Export("WritePowRdArc"),
                ["ReadMwdisSnsControl"] = Export("ReadMwdisSnsControl"),
                ["WriteMwdisSnsControl"] = Export("WriteMwdisSnsControl"),
                ["ReadMaxMetersNumber"] = Export("ReadMaxMetersNumber"),
                ["WriteMaxMetersNumber"] = Export("WriteMaxMetersNumber"),
                ["ReadChangeDatePerm"] = Export("ReadChangeDatePerm"),
                ["WriteChangeDatePerm"] = Export("WriteChangeDatePerm"),
                ["ReadRelConfControl"] = Export("ReadRelConfControl"),
                ["WriteRelConfControl"] = Export("WriteRelConfControl"),
                ["ReadDimsRtcSyncPars"] = Export("ReadDimsRtcSyncPars"),
                ["WriteDimsRtcSyncPars"] = Export("WriteDimsRtcSyncPars"),
                ["ReadMwdiDfltPassword"] = Export("ReadMwdiDfltPassword"),
                ["WriteMwdiDfltPassword"] = Export("WriteMwdiDfltPassword"),
                ["ReadMwdisSnsTruncate"] = Export("ReadMwdisSnsTruncate"),
                ["WriteMwdisSnsTruncate"] = Export("WriteMwdisSnsTruncate"),
                ["ReadDlmsParameters"] = Export("ReadDlmsParameters"),
                ["WriteDlmsParameters"] = Export("WriteDlmsParameters"),
                ["ReadUsers"] = Export("ReadUsers"),
                ["WriteUsers"] = Export("WriteUsers"),
                ["ReadDeviceEvents"] = Export("ReadDeviceEvents"),
            };
        }

        //-----------ACTIONS-----------//
        //---get/set_cfg_param---//
        public IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PARS47_GR_ANSWER>> ReadGroupParametersSCIAsyncEnum(ushort[] indexes
            , CancellationToken token = default)
            => _interceptor.Execute(() => _device.Pars_CEAR_MWDI_PARS47_GR(indexes, token), "");
        //-----------ACTIONS-----------//
    }
}
