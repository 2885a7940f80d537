/*
 * Groups the read-only parameters for one kind of physical intervention on a meter, and fills them
 * from the exchange session when the page is read. A constructor fixes the parameter list once,
 * filters it by device version, and links each parameter back to the group. The subclasses differ
 * only in the caption and the parameters they pass. On a read action, Handle calls Read. Read
 * requests the state of each checked parameter in list order and hands the returned string to that
 * parameter's own SetValue, so all parsing happens in the parameter classes.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences
{
    public class OpeningParametersGroup : GroupEx
    {
        private Runtime _runtime;
        private DeviceVersion _version;
        private ICEStringLocalizer _localizer;

        /// <summary>
        /// The first four parameters are required and are listed as counter, date, duration, total
        /// time. The other four may be null and are used only on SPODES v4 versions.
        /// </summary>
        public OpeningParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, string caption, LastOpeningDateParameterCommon lastOpeningDateParameter, OpeningCounterParameterCommon openingCounterParameter, LastOpeningDurationParameterCommon lastOpeningDurationParameter, OpenTotalTimeParameterCommon openTotalTimeParameter, SealLastCrimpingDateParameterCommon sealLastCrimpingDateParameter, SealOpeningDateParameterCommon sealOpeningDateParameter, SealCurrentStateParameterCommon sealCurrentStateParameter, OpenSensorCurrentStateParameterCommon openSensorCurrentStateParameter)
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;
            Caption = caption;
            ShowTable = true;
            Visible = true;
            Editable = false;

            Parameters = new System.Collections.ObjectModel.ObservableCollection<DataModel.Parameter>() 
            {
                openingCounterParameter,
                lastOpeningDateParameter,
                lastOpeningDurationParameter,
                openTotalTimeParameter
            };

            // This is a substring test: "CE308 (SPODES v4)" qualifies and "CE308 (SPODES v2)" does
            // not. Non-null optional parameters are appended in sensor, seal state, seal opening
            // date, crimping date order.
            if (version.Symbol.Contains("SPODES v4"))
            {
                if (openSensorCurrentStateParameter != null)
                {
                    Parameters.Add(openSensorCurrentStateParameter);
                }
                if (sealCurrentStateParameter != null)
                {
                    Parameters.Add(sealCurrentStateParameter);
                }
                if (sealOpeningDateParameter != null)
                {
                    Parameters.Add(sealOpeningDateParameter);
                }
                if (sealLastCrimpingDateParameter != null)
                {
                    Parameters.Add(sealLastCrimpingDateParameter);
                }
            }

            // Every entry is dereferenced here, so a null among the four required parameters
            // throws NullReferenceException.
            foreach (var param in Parameters)
            {
                param.GroupObj = this;
            }           
        }

        /// <summary>
        /// Builds a group that holds only the given sensor, with a fixed caption and no version
        /// check.
        /// </summary>
        public OpeningParametersGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer, OpenSensorCurrentStateParameterCommon openSensorCurrentStateParameter)
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;
            Caption = localizer["AT_HF_FIELD_SENSOR_CAPTION"];
            ShowTable = true;
            Visible = true;
            Editable = false;

            Parameters = new System.Collections.ObjectModel.ObservableCollection<DataModel.Parameter>()
            {
                openSensorCurrentStateParameter
            };       

            foreach (var param in Parameters)
            {
                param.GroupObj = this;
            }
        }

        public async override Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Actions other than Read do nothing.
            if (context.DeviceActionType == DeviceActionType.Read)
            {
                await Read(context, cancellationToken);
            }
        }

        /// <summary>
        /// Reads one parameter at a time. It skips, and leaves unchanged, any parameter that does
        /// not derive from CommonOperationParameter, has no state key, or is not Checked.
        /// </summary>
        public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            foreach (var para in Parameters.OfType<CommonOperationParameter>())
            {
                if (para == null)
                {
                    continue;
                }

                try
                {
                    var path = para.GetStateKey();

                    if (path == null)
                        continue;

                    if (para.State != ParameterState.Checked)
                        continue;

                    var val = await context.Session.ReadState(path, cancellationToken);

                    // A checked parameter that is neither reading type is marked failed instead of
                    // being filled.
                    if (para is CommonReadParameter reader)
                        reader.SetValue(val);
                    else if (para is CommonReadWriteParameter writer)
                        writer.SetValue(val);
                    else
                        para.SetState(false);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is passed on without changing the parameter's state.
                    throw;
                }
                catch (UnsupportedDataException ex)
                {
                    // This failure affects only this parameter: DiscardError gives NotSupported,
                    // any other type gives Error, and the loop continues.
                    para.SetState((ex.ExeptionType == ExeptionType.DiscardError? ParameterExecutionState.NotSupported: ParameterExecutionState.Error));
                }
                catch (Exception ex)
                {
                    // Any other failure marks the parameter failed and ends the read, so later
                    // parameters are not read.
                    para.SetState(false);
                    throw;
                }
            }
        }
    }
}
