/*
 * Configuration page that collects the port groups (OPTO, COM1, COM2, and optionally COM3 and the
 * master meter) and runs them in one exchange with the device. Before any group is handled, it
 * asks the session for the available ports. On a read involving profile or protocol parameters, it
 * also reads the active communication profile once. Both results are passed to every port group. A
 * failure in either preliminary call fails all selected parameters and rethrows. The master meter
 * group is driven separately and receives neither result.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.MasterMeter;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange
{
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INTERFACES", TreeNodesType.ConfigurationInterfaceNode)]
    [AtDeviceVersion("CE207 (SPODES v2)")]
    [AtDeviceVersion("CE207 (SPODES v4)")]
    [AtDeviceVersion("CE208 (SPODES v2)")]
    [AtDeviceVersion("CE208 (SPODES v4)")]
    [AtDeviceVersion("CE308 (SPODES v2)")]
    [AtDeviceVersion("CE308 (SPODES v4)")]
    [AtDeviceVersion("CE307 (SPODES v2)")]
    [AtDeviceVersion("CE307 (SPODES v4)")]
    [AtDeviceVersion("CE210 (SPODES v4)")]
    [AtDeviceVersion("CE310 (SPODES v4)")]
    [AtDeviceVersion("CE401 (SPODES v4)")]
    [AtLibraryKey("AT_INTERFACES_PAGE")]
    public class InterfacesPage : Page
    {
        private readonly OptoParametersGroup _optoParametersGroup;
        private readonly Com1ParametersGroup _com1ParametersGroup;
        private readonly Com2ParametersGroup _com2ParametersGroup;
        /// <summary>
        /// Null when the device symbol contains "CE401", because the COM3 group is then never
        /// added.
        /// </summary>
        private readonly Com3ParametersGroup? _com3ParametersGroup;
        /// <summary>
        /// Set only when the symbol lacks "CE401" and contains "SPODES v4"; null otherwise.
        /// </summary>
        private readonly MasterMeterParameterGroup? _masterMeterParameterGroup;
        private readonly Runtime _runtime;
        public InterfacesPage(
            Runtime runtime,
            DeviceVersion version,
            OptoParametersGroup optoParametersGroup,
            Com1ParametersGroup com1ParametersGroup,
            Com2ParametersGroup com2ParametersGroup,
            Com3ParametersGroup com3ParametersGroup,
            MasterMeterParameterGroup masterMeterParameterGroup)
        {
            Editable = true;

            Groups = new ObservableCollection<Group>
            {
                optoParametersGroup,
                com1ParametersGroup,
                com2ParametersGroup,
            };

            // For example, "CE308 (SPODES v2)" yields four groups, "CE308 (SPODES v4)" five, and
            // "CE401 (SPODES v4)" only the first three. The version string thus decides which
            // groups the page holds and exchanges.
            if (!version.Symbol.Contains("CE401"))
            {
                Groups.Add(com3ParametersGroup);
                _com3ParametersGroup = com3ParametersGroup;

                if (version.Symbol.Contains("SPODES v4"))
                {
                    Groups.Add(masterMeterParameterGroup);
                    _masterMeterParameterGroup = masterMeterParameterGroup;
                }
            }

            _optoParametersGroup = optoParametersGroup;
            _com1ParametersGroup = com1ParametersGroup;
            _com2ParametersGroup = com2ParametersGroup;

            _runtime = runtime;
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            await InterfacesExchange(context, cancellationToken);
        }

        private async Task InterfacesExchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var selected = GetSelectedInterfaces();

            // With nothing selected, no session calls are made at all.
            if (!selected.Any())
            {
                return;
            }

            string[] availablePorts;

            try
            {
                availablePorts = await GetAvailablePorts(context, cancellationToken);
            }
            catch
            {
                // On failure, the selected parameters are passed to SetExecutionResultState(false)
                // before rethrowing, so no group runs without a port list.
                selected.SetExecutionResultState(false);
                throw;
            }
            
            PortActiveComProfileDTO? activeComProfileFromDevice = null;
            // The profile is read only for Read actions, and only when a profile or protocol
            // parameter is selected; otherwise the groups receive null.
            if (context.DeviceActionType == DeviceActionType.Read &&
                selected.Any(a => a is ActiveComPortParameter or ProtocolParameter))
            {
                try
                {
                    activeComProfileFromDevice = await GetActiveComProfile(context, cancellationToken);
                }
                catch
                {
                    selected.SetExecutionResultState(false);
                    throw;
                }
            }

            // Groups run one after another in this fixed order, so an exception from one stops the
            // remaining groups.
            await _optoParametersGroup.HandleAction(availablePorts, activeComProfileFromDevice, context, cancellationToken);
            await _com1ParametersGroup.HandleAction(availablePorts, activeComProfileFromDevice, context, cancellationToken);
            await _com2ParametersGroup.HandleAction(availablePorts, activeComProfileFromDevice, context, cancellationToken);

            if (_com3ParametersGroup is not null)
            {
                await _com3ParametersGroup.HandleAction(availablePorts, activeComProfileFromDevice, context, cancellationToken);
            }
            
            if (_masterMeterParameterGroup is not null)
            {
                await _masterMeterParameterGroup.HandleAction(context, cancellationToken);
            }
        }

        private List<Parameter> GetSelectedInterfaces()
        {
            var selectedConfigInterfaceParameters = new List<Parameter>();
            // Flattens every group's parameters and keeps only those in the Selected state, across
            // all ports.
            selectedConfigInterfaceParameters.AddRange(Groups.SelectMany(s => s.Parameters).Where(a => a.State == ParameterState.Selected));

            return selectedConfigInterfaceParameters;
        }

        private async Task<string[]> GetAvailablePorts(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var availablePorts = new string[] { };

            // The invoked function may return null instead of a task, which is treated as an empty
            // port list.
            var availablePortsResult = context.Session.Invoke<Task<string[]>?>("FUNC_GET_AVAILABLE_PORTS", default(CancellationToken));

            if (availablePortsResult is not null)
            {
                availablePorts = await availablePortsResult;
            }

            return availablePorts;
        }

        private async Task<PortActiveComProfileDTO?> GetActiveComProfile(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The raw state text is parsed into the DTO, and a null read gives a null DTO.
            var activeComProfileJson = await context.Session.ReadState("ST_ACTIVE_COM_PROFILE", cancellationToken);

            return ActiveComProfiles.ParseActiveComProfile(activeComProfileJson);
        }
    }
}
