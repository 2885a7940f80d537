/*
 * Provides the shared base for configuration parameter groups. The constructor sets up the
 * caption, editability and parameter collection, and Handle runs a read or write pass over the
 * enabled parameters against the exchange session. Each parameter is addressed by its state key,
 * and those without one are skipped. Results are recorded per parameter in ExecState; a
 * non-cancellation failure marks the failing parameter FAIL and rethrows, leaving later parameters
 * in the pass untouched.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.NetworkControl
{
    public abstract class ParametersGroup : GroupEx
    {
        private readonly ICEStringLocalizer _localizer;
        private Runtime _runtime;
        public ParametersGroup(ICEStringLocalizer localizer
            , Runtime runtime
            , DeviceVersion version
            , string caption
            , Parameter[] parameters)
        {
            _runtime = runtime;
            _localizer = localizer;
            Editable = true;
            Caption = caption;
            // The parameters are copied into an observable collection, and each one gets a
            // back-reference to this group through GroupObj.
            Parameters = new ObservableCollection<Parameter>(parameters);
            foreach (var para in Parameters)
                para.GroupObj = this;
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // This is a deferred query, re-filtered by State each time it is enumerated. With no
            // enabled parameter nothing is exchanged, and other action types are ignored.
            var check = Parameters.Where(w => w.State == ParameterState.Enabled);
            if (!check.Any())
                return;

            switch (context.DeviceActionType)
            {
                case DeviceActionType.Read:
                    await Read(context, check, cancellationToken);
                    break;
                case DeviceActionType.Write:
                    await Write(context, check, cancellationToken);
                    break;
            }
        }

        /// <summary>
        /// Reads every enabled operation parameter one by one in collection order, awaiting each
        /// session read before starting the next.
        /// </summary>
        private async Task Read(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
        {
            IEnumerable<CommonOperationParameter> parameters = check.OfType<CommonOperationParameter>();
            foreach (var para in parameters)
            {
                try
                {
                    var keyState = para.GetStateKey();
                    if (keyState == null)
                        continue;

                    var res = await context.Session.ReadState(keyState, cancellationToken);
                    if (res != null)
                    {
                        // A non-null reading is pushed into whichever parameter kind can hold it;
                        // both type checks run independently.
                        if (para is CommonReadWriteParameter readWritePara)
                            readWritePara.SetValue(res);

                        if (para is CommonReadParameter readPara)
                            readPara.SetValue(res);

                        para.ExecState = ParameterExecutionState.SUCCESS;
                        continue;
                    }
                    // A null reading is treated as failure.
                    para.ExecState = ParameterExecutionState.FAIL;
                }
                catch (OperationCanceledException) { throw; }
                catch
                {
                    // Marking FAIL before rethrowing keeps the failing parameter's state visible
                    // to the caller that catches the exception.
                    para.ExecState = ParameterExecutionState.FAIL; throw;
                }
            }
        }

        private async Task Write(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
        {
            // Only read-write parameters are written; read-only ones in the enabled set are left
            // alone.
            IEnumerable<CommonReadWriteParameter> parameters = check.OfType<CommonReadWriteParameter>();
            foreach (var para in parameters)
            {
                try
                {
                    var keyState = para.GetStateKey();

                    if (keyState == null)
                        continue;

                    // A null value skips the write and leaves ExecState as it was; otherwise the
                    // session's boolean result decides SUCCESS or FAIL.
                    var write = para.GetValue();
                    if (write != null)
                    {
                        var res = await context.Session.WriteState(keyState, write, cancellationToken);
                        para.ExecState = res ? ParameterExecutionState.SUCCESS : ParameterExecutionState.FAIL;
                    }
                }
                catch (OperationCanceledException) { throw; }
                catch
                {
                    para.ExecState = ParameterExecutionState.FAIL; throw;
                }
            }
        }
    }
}
