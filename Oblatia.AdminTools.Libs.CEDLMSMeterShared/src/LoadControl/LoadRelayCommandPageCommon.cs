/*
 * Abstract page whose exchange reacts only to command actions: it reads the hardware switch
 * position, warns when the switch is not in its default position, then waits three seconds. Other
 * action types pass through without any device access. The switch check reads and parses one state
 * value and turns read or parse failures into "unknown" rather than errors.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl.Load;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.RelayCurrentState.RelayLoadCurrentState;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl
{
    public abstract class LoadRelayCommandPageCommon : Page
    {
        protected readonly ICEStringLocalizer _localizer;
        protected readonly Runtime _runtime;
        private readonly RelayLoadCurrentStateParametersGroup _relayLoadCurrentStateGroup;

        public LoadRelayCommandPageCommon(
            ICEStringLocalizer localizer, DeviceVersion version, Runtime runtime,
            RelayLoadCurrentStateParametersGroup relayLoadCurrentStateGroup
        )
        {
            _localizer = localizer;
            _runtime = runtime;
            _relayLoadCurrentStateGroup = relayLoadCurrentStateGroup;
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            switch (context.DeviceActionType)
            {
                case DeviceActionType.Command:
                    {
                        // The boolean result is not consulted here, so the wait follows whether or
                        // not the switch blocks relay control.
                        await CheckRelayPosition(context, cancellationToken);

                        _runtime.LogInfo(_localizer["Log_WaitAfterRelayCommand"]);
                        // Cancellation during this delay throws and ends the exchange early.
                        await Task.Delay(3000, cancellationToken);
                        return;
                    }
            }
        }

        /// <summary>
        /// Returns true only when the state reads and parses to the default SwitchPositionRelay
        /// value. For example, if the read throws or the text does not parse, the value stays null:
        /// no warning is raised, and null compared with the default is false, so false is returned.
        /// </summary>
        private async Task<bool> CheckRelayPosition(PageExchangeContext context, CancellationToken cancellation)
        {
            SwitchPositionRelay? switchPositionRelay = null;

            try
            {
                string switchPositionRelayString = await context.Session.ReadState("ST_DIO_HW_SWITCH_POSITION_RELAY", cancellation);

                if (Enum.TryParse(switchPositionRelayString, out SwitchPositionRelay switchPositionRelayValue))
                {
                    switchPositionRelay = switchPositionRelayValue;
                }
            }
            catch { }

            if (switchPositionRelay.HasValue && switchPositionRelay != default(SwitchPositionRelay))
            {
                string mes = _localizer["Log_RelayControlUnavailableReasoSwitchMode"];
                _runtime.LogWarning(mes);
                _runtime.Notify(new SimpleNotification(() => mes, 
                    CeLogLevel.Warning));
            }

            return switchPositionRelay == default(SwitchPositionRelay);
        }
    }
}
