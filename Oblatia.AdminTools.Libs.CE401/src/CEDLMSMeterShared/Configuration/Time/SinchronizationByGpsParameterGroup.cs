/*
 * Holds the GPS time-synchronisation parameter and moves its value between the meter and a local
 * key-value store. Load and Save go through LoadableParameters and keep only the first value of
 * each parameter whose type carries an AtLibraryKey. HandleAction picks the visible read-write
 * parameters and sends them to Read or Write by context.Action. On any failure, Read and Write
 * mark the parameter failed and rethrow, which stops the loop, so the remaining parameters are not
 * handled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    public class SinchronizationByGpsParameterGroup : GroupEx
    {
        private readonly TimeSinchronizationGps _timeSinchronizationGps;
        private readonly ICEStringLocalizer _localizer;
        private Runtime _runtime;

        public SinchronizationByGpsParameterGroup(ICEStringLocalizer localizer, Runtime runtime, DeviceVersion version, TimeSinchronizationGps timeSinchronizationGps)
        {
            _runtime = runtime;
            _localizer = localizer;
            _timeSinchronizationGps = timeSinchronizationGps;
            Editable = true;
            Caption = _localizer["AT_TIME_SYNCHRONIZATION_CAPTION"];
            // Replaces the collection outright, so the group holds exactly this one parameter.
            Parameters = new ObservableCollection<Parameter> { timeSinchronizationGps };
        }

        /// <summary>
        /// Uses reflection on each parameter's runtime type and drops those without an
        /// AtLibraryKey, so every Key that remains is non-null; the key! in Load and Save depends
        /// on that. For TimeSinchronizationGps the key is AT_TIME_SYNCHRONIZATION_BY_GPS. The query
        /// runs again on each enumeration.
        /// </summary>
        private IEnumerable<(Parameter Parameter, string? Key)> LoadableParameters =>
            Parameters
                .Select(p => (Parameter: p, Key: p.GetType().GetCustomAttribute<AtLibraryKeyAttribute>()?.Value))
                .Where(p => p.Key != null);

        public override void Load(IKeyValueStore store)
        {
            foreach (var (parameter, key) in LoadableParameters)
            {
                var stored = store.Load(key!);
                // A null from the store leaves the current value as it is instead of clearing it.
                if (stored != null)
                    parameter.Values[0].Value = stored;
            }
        }

        public override void Save(IKeyValueStore store)
        {
            foreach (var (parameter, key) in LoadableParameters)
            {
                // A null value is saved as an empty string rather than skipped.
                store.Save(key!, parameter.Values[0].Value?.ToString() ?? "");
            }
        }

        public override async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Only parameters that are both CommonReadWriteParameter and in Visible state take
            // part; with none, the method returns without touching the session.
            var check = Parameters.Where(w => w is CommonReadWriteParameter && w.State == ParStates.Visible);
            if (!check.Any()) return;

            // Actions other than Read and Write do nothing.
            switch (context.Action)
            {
                case Actions.Read:
                    await Read(context, check, cancellationToken);
                    break;
                case Actions.Write:
                    await Write(context, check, cancellationToken);
                    break;
            }
        }

        private async Task Read(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
        {
            foreach (var para in check.OfType<CommonReadWriteParameter>())
            {
                try
                {
                    var stateKey = para.GetStateKey();
                    // Parameters without a state key are skipped silently, with no change to their
                    // state.
                    if (stateKey == null) continue;

                    var res = await context.Session.ReadState(stateKey, cancellationToken);
                    para.SetValue(res);
                }
                catch
                {
                    // The state is set to false before the rethrow, so the UI shows the failure
                    // while the exception continues up through HandleAction.
                    para.SetState(false);
                    throw;
                }
            }
        }

        private async Task Write(PageExchangeContext context, IEnumerable<Parameter> check, CancellationToken cancellationToken)
        {
            foreach (var para in check.OfType<CommonReadWriteParameter>())
            {
                try
                {
                    var stateKey = para.GetStateKey();
                    if (stateKey == null) continue;

                    var write = para.GetValue();
                    // A null value means nothing is sent. For TimeSinchronizationGps, GetValue has
                    // already set the state to false in that case.
                    if (write != null)
                    {
                        var res = await context.Session.WriteState(stateKey, write, cancellationToken);
                        // The boolean that WriteState returns becomes the parameter's state, so a
                        // refused write shows as failed without throwing.
                        para.SetState(res);
                    }
                }
                catch
                {
                    para.SetState(false);
                    throw;
                }
            }
        }
    }
}
