/*
 * Lets a user choose which relays react when the terminal-block cover or the case cover is opened,
 * by reading and writing one JSON device state named ST_EVENTS_FILTER through the exchange
 * session. GeneralGroup owns two parameters: the terminal-block one maps to
 * MonitorEvent.HighButtonCover and the case one to MonitorEvent.CaseCover. Handle talks to the
 * device only when at least one of them is Modified. Reading turns the stored per-relay event
 * lists into each parameter's selected relay items, and writing turns the selections back into
 * per-relay event lists saved in one call. Both parameters get the same execution state, and any
 * failure other than cancellation marks both NotUsing before rethrowing.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.RegisterMonitor;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry;

public class GeneralGroup : GroupEx 
{
	private readonly TerminalBlockCoverOpeningParameter _TERMINAL_BLOCK_COVER_OPENING;
	private readonly CaseCoverOpeningParameter _CASE_COVER_OPENING;
	private Runtime _runtime;
	private readonly ICEStringLocalizer _localizer;
	
	[SuppressMessage("Globalization", "CA1307")]
	public GeneralGroup(Runtime runtime, ICEStringLocalizer localizer, TerminalBlockCoverOpeningParameter TERMINAL_BLOCK_COVER_OPENING, CaseCoverOpeningParameter CASE_COVER_OPENING) {
		Editable = true;
		Visible = true;

		Caption = localizer["AT_LIB_NODE_EVENT_RELAY_RESPONCE"];

		_TERMINAL_BLOCK_COVER_OPENING = TERMINAL_BLOCK_COVER_OPENING;
		_CASE_COVER_OPENING = CASE_COVER_OPENING;
		_runtime = runtime;
		_localizer = localizer;

		Parameters = new() {
			_TERMINAL_BLOCK_COVER_OPENING,
			_CASE_COVER_OPENING,
		};

		// Gives each parameter a back-reference to this group; the list puts the terminal-block
		// parameter first.
		foreach (Parameter p in Parameters) {
			p.GroupObj = this;
		}
	}


	public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken) {
		await EventRelayResponceExchange(context, cancellationToken);
	}

	private async Task EventRelayResponceExchange(PageExchangeContext context, CancellationToken cancellationToken) {
		// When neither parameter was changed, no session call is made for either direction.
		if (_TERMINAL_BLOCK_COVER_OPENING.State != ParameterState.Modified && _CASE_COVER_OPENING.State != ParameterState.Modified)
			return;

		switch (context.DeviceActionType) {
			case DeviceActionType.Reading:
				try {
					// Becomes true once any reaction has no events or adds a recognized event, and
					// is never reset. The outer loop stops early only while it is still false, and
					// its final value sets both execution states.
					bool parsed = false;

					// Get current stored events filter from device data
					var filterJson = await context.Session.ReadState("ST_EVENTS_FILTER", cancellationToken);
					var jsonString = filterJson?.ToString();
					if (jsonString != null) {
						var loaded = JsonSerializer.Deserialize<MonitorEventsReactionDTO>(jsonString);
						if (loaded != null) {
							// Initialize flags
							var flags = new Dictionary<MonitorEvent, HashSet<RelayType>> {
								{ MonitorEvent.HighButtonCover, new HashSet<RelayType>() },
								{ MonitorEvent.CaseCover, new HashSet<RelayType>() }
							};

							// Example: a reaction for relay A listing HighButtonCover and
							// CaseCover adds A to both sets. A reaction whose first event is
							// neither key breaks its inner loop before adding anything.
							foreach (var reaction in loaded.MonitorEventsReaction) {
								if (!reaction.MonitorEventTypes.Any()) {
									// No events for this relay
									parsed = true;
									continue;
								}

								foreach (var ev in reaction.MonitorEventTypes) {
									if (!flags.ContainsKey(ev)) {
										// Unexpected event type, skip parsing
										break;
									}
									// Relays are kept as enum values and later matched against
									// item Symbols by their ToString names.
									flags[ev].Add(reaction.Relay);
									parsed = true;
								}

								if (!parsed)
									break;
							}

							// Update terminal cover parameter
							_TERMINAL_BLOCK_COVER_OPENING.Values[0].Value =
								flags.ContainsKey(MonitorEvent.HighButtonCover)
									? _TERMINAL_BLOCK_COVER_OPENING.Values[0].Editor?.ValidValues?
										.OfType<ParameterItem>()
										.Where(s => flags[MonitorEvent.HighButtonCover].Select(a => a.ToString()).Contains(s.Symbol))
										.ToArray()
									: null;
							// The selection above is the subset of the editor's valid items whose
							// Symbol equals a collected relay name; a missing editor or
							// valid-value list leaves Value null. If the stored filter has no
							// reactions, parsed stays false and the parameter is marked NotUsing
							// even though its selection is empty.
							_TERMINAL_BLOCK_COVER_OPENING.ExecState = parsed
								? ParameterExecutionState.Using
								: ParameterExecutionState.NotUsing;

							// Update case cover parameter
							_CASE_COVER_OPENING.Values[0].Value =
								flags.ContainsKey(MonitorEvent.CaseCover)
									? _CASE_COVER_OPENING.Values[0].Editor?.ValidValues?
										.OfType<ParameterItem>()
										.Where(s => flags[MonitorEvent.CaseCover].Select(a => a.ToString()).Contains(s.Symbol))
										.ToArray()
									: null;
							_CASE_COVER_OPENING.ExecState = parsed
								? ParameterExecutionState.Using
								: ParameterExecutionState.NotUsing;

							// Returning skips the fallback below, which handles only a missing
							// state or a null deserialization result.
							return;
						}
					}

					// Fallback if reading or deserialization failed
					_CASE_COVER_OPENING.ExecState = ParameterExecutionState.NotUsing;
					_TERMINAL_BLOCK_COVER_OPENING.ExecState = ParameterExecutionState.NotUsing;
				}
				catch (OperationCanceledException) {
					// Cancellation propagates without touching the execution states, so they keep
					// their previous values.
					throw;
				}
				catch (Exception) {
					_CASE_COVER_OPENING.ExecState = ParameterExecutionState.NotUsing;
					_TERMINAL_BLOCK_COVER_OPENING.ExecState = ParameterExecutionState.NotUsing;
					throw;
				}
				break;
			case DeviceActionType.Writing:
				try {
					// 1. Gather selected items from each parameter
					var TERMINAL_BLOCK_COVER_OPENING_items = _TERMINAL_BLOCK_COVER_OPENING.Values[0].Value as object[]; // null or ParameterItem[]
					// Anything in the array that is not a ParameterItem is dropped.
					var TERMINAL_BLOCK_COVER_OPENING = TERMINAL_BLOCK_COVER_OPENING_items?.OfType<ParameterItem>();

					var CASE_COVER_OPENING_items = _CASE_COVER_OPENING.Values[0].Value as object[]; // null or ParameterItem[]
					var CASE_COVER_OPENING = CASE_COVER_OPENING_items?.OfType<ParameterItem>();



					// 2. Build list of (RelayType, MonitorEvent) pairs
					var relayEventPairs = new List<(RelayType relay, MonitorEvent evt)>();

					// For each selected item in HighButtonCoverParam, map to RelayType if possible, with HighButtonCover event
					if (TERMINAL_BLOCK_COVER_OPENING != null && TERMINAL_BLOCK_COVER_OPENING.Any()) {
						foreach (var item in TERMINAL_BLOCK_COVER_OPENING) {
							// Item.Symbol should be a string matching an enum name; try parse
							if (Enum.TryParse<RelayType>(item.Symbol.ToString(), out var relayType)) {
								relayEventPairs.Add((relayType, MonitorEvent.HighButtonCover));
							}
						}
					}

					// For each selected item in CaseCoverParam, map to RelayType if possible, with CaseCover event
					if (CASE_COVER_OPENING != null && CASE_COVER_OPENING.Any()) {
						foreach (var item in CASE_COVER_OPENING) {
							if (Enum.TryParse<RelayType>(item.Symbol, out var relayType)) {
								// Example: terminal selection {A} and case selection {A, B} give
								// pairs (A, HighButtonCover), (A, CaseCover) and (B, CaseCover).
								// These group into A with both events and B with CaseCover only,
								// and Distinct drops repeats if an item appears twice.
								relayEventPairs.Add((relayType, MonitorEvent.CaseCover));
							}
						}
					}


					// 3. Group by RelayType and create MonitorEventsReaction objects
					var relayReactions = relayEventPairs
						.GroupBy(g => g.relay)
						.Select(g => new MonitorEventsReaction(
							g.Key,
							g.Select(p => p.evt).Distinct().ToList()
						));
					// Only relays with at least one selected item get a reaction. A relay cleared
					// from both parameters is therefore absent from the written filter, and with
					// nothing selected an empty reaction list is written.
					if (relayReactions is null) {
						break;
					}

					// 4. Wrap into DTO and serialize
					var dto = new MonitorEventsReactionDTO(relayReactions);

					// 5. Write to device state under "ST_EVENTS_FILTER"
					var result = await context.Session.WriteState("ST_EVENTS_FILTER", JsonSerializer.Serialize(dto), cancellationToken);

					// 6. Update parameter execution states
					_CASE_COVER_OPENING.ExecState = result
						? ParameterExecutionState.Using
						: ParameterExecutionState.NotUsing;
					// Both states follow the single WriteState result, so a rejected write marks
					// both NotUsing.
					_TERMINAL_BLOCK_COVER_OPENING.ExecState = result
						? ParameterExecutionState.Using
						: ParameterExecutionState.NotUsing;
				}
				catch (OperationCanceledException) {
					throw;
				}
				catch (Exception) {
					_CASE_COVER_OPENING.ExecState = ParameterExecutionState.NotUsing;
					_TERMINAL_BLOCK_COVER_OPENING.ExecState = ParameterExecutionState.NotUsing;
					throw;
				}
				break;
		}
	}
}

/// <summary>
/// Adds nothing to EventsRelayResponseParameter except its two attribute keys and a constructor
/// that passes the localizer on; GeneralGroup ties it to MonitorEvent.HighButtonCover.
/// </summary>
[AtLibraryKey("AT_EVENT_RELAY_RESPONCE_TERMINAL_BLOCK_COVER_OPENING")]
[AtCaptionLocalizationKey("EVENTS_RELAY_RESPONCE_TerminalBlockCoverOpening")]
public class TerminalBlockCoverOpeningParameter : EventsRelayResponseParameter
{
	public TerminalBlockCoverOpeningParameter(ICEStringLocalizer localizer) : base(localizer) { }
}

/// <summary>
/// Same shape as the terminal-block parameter, but GeneralGroup ties this one to
/// MonitorEvent.CaseCover.
/// </summary>
[AtLibraryKey("AT_EVENT_RELAY_RESPONCE_CASE_COVER_OPENING")]
[AtCaptionLocalizationKey("EVENTS_RELAY_RESPONCE_CaseCoverOpening")]
public class CaseCoverOpeningParameter : EventsRelayResponseParameter
{
	public CaseCoverOpeningParameter(ICEStringLocalizer localizer) : base(localizer) { }
}
