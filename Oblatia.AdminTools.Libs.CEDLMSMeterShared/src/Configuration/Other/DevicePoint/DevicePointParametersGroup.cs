/*
 * Wraps the single device point parameter in an editable table group and routes page exchange
 * actions to it. Handle does nothing unless the parameter's State is Exec. RequestProfile then
 * reads the device state into the parameter, SetProfile writes its current value back, and any
 * other action is ignored. Both paths return quietly when the parameter has no state key. On any
 * error except cancellation, both mark ExecState as Error before rethrowing.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common;
using Oblatia.Hes.Exchanger.Core;
using System;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Other.DevicePoint
{
    public class DevicePointParametersGroup : GroupEx
    {
        private readonly Hes.Exchanger.Core.Abstractions.Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;
        private readonly DevicePointParameter _devicePointParameter;

        public DevicePointParametersGroup(Hes.Exchanger.Core.Abstractions.Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, DevicePointParameter devicePointParameter) :
            base()
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            Caption = localizer["AT_DEVICE_POINT_CAPTION"];
            ShowTable = true;
            Visible = true;
            Editable = true;
            Parameters = [devicePointParameter];
            _devicePointParameter = devicePointParameter;
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The Exec check is made once before dispatch, so it gates both reading and writing.
            if (_devicePointParameter.State != ParameterState.Exec)
                return;

            switch (context.DeviceActionType)
            {
                case DeviceActionType.RequestProfile:
                    await Read(context, cancellationToken);
                    break;

                case DeviceActionType.SetProfile:
                    await Write(context, cancellationToken);
                    break;
            }
        }

        private async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            CommonReadWriteParameter para = _devicePointParameter;
            if (para == null)
                return;

            try
            {
                var stateKey = para.GetStateKey();
                if (stateKey == null)
                    return;

                // The value returned by ReadState is handed unchanged to the parameter's SetValue.
                var val = await context.Session.ReadState(stateKey, cancellationToken);
                para.SetValue(val);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown as is and leaves ExecState untouched.
                throw;
            }
            catch (Exception)
            {
                para.ExecState = ParameterExecutionState.Error;
                throw;
            }
        }

        private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
        {
            CommonReadWriteParameter para = _devicePointParameter;
            if (para == null)
                return;

            try
            {
                var stateKey = para.GetStateKey();
                if (stateKey == null)
                    return;

                // A null from GetValue is treated as a failed write: SetState(false) is reported
                // and WriteState is never called.
                var val = para.GetValue();
                if (val == null)
                {
                    para.SetState(false);
                    return;
                }

                // The result of WriteState goes to SetState, so the parameter's state reflects
                // what the session returned.
                var res = await context.Session.WriteState(stateKey, val, cancellationToken);
                para.SetState(res);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                // Handles errors the same way as Read: the error is recorded on the parameter and
                // the exception still reaches the caller of Handle.
                para.ExecState = ParameterExecutionState.Error;
                throw;
            }
        }
    }
}
