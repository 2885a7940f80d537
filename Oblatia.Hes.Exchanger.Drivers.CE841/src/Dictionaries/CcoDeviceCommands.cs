/*
 * Maps string command codes to factories that build CcoCommand objects. There are two tables: read
 * factories that take no input, and write factories that take one object value. A caller looks up
 * a code and invokes the delegate, getting a new command object on each call. Keys use the default
 * case-sensitive string comparison. An unknown code is not handled here: Dictionary's indexer
 * throws KeyNotFoundException, while TryGetValue returns false.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;
using System;
using System.Collections.Generic;

namespace Oblatia.Hes.Exchanger.Drivers.CE841.Dictionaries
{
    /// <summary>
    /// Each instance builds its own pair of tables. The fields are readonly, so the references
    /// cannot be replaced, but the dictionaries themselves stay mutable and entries can still be
    /// added or removed.
    /// </summary>
    public class CcoDeviceCommands
    {
        /// <summary>
        /// Each delegate constructs a fresh command when invoked, so two lookups of the same code
        /// never share a command instance. Variants of one query, such as FROM_ZERO and FROM_ONE,
        /// G3 and HPLC, or the VANGO topology code, are separate keys mapped to distinct command
        /// classes. Many settings here share a suffix with a write entry (ST_GET_PLC_BAND and
        /// ST_SET_PLC_BAND, for example). Repeating a key in this initializer would throw
        /// ArgumentException when the class is constructed.
        /// </summary>
        public readonly Dictionary<string, Func<CcoCommand>> DeviceReadCommands = new()
        {
             { "ST_GET_MASTER_NODE_MODE_INFO", () => { return new GetMasterNodeModeInfoCommand(); } },
             { "ST_GET_VERSION_INFORMATION", () => { return new GetVersionCommand(); } },
             { "ST_GET_ROUTE_RUNNING_STATUS", () => { return new GetRouteRunningStatusCommand(); } },
             { "ST_GET_MASTER_NODE_ADDRESS", () => { return new GetMasterNodeAddressCommand(); } },
             { "ST_GET_NET_PAN_ID", () => {  return new GetNetPanIdCommand(); } },
             { "ST_GET_WHITELIST_FEATURE_G3", () => { return new GetWhitelistFeatureCommandG3(); } },
             { "ST_GET_WHITELIST_FEATURE_HPLC", () => { return new GetWhitelistFeatureCommandHPLC(); } },
             { "ST_GET_WHITELIST_SWITCH", () => { return new GetWhitelistSwitchCommand(); } },
             { "ST_GET_RETRY_FLAG", () => { return new GetRetryFlagCommand(); } },
             { "ST_GET_MEDIA_MODE", () => {  return new GetMediaModeCommand(); } },
             { "ST_GET_NET_CHANNEL", () => { return new GetNetChannelCommand(); } },
             { "ST_GET_RF_CHANNEL_FREQUENCY", () => { return new GetRfChannelCommand(); } },
             { "ST_GET_PLC_BAND", () => { return new GetPlcBandCommand(); } },
             { "ST_GET_HPLC_BAND", () => { return new GetHplcBandCommand(); } },
             { "ST_GET_TIMEOUT_TO_RE_REGISTER", () => { return new GetReRegistrationTimeoutCommand(); } },
             { "ST_GET_MAX_NODE_MONITORING_TIMEOUT", () => { return new GetMaxNodeMonitoringTimeoutCommand(); } },
             { "ST_GET_SLAVE_NODE_COUNT", () => { return new GetSlaveNodeCountCommand(); } },
             { "ST_GET_SLAVE_NODE_INFO_FROM_ZERO", () => { return new GetSlaveNodeInfoCommandFromZero(); } },
             { "ST_GET_SLAVE_NODE_INFO_FROM_ONE", () => { return new GetSlaveNodeInfoCommandFromOne(); } },
             { "ST_GET_NETWORK_TOPOLOGY_FROM_ZERO", () => { return new GetNetworkTopologyCommandFromZero(); } },
             { "ST_GET_NETWORK_TOPOLOGY_FROM_ONE", () => { return new GetNetworkTopologyCommandFromOne(); } },
             { "ST_GET_NETWORK_TOPOLOGY_VANGO", () => { return new GetNetworkTopologyCommandVango(); } },
             { "ST_GET_STA_INFO", () => { return new GetStaInfoCommand(); } },    
             { "ST_GET_DEVICE_VERSION", () => { return new GetDeviceVersionCommand(); } },
        };

        /// <summary>
        /// The object value is handed unchanged to the command constructor, which alone decides how
        /// to interpret or validate it. Three entries, ST_START_NETWORK_REBUILDING,
        /// ST_PARAMETER_INITIALIZATION and ST_PING_TEST, ignore the value and call parameterless
        /// constructors, so whatever is passed, including null, is discarded. Not every entry sets
        /// a value: the table also holds actions such as adding or removing slave nodes, ping echo
        /// and forwarding long messages.
        /// </summary>
        public readonly Dictionary<string, Func<object, CcoCommand>> DeviceWriteCommands = new()
        {
             { "ST_SET_MASTER_NODE_ADDRESS", (object value) => { return new SetMasterNodeAddressCommand(value); } },
             { "ST_SET_NET_PAN_ID", (object value) => {  return new SetNetPanIdCommand(value); } },
             { "ST_SET_WHITELIST_FEATURE_G3", (object value) => { return new SetWhitelistFeatureCommandG3(value); } },
             { "ST_SET_WHITELIST_FEATURE_HPLC", (object value) => { return new SetWhitelistFeatureCommandHPLC(value); } },
             { "ST_SET_WHITELIST_SWITCH", (object value) => { return new SetWhitelistSwitchCommand(value); } },
             { "ST_SET_RETRY_FLAG", (object value) => { return new SetRetryFlagCommand(value); } },
             { "ST_SET_MEDIA_MODE", (object value) => {  return new SetMediaModeCommand(value); } },
             { "ST_SET_NET_CHANNEL", (object value) => { return new SetNetChannelCommand(value); } },
             { "ST_SET_RF_CHANNEL_FREQUENCY", (object value) => { return new SetRfChannelCommand(value); } },
             { "ST_SET_PLC_BAND", (object value) => { return new SetPlcBandCommand(value); } },
             { "ST_SET_HPLC_BAND", (object value) => { return new SetHplcBandCommand(value); } },
             { "ST_SET_TIMEOUT_TO_RE_REGISTER", (object value) => { return new SetReRegistrationTimeoutCommand(value); } },
             { "ST_SET_MAX_NODE_MONITORING_TIMEOUT", (object value) => { return new SetMaxNodeMonitoringTimeoutCommand(value); } },
             { "ST_ADD_SLAVE_NODE", (object value) => { return new AddSlaveNodeCommand(value); } },
             { "ST_REMOVE_SLAVE_NODE", (object value) => { return new RemoveSlaveNodeCommand(value); } },
             { "ST_PING_ECHO", (object value) => { return new PingEchoCommand(value); } },
             { "ST_START_NETWORK_REBUILDING", (object value) => {  return new StartNetworkRebuildingCommand(); } }, 
             { "ST_PARAMETER_INITIALIZATION", (object value) => {  return new ParameterInitializationCommand(); } },
             { "ST_FORWARD_DATA_LONG_MESSAGE", (object value) => {  return new ForwardDataLongMessageCommand(value); } },
             { "ST_PING_TEST", (object value) => { return new PingTestCommand(); } },
        };
    }
}
