/*
 * Builds the read-only Other state group. It always holds the output current state parameter, and
 * adds phase sequence control only for three-phase meters. HandleAction acts only on Read. Read
 * goes through the group's CommonReadParameter members and, for each one that has a state key and
 * is in Visible state, reads the value from the session and passes it to SetValue.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Oblatia.AdminTools.Libs.CE401.Pages.State.Other.PhaseSequenceControl;
using Oblatia.AdminTools.Libs.CE401.UiHelpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Other.InitiativeOutputMessages;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelaySignalCurrentState;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.Other
{
    public class OtherParametersGroup: GroupEx
    {
        private readonly Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;

        public OtherParametersGroup(Runtime runtime,DeviceVersion version, ICEStringLocalizer localizer, OutputCurrentStateParameter outputCurrentState, PhaseSequenceControl phaseSequenceControl)
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;            
            Caption = localizer["AT_LIB_NODE_OTHER"];
            ShowTable = true;
            this.Visible = true;
            this.Editable = false;
			this.Parameters.Add(outputCurrentState);
            // This is a substring test: the device symbol only has to contain one of the
            // MetersPhase3 entries.
            if(Libs.CEDlmsMeterCommon.CommonControls.Constants.MetersPhase3.Any(a=>version.Symbol.Contains(a)))
                this.Parameters.Add(phaseSequenceControl);
           

        }

       
        public override async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
        {
            if(context.Action != Actions.Read) return;
            await this.Read(context, cancellationToken);            
        }
        public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
        {
            foreach (var para in this.Parameters.OfType<CommonReadParameter>())
            {                
                if (para == null) continue;
                try
                {
                    
                    var meta = para.GetStateKey();                   
                    // The state-key check comes before the visibility check; a parameter failing
                    // either one is skipped without any change to its ExecState.
                    if (meta == null) continue;
                    if (para.State != ParStates.Visible) continue;

                    var value = await context.Session.ReadState(meta, cancellationToken);
                    para.SetValue(value);
                }
                catch (Exception)
                {
                    // The parameter is marked Error and the exception is rethrown, so the
                    // parameters after it in the loop are not read.
                    para.ExecState = ParExecStates.Error;                    
                    throw;
                }
            }
        }

    }
}
