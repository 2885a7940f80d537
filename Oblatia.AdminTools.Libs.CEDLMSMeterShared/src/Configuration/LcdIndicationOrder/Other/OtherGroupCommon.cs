/*
 * Provides a table group of caller-supplied operation parameters, each read or written under its
 * own state key. Handle acts only when some parameter is active. Read and Write walk the
 * CommonReadWriteParameter items one at a time, so an exception stops the loop after earlier items
 * have already been exchanged.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other
{
    public class OtherGroupCommon : GroupEx
    {
        private readonly Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;

        /// <summary>
        /// The group key may be null, and in that case the group gets no tag.
        /// </summary>
        private string _hesSymbol;
        public OtherGroupCommon(
            Runtime runtime,
            DeviceVersion version,
            ICEStringLocalizer localizer,
            string caption,
            params CommonOperationParameter[] parameters)
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            Caption = caption;
            _hesSymbol = CommonMethods.GetGroupKey(this);
            if (_hesSymbol is not null)
                Tags = [CommonMethods.GetTagObis(_hesSymbol)];
            else
                Tags = [];

            ShowTable = true;
            Visible = true;
            Editable = false;
            
            // Each parameter gets a back-reference to this group before it is added. An empty
            // params array leaves the group without items, and Handle then returns at once.
            foreach (CommonOperationParameter p in parameters)
            {
                p.GroupObj = this;
                Parameters.Add(p);
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            if (!Parameters.Where(w => w.State == ParameterState.Active).Any())
                return;

            switch (context.DeviceActionType)
            {
                case DeviceActionType.Read:
                    await Read(context, cancellationToken);
                    break;
                case DeviceActionType.Write:
                    await Write(context, cancellationToken); 
                    break;
            }
        }
        public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Only CommonReadWriteParameter items take part; other CommonOperationParameter types
            // are ignored here.
            foreach (CommonReadWriteParameter para in Parameters.OfType<CommonReadWriteParameter>())
            {
                if (para is null)
                    continue;

                try
                {
                    // Read checks for a state key before checking active state, while Write checks
                    // in the opposite order. Either way, the item is skipped.
                    string? stateKey = para.GetStateKey();
                    if (stateKey is null)
                        continue;

                    if (para.State != ParameterState.Active)
                        continue;

                    string? resStr = await context.Session.ReadState(stateKey, cancellationToken);
                    // The raw response, which may be null, is handed to the parameter to
                    // interpret.
                    para.SetValue(resStr);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception)
                {
                    // Only the failing parameter is marked Error. The rethrow leaves the remaining
                    // parameters unread.
                    para.ExecState = ParameterExecutionState.Error;
                    throw;
                }
            }
        }
        private async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
        {
            foreach (CommonReadWriteParameter para in Parameters.OfType<CommonReadWriteParameter>())
            {
                if (para is null)
                    continue;
                if (para.State != ParameterState.Active)
                    continue;
                try
                {
                    string? stateKey = para.GetStateKey();
                    if (stateKey is null)
                        continue;
                    // A null value counts as a failure and is recorded without contacting the
                    // device.
                    var val = para.GetValue();
                    if (val is not null)
                    {
                        var res = await context.Session.WriteState(stateKey, val, cancellationToken);
                        para.SetState(res);
                    }
                    else
                        para.SetState(false);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception)
                {
                    // The failing parameter is marked failed, and rethrowing skips every parameter
                    // after it.
                    para.SetState(false);

                    throw;
                }
            }
        }
    }
}
