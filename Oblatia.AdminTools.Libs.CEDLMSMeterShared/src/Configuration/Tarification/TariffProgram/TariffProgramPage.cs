/*
 * Builds the tariff program configuration page and runs its exchange. The constructor picks the
 * groups from the device version: billing-period dates always, and the tariff-hours and general
 * groups only when the version symbol does not contain "SMPM v1". Exchange then hands the context
 * to each present group in the same order as they are displayed, awaiting each one before starting
 * the next.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.BillingPeriodDate;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.General;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram.TariffHours;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffProgram
{
    /// <summary>
    /// Класс описывает логику выполнения операций и структуру вкладки "Тарификационная програмка" в конфигурации счетика.
    /// </summary>
    [AtLibraryKey("AT_TARIFF_PROGRAMM")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NOTE_TARIFICATION/AT_LIB_NODE_TARIFF_PROGRAMM")]
    public class TariffProgramPage : Page
    {
        private readonly BillingPeriodDateParameterGroup _billingPeriodDateParameterGroup;
        /// <summary>
        /// This field and _hoursParametersGroup stay null when the version symbol matches "SMPM
        /// v1". Exchange relies on that null to skip them.
        /// </summary>
        private readonly TariffProgramGeneralGroup _generalGroup;
        private readonly TariffHoursParametersGroup _hoursParametersGroup;
        private readonly DeviceVersion _version;

        public TariffProgramPage(DeviceVersion version,BillingPeriodDateParameterGroup billingPeriodDateParameterGroup, TariffProgramGeneralGroup generalGroup, TariffHoursParametersGroup hoursParametersGroup)
        {
            Editable = true;
            // The billing-period group goes first in the list and is added for every version.
            Groups = new ObservableCollection<Group>() { billingPeriodDateParameterGroup };

            // The case-sensitive substring match also catches longer symbols. For example, "SMPM
            // v1.2" contains "SMPM v1" and gets only the billing-period group.
            if (!version.Symbol.Contains("SMPM v1"))
            {
                Groups.Add(hoursParametersGroup);
                Groups.Add(generalGroup);

                _generalGroup = generalGroup;
                _hoursParametersGroup = hoursParametersGroup;
            }

            _billingPeriodDateParameterGroup = billingPeriodDateParameterGroup;
            _version = version;

        }

        /// <summary>
        /// The groups run one after another. If one throws or is cancelled, the groups after it are
        /// not run for this exchange.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            await _billingPeriodDateParameterGroup.HandleAction(context, cancellationToken);

            if (_hoursParametersGroup != null)
            {
                await _hoursParametersGroup.HandleAction(context, cancellationToken);
            }

            if (_generalGroup != null)
            {
                await _generalGroup.HandleAction(context, cancellationToken);
            }
        }
    }
}
