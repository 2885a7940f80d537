/*
 * Loads and stores a DLMS device's arbitrator configuration, which lives as several local state
 * values that share one state-name prefix. Stored values key each action by an integer index, and
 * the value under the "_ACTIONS" suffix maps those indexes to ActionType. ReadArbitrator
 * translates the stored maps into ActionType keys to build an ArbitratorDTO. WriteArbitrator does
 * the reverse translation and writes only the permissions and weights sections. Both methods
 * depend on "_ACTIONS" being stored first, because every other section is translated through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Cloud.Primitives.Exchange.Arbitrator;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm : Device, IDlmsDevice
    {
        /// <summary>
        /// Reads the actions index map and then the permissions, weights, last-requests and
        /// last-result values, all under the given state prefix. Any value that cannot be read or
        /// parsed ends in an exception, never in a partial DTO.
        /// </summary>
        private async Task<ArbitratorDTO> ReadArbitrator(string state, CancellationToken ct = default)
        {
            (var t, string message) = await CheckDio(state);
            // CheckDio is a gate: if it fails, nothing is read, and its message is both logged and
            // used for the exception.
            if (!t)
            {
                _runtime.LogError(message);
                throw new CommandCantBeExecutedException(message);
            }

            Dictionary<int, ActionType>? actions = null;
            // The int-to-ActionType map read here is the lookup for every integer key in the
            // sections that follow.
            var actionsJsonObj = await ReadStateLocal(state + "_ACTIONS", ct);
            var actionsJson = actionsJsonObj?.ToString();
            if (actionsJson is not null)
            {
                actions = JsonSerializer.Deserialize<Dictionary<int, ActionType>>(actionsJson);
            }
            if (actions is null)
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnknownValueReceived"), state, "ACTIONS"));
            }

            Dictionary<DioControlEventType, Dictionary<ActionType, bool>> permissionsTemp = new();
            Dictionary<DioControlEventType, Dictionary<int, bool>>? permissions = null;
            var permissionsJsonObj = await ReadStateLocal(state + "_PERMISSIONS", ct);
            var permissionsJson = permissionsJsonObj?.ToString();
            if (permissionsJson is not null)
            {
                permissions = JsonSerializer.Deserialize<Dictionary<DioControlEventType, Dictionary<int, bool>>>(permissionsJson);
            }
            if (permissions is null)
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnknownValueReceived"), state, "PERMISSIONS"));
            }
            else
            {
                // Each inner integer key is replaced with actions[key]. A key missing from the
                // actions map throws KeyNotFoundException, and two indexes that map to the same
                // ActionType throw on the duplicate key.
                permissionsTemp = permissions.ToDictionary(d => d.Key, d => d.Value.ToDictionary(v => actions[v.Key], v => v.Value));
            }

            Dictionary<DioControlEventType, Dictionary<ActionType, ArbitratorWeigh>> weightsTemp = new();
            // This map starts out empty rather than null, so a missing "_WEIGHTS" value gives an
            // empty map. Only a stored JSON null reaches the exception below. Last requests behave
            // the same way.
            Dictionary<DioControlEventType, Dictionary<int, ArbitratorWeigh>>? weights = new();
            var weightsJsonObj = await ReadStateLocal(state + "_WEIGHTS", ct);
            var weightsJson = weightsJsonObj?.ToString();
            if (weightsJson is not null)
            {
                weights = JsonSerializer.Deserialize<Dictionary<DioControlEventType, Dictionary<int, ArbitratorWeigh>>>(weightsJson);
            }
            if (weights is null)
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnknownValueReceived"), state, "WEIGHTS"));
            }
            else
            {
                weightsTemp = weights.ToDictionary(d => d.Key, d => d.Value.ToDictionary(v => actions[v.Key], v => v.Value));
            }

            Dictionary<DioControlEventType, Dictionary<ActionType, bool>> lastRequestsTemp = new();
            Dictionary<DioControlEventType, Dictionary<int, bool>>? lastRequests = new();
            var lastRequestsJsonObj = await ReadStateLocal(state + "_LAST_REQUESTS", ct);
            var lastRequestsJson = lastRequestsJsonObj?.ToString();
            if (lastRequestsJson is not null)
            {
                lastRequests = JsonSerializer.Deserialize<Dictionary<DioControlEventType, Dictionary<int, bool>>>(lastRequestsJson);
            }
            if (lastRequests is null)
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnknownValueReceived"), state, "LAST_REQUESTS"));
            }
            else
            {
                lastRequestsTemp = lastRequests.ToDictionary(d => d.Key, d => d.Value.ToDictionary(v => actions[v.Key], v => v.Value));
            }

            var lastResultJsonObj = await ReadStateLocal(state + "_LAST_RESULT", ct);
            var lastResultJson = lastResultJsonObj?.ToString();
            byte lastResult = 0;
            // The stored text must parse as a byte. "3" gives 3, while "300" or "abc" fails
            // TryParse and throws. A missing value also throws.
            if(lastResultJson is null || !byte.TryParse(lastResultJson, out lastResult))
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnknownValueReceived"), state, "LAST_RESULT"));
            }

            return new ArbitratorDTO(permissionsTemp, weightsTemp, lastRequestsTemp, lastResult);
        }

        /// <summary>
        /// Takes a JSON text (value.ToString()) in ArbitratorWriteDTO form, converts its ActionType
        /// keys back to the stored integer indexes and writes permissions and weights. It either
        /// returns true or throws UnsupportedDataException.
        /// </summary>
        private async Task<bool> WriteArbitrator(string state, object? value, CancellationToken ct = default)
        {
            string mess = "";
            var json = value?.ToString();
            if (json is not null)
            {
                ArbitratorWriteDTO? arbitrator = JsonSerializer.Deserialize<ArbitratorWriteDTO>(json);
                if (arbitrator is not null)
                {
                    Dictionary<ActionType, int>? actionsReverse = null;
                    var actionsJsonObj = await ReadStateLocal(state + "_ACTIONS", ct);
                    var actionsJson = actionsJsonObj?.ToString();
                    if (actionsJson is not null)
                    {
                        var actions = JsonSerializer.Deserialize<Dictionary<int, ActionType>>(actionsJson);
                        // Inverts the actions map to ActionType -> index. If two indexes map to
                        // the same ActionType, ToDictionary throws on the duplicate key.
                        actionsReverse = actions?.ToDictionary(d => d.Value, d => d.Key);
                    }
                    if (actionsReverse is null)
                    {
                        throw new UnsupportedDataException("");
                    }

                    var permi = arbitrator.Permissions;
                    // A null Permissions or Weights section is skipped, so the stored value for
                    // that section stays unchanged.
                    if (permi is not null)
                    {
                        // An ActionType that is not in the actions map throws KeyNotFoundException
                        // before anything is written for this section.
                        Dictionary<DioControlEventType, Dictionary<int, bool>> permissions = permi.ToDictionary(d => d.Key, d => d.Value.ToDictionary(v => actionsReverse[v.Key], v => v.Value));
                        if (!await WriteStateLocal(state + "_PERMISSIONS", permissions, ct))
                        {
                            // The weights write is still attempted after this. If it fails too,
                            // its message replaces this one, so only the last error is reported.
                            mess = "возникла ошибка при записи PERMISSIONS";
                        }
                    }

                    Dictionary<DioControlEventType, Dictionary<ActionType, ArbitratorWeigh>>? wei = arbitrator.Weights;
                    if (wei is not null)
                    {
                        Dictionary<DioControlEventType, Dictionary<int, ArbitratorWeigh>> weights = wei.ToDictionary(d => d.Key, d => d.Value.ToDictionary(v => actionsReverse[v.Key], v => v.Value));
                        if (!await WriteStateLocal(state + "_WEIGHTS", weights, ct))
                        {
                            mess = "возникла ошибка при записи WEIGHTS";
                        }
                    }
                }
                else
                {
                    mess = "записываемое значение не удалось привести к типу ArbitratorWriteDTO";
                }
            }
            else
            {
                mess = "записываемое значение пустое";
            }
            // All error paths set mess and end here. The message is formatted with the state name,
            // logged and thrown, so a failed write never returns false.
            if (!String.IsNullOrWhiteSpace(mess))
            {
                var logMess = string.Format(GetLocalizedString("Log_WriteError"), state, mess);
                _runtime.LogError(logMess);
                throw new UnsupportedDataException(logMess);
            }

            return true;
        }
    }
}
