/*
 * Reads high-voltage device state for a meter on a Read action. It fetches one JSON status block
 * covering the two measuring-module states and network synchronization, then reads each other
 * parameter of the group one by one by its own state key. The three typed parameters are kept in
 * fields so the decoded block can be written straight into them, while the rest are reached
 * through the Parameters list built by the base class. Nothing happens for other actions, or when
 * no parameter is in the Editable state.
 */
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Oblatia.Cloud.Primitives.Exchange;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General
{
    public class HighVoltageDeviceParametersGroup : StateGroupCommon
    {
        HighVoltageDeviceMM1StateParameter _highVoltageDeviceMM1StateParameter;
        HighVoltageDeviceMM2StateParameter _highVoltageDeviceMM2StateParameter;
        HighVoltageDeviceSinchronizationStateParameter _highVoltageDeviceSinchronizationStateParameter;

        public HighVoltageDeviceParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
            HighVoltageDeviceMM1StateParameter mm1, HighVoltageDeviceMM2StateParameter mm2, HighVoltageDeviceSinchronizationStateParameter sinchronization)
            : base(runtime, version, localizer, localizer["HighVoltageDeviceState"], mm1, mm2, sinchronization)
        {
            _highVoltageDeviceMM1StateParameter = mm1;
            _highVoltageDeviceMM2StateParameter = mm2;
            _highVoltageDeviceSinchronizationStateParameter = sinchronization;
        }

        public async override Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            if (context.DeviceActionType == DeviceActionType.Read)
            {
                // Editable here marks parameters selected for reading; if none is, the group does
                // no device access at all.
                if (Parameters.Any(x => x.State == ParameterState.Editable))
                {
                    // This is a lazy query, so it is re-evaluated each time it is enumerated,
                    // including inside the Contains filter below.
                    IEnumerable<CommonOperationParameter> parametersMM =
                        Parameters.Where(w => w.RelationKey == "MM_STATE").OfType<CommonOperationParameter>();

                    if (parametersMM.Any(w => w.State == ParameterState.Editable))
                    {
                        // A single read returns the block as JSON for all MM_STATE parameters; a
                        // null result means no data and marks them all as failed.
                        var resultMMState = await ((IDeviceDataReader)context.Session).ReadState("ST_SYNCHRONIZATION_BLOCK_STATUS", cancellationToken);
                        if (resultMMState != null)
                        {
                            HighVoltageDeviceStateDTO highVoltageDeviceStateDTO = JsonSerializer.Deserialize<HighVoltageDeviceStateDTO>(resultMMState);
                            if(highVoltageDeviceStateDTO != null)
                            {
                                // A module missing from the dictionary yields a null value rather
                                // than an exception.
                                _highVoltageDeviceMM1StateParameter.SetValue((highVoltageDeviceStateDTO.MeasuringModuleStateInfo.ContainsKey(MeasuringModule.MM1) ? highVoltageDeviceStateDTO.MeasuringModuleStateInfo[MeasuringModule.MM1].Description : null), true);
                                _highVoltageDeviceMM2StateParameter.SetValue((highVoltageDeviceStateDTO.MeasuringModuleStateInfo.ContainsKey(MeasuringModule.MM2) ? highVoltageDeviceStateDTO.MeasuringModuleStateInfo[MeasuringModule.MM2].Description : null), true);
                                // The sync state is written as its numeric code: the value is cast
                                // to byte, so 2 becomes the string "2".
                                _highVoltageDeviceSinchronizationStateParameter.SetValue(((byte)highVoltageDeviceStateDTO.NetworkSinchronizationState).ToString(), true);
                            }
                            else
                            {
                                Oblatia.AdminTools.Libs.CEDevice.Helpers.ParametersEx.SetExecutionResultState(parametersMM, isSuccess: false);
                            }
                        }
                        else
                        {
                            Oblatia.AdminTools.Libs.CEDevice.Helpers.ParametersEx.SetExecutionResultState(parametersMM, isSuccess: false);
                        }
                    }

                    // Each parameter outside the MM_STATE set is read individually, whether or not
                    // the block read above ran.
                    IEnumerable<CommonOperationParameter> otherParameters = this.Parameters.OfType<CommonOperationParameter>().Where(w => !parametersMM.Contains(w));
                    foreach (CommonOperationParameter p in otherParameters)
                    {
                        if (p == null)
                            continue;

                        try
                        {
                            // A null key means there is no state to read, and the parameter is
                            // skipped without being changed.
                            string key = p.GetStateKey();
                            if (key == null)
                                continue;

                            if (p.State == ParameterState.Editable)
                            {
                                string result = await ((Oblatia.AdminTools.DataModel.Common.UILib.IDeviceDataReader)context.Session).ReadState(key, cancellationToken);
                                // Read and read-write parameters convert the raw string through
                                // their own SetValue; any other type gets the string stored in its
                                // first value as is.
                                if (p is CommonReadParameter)
                                    (p as CommonReadParameter).SetValue(result);
                                else if (p is CommonReadWriteParameter)
                                    (p as CommonReadWriteParameter).SetValue(result);
                                else
                                {
                                    p.Values[0].Value = result;
                                    p.SetState(false);
                                }
                            }
                        }
                        catch (OperationCanceledException)
                        {
                            // Cancellation propagates without marking the parameter as failed.
                            throw;
                        }
                        catch (Exception)
                        {
                            // Any other failure marks this parameter as Error and rethrows, which
                            // ends the loop so later parameters stay unread.
                            p.ExecState = ParameterExecutionState.Error;
                            throw;
                        }
                    }
                }
            }
        }
    }
}
