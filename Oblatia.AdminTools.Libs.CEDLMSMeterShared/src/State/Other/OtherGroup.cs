/*
 * Reads miscellaneous meter state values into a non-editable table. The constructor fills
 * Parameters according to the device version, and Handle lets only read actions through. Read then
 * asks the session for each checked parameter's state by its state key and hands the returned
 * string to that parameter's SetValue. A failed read marks that parameter Failed and rethrows,
 * which ends the loop, so later parameters stay unread.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.General;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Other
{
    public class OtherGroup : GroupEx
    {
        private readonly Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;

        public OtherGroup(Runtime runtime, DeviceVersion version, ICEStringLocalizer localizer,
            OutputCurrentStateParameter outputCurrentStateParameter,
            PhaseSequenceControlParameter phaseSequenceControlParameter)
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            Caption = localizer[nameof(Resources.STATES_OTHER)];
            ShowTable = true;
            Visible = true;
            Editable = false;

            Parameters.Add(outputCurrentStateParameter);

            // The phase sequence control parameter is added only when the symbol contains one of
            // the entries in Constants.MetersPhase3 and does not contain CE401. A CE401 symbol
            // therefore never gets it, even if it matches one of those entries.
            if (Constants.MetersPhase3.Any(a => version.Symbol.Contains(a)) && !version.Symbol.Contains("CE401"))
            {
                Parameters.Add(phaseSequenceControlParameter);
            }
        }

        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Write and any other action types do nothing here, which fits the group being marked
            // not editable.
            if (context.DeviceActionType != DeviceActionType.Read)
            {
                return;
            }

            await Read(context, cancellationToken);
        }

        public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // OfType keeps only CommonReadParameter instances, such as the output state parameter;
            // any other parameter in the list is not read.
            foreach (var para in Parameters.OfType<CommonReadParameter>())
            {
                if (para == null)
                {
                    continue;
                }

                try
                {
                    var stateKey = para.GetStateKey();

                    if (stateKey == null)
                    {
                        continue;
                    }

                    // A parameter with a state key is still skipped unless the user has checked
                    // it.
                    if (para.State != ParameterState.Checked)
                    {
                        continue;
                    }

                    var state = await context.Session.ReadState(stateKey, cancellationToken);

                    para.SetValue(state);
                }

                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception)
                {
                    para.ExecState = ParameterExecutionState.Failed;
                    throw;
                }
            }
        }
    }
}
