/*
 * Holds the three groups of one relay page and drives their exchange with the device. Exchange
 * first asks the session to check the relay. If the answer is false, it marks every parameter of
 * the page's GroupEx groups as session-closed and stops. Otherwise each GroupEx group handles the
 * action in turn, in the order the constructor set.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon
{
    public class RelaySignalPage : Page
    {
        private Runtime _runtime;
        private readonly ICEStringLocalizer _localizer;
        private readonly DeviceVersion _version;
        private readonly string _relayType;

        private readonly ArbitratorGroup _relaySignalArbitratorGroup;

        private readonly RelaySignalOtherGroup _relaySignalOtherGroup;

        private readonly RelaySignalControlWorkGroup _relaySignalControlWorkGroup;

        public RelaySignalPage(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version, string relayType,
            ArbitratorGroup relaySignalArbitratorGroup,
            RelaySignalOtherGroup relaySignalOtherGroup,
            RelaySignalControlWorkGroup relaySignalControlWorkGroup)
        {
            // The page itself is marked not editable; editability is set per group, as
            // RelaySignalControlWorkGroup does in its constructor.
            this.Editable = false;

            // This order is the exchange order: the other group first, then the control work
            // group, then the arbitrator group.
            this.Groups = new ObservableCollection<Group>()
            {
                relaySignalOtherGroup,
                relaySignalControlWorkGroup,
                relaySignalArbitratorGroup
            };

            _runtime = runtime;
            _localizer = localizer;
            _version = version;
            _relayType = relayType;
            _relaySignalArbitratorGroup = relaySignalArbitratorGroup;
            _relaySignalOtherGroup = relaySignalOtherGroup;
            _relaySignalControlWorkGroup = relaySignalControlWorkGroup;
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // A null task means no check is made, and the exchange goes ahead. Only a completed
            // false result stops it.
            var checkTask = ((IDeviceCommandInvoker)context.Session).Invoke<Task<bool>>("FUNC_CHECK_RELAY", _relayType, cancellationToken);
            if (checkTask != null && !await checkTask)
            {
                // Marks the parameters of all GroupEx groups on the page, not only one group's,
                // then returns without exchanging anything.
                Groups.OfType<GroupEx>().SelectMany(x => x.Parameters).SetExecutionResultState(ParameterExecutionState.SessionIsClose);
                return;
            }

            // Groups that are not GroupEx are skipped. Each group is awaited before the next, so
            // an exception from one group stops the loop and later groups are not exchanged.
            foreach (var item in Groups.OfType<GroupEx>())
            {
                await item.HandleAction(context, cancellationToken);
            }
        }
    }
}
