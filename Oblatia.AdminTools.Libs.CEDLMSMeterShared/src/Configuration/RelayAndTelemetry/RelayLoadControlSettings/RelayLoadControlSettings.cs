/*
 * Builds the settings page content for the load-disconnect relay. It declares eight arbitrator
 * choice parameters, one per fixed arbitrator key, and an event control mode parameter bound to
 * "LOADRELAY1". It also declares two byte-typed counters, with the limiter kept between 0 and 255.
 * Two groups attach their parameters to themselves and, in Handle, walk only flagged read-write
 * parameters: each one resolves a state key, then reads from or writes to the device session
 * depending on the context's action type, recording a result state per parameter. The arbitrator
 * group hands its eight parameters and the key "ST_ARBITRATOR_LOADRELAY1" to the shared
 * ArbitratorGroup base.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.PowerQualityControl;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings;

#region Арбитр

#region Ручное управление

/// <summary>
/// Выбор параметра "Ручное управление"
/// </summary>
[AtLibraryKey("AT_RELAY_LOAD_ARBITR_MANUAL")]
public class LoadArbitrManualParameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer, "ARBITR_Manual");

/// <summary>
/// Выбор параметра "Локальное управление Лимит1_Мощность"
/// </summary>
[AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_1")]
public class LoadArbitrLocalLimit1Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit1_ActivePower");

/// <summary>
/// Выбор параметра "Локальное управление Лимит2_Ток"
/// </summary>
[AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_2")]
public class LoadArbitrLocalLimit2Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit2_I");

/// <summary>
/// Выбор параметра "Локальное управление Лимит3_Напряжение"
/// </summary>
[AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_3")]
public class LoadArbitrLocalLimit3Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit3_U");

/// <summary>
/// Выбор параметра "Локальное управление Лимит4_МагнитныйПоток"
/// </summary>
[AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_4")]
public class LoadArbitrLocalLimit4Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit4_MagneticField");

/// <summary>
/// Выбор параметра "Локальное управление Лимит5_Баланс"
/// </summary>
[AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_5")]
public class LoadArbitrLocalLimit5Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit5_I_Balances");

/// <summary>
/// Выбор параметра "Локальное управление Лимит6_Температура"
/// </summary>
[AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_6")]
public class LoadArbitrLocalLimit6Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit6_Temperature");

/// <summary>
/// Выбор параметра "Локальное управление Лимит7_ЭнергетическийРегистр"
/// </summary>
[AtLibraryKey("AT_RELAY_LOAD_ARBITR_LOCAL_7")]
public class LoadArbitrLocalLimit7Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_RegisterMonitor");

#endregion

#endregion

#region Общее

/// <summary>
/// Выбор параметра "Режим управления реле в разрезе рестроуспешных/нерестроуспешных событий:" "Спящий режим" "Любое событие", "Выкл при любом событии, Вкл при снижении напряжения", "Вкл при любом событии, Выкл при снижении напряжения", "Выкл при любом событии, Восстан при снижении напряжения", "Выкл при успешном событии, Вкл при неудачном", "Выкл при неудачном событии, Вкл при успешном", "Выкл при любом событии, Вкл при любом событии", "Выкл при успешном событии, Выкл при неудачном", "Вкл при успешном событии, Вкл при неудачном"
/// </summary> 
[AtLibraryKey("AT_RELAY_LOAD_SPODES_EVENT_CONTROL_MODE")]
[AtCaptionLocalizationKey("AT_SPODES_EVENT_CONTROL_MODE_CAPTION")]
public class RelayControlModeParameter(ICEStringLocalizer localizer) : RelayControlMode(localizer, "LOADRELAY1");

#region Автоматическое восстановление

/// <summary>
/// Выбор параметра "Текущее число срабатываний"
/// </summary>
[AtLibraryKey("ST_LOADRELAY1_UNSUCCESSFUL_TRIGGERING_CURRENT_NUMBER_PARAMETER")]
[AtMeta<string>("HES_STATE_KEY", "ST_LOADRELAY1_UNSUCCESSFUL_TRIGGERING_CURRENT_NUMBER")]
[AtCaptionLocalizationKey("ST_LOADRELAY1_UNSUCCESSFUL_TRIGGERING_CURRENT_NUMBER_CAPTION")]
public class RelayUnsuccessfullTriggeringCurrentNumberParameter() : NumberEditorReadOnlyCommonParameter(typeof(byte));

/// <summary>
///  Выбор параметра "Число срабатываний лимитера, не более"
/// </summary>
[AtLibraryKey("ST_LOADRELAY1_AUTO_TRIGGERING_LIMITER_PARAMETER")]
[AtMeta<string>("HES_STATE_KEY", "ST_LOADRELAY1_AUTO_TRIGGERING_LIMITER")]
[AtCaptionLocalizationKey("ST_LOADRELAY1_AUTO_TRIGGERING_LIMITER_CAPTION")]
public class RelayAutoTriggeringLimiterParameter(ICEStringLocalizer localizer) : ValueControlCommonParameter(
    localizer, typeof(byte), 0f, 255f);

#endregion

#endregion

#region Рабочий режим

#region Автоматическое восстановление реле отключения

/// <summary>
/// Группа "Автоматическое восстановление"
/// </summary>
public class RelayLoadAutomaticReactivationGroup : GroupEx
{
    private Runtime _runtime;
    private readonly ICEStringLocalizer _localizer;

    /// <summary>
    ///  Выбор параметра "Число срабатываний лимитера, не более" @"Текущее число срабатываний"
    /// </summary>
    /// <param name="localizer"></param>
    public RelayLoadAutomaticReactivationGroup(Runtime runtime,
                                               ICEStringLocalizer localizer,
                                               DeviceVersion version,
                                               RelayAutoTriggeringLimiterParameter relayAutoTriggeringLimiterParameter,
                                               RelayUnsuccessfullTriggeringCurrentNumberParameter relayActivationsCurrentNumberParameter)
    {
        Caption = localizer["AT_LOADRELAY_AUTO_REACTIVATION"];
        Editable = true;
        Visible = true;

        // Both arrays list their entries in the same order, limiter first and current count
        // second, so reordering one without the other misaligns them.
        Parameters = [relayAutoTriggeringLimiterParameter, relayActivationsCurrentNumberParameter];
        ParValueCaptions = [
                            localizer["AT_LOADRELAY_AUTO_REACTIVATION_Limited"],
                            localizer["AT_LOADRELAY_AUTO_REACTIVATION_Value"],
                           ];

        _runtime = runtime;
        _localizer = localizer;

        // Every parameter gets a back-reference to this group at construction, before any Handle
        // call can run.
        foreach (var parameter in Parameters)
            parameter.GroupObj = this;
    }

    public async override Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // The whole exchange is skipped when nothing is flagged; below, only flagged parameters
        // are read or written.
        if (!Parameters.Any(a => a.State == ParameterState.Flagged)) return;
        // Parameters that are not CommonReadWriteParameter are ignored here even when flagged.
        foreach (var para in Parameters.OfType<CommonReadWriteParameter>())
        {
            if (para.State == ParameterState.Flagged)
            {
                // The key is used as returned, with no relay-name substitution, unlike
                // RelayLoadControlModeGroup.
                var stateName = para.GetStateKey();

                // A parameter without a key is marked failed and skipped, so the remaining flagged
                // parameters are still processed.
                if (stateName is null)
                {
                    para.SetExecutionResultState(false);
                    continue;
                }

                try
                {
                    // Action types other than ReadData and WriteData match no case and leave the
                    // parameter's state untouched.
                    switch (context.DeviceActionType)
                    {
                        case DeviceActionType.ReadData:
                            {
                                var res = await context.Session.ReadState(stateName, cancellationToken);
                                // The value read from the session replaces the parameter's current
                                // value.
                                para.SetValue(res);
                                break;
                            }
                        case DeviceActionType.WriteData:
                            // On write, a non-editable parameter is passed over without any result
                            // state being set.
                            if (!para.Editable) break;

                            var val = para.GetValue();
                            // A null value counts as a failed write and nothing is sent to the
                            // device.
                            if (val is null)
                            {
                                para.SetState(false);
                                break;
                            }

                            var response = await context.Session.WriteState(stateName, val, cancellationToken);
                            // The session's write response sets success or failure for this
                            // parameter.
                            para.SetState(response);
                            break;
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation propagates unchanged, leaves the parameter's state as it was
                    // and stops processing the remaining parameters.
                    throw;
                }
                catch (UnsupportedDataException ex)
                {
                    // Only the firmware-not-supported kind is downgraded to a warning, after which
                    // the loop moves on to the next parameter; any other UnsupportedDataException
                    // is rethrown with the state left unchanged.
                    if (ex.ExeptionType == ExeptionType.OperationNotSupportByDeviceFw)
                        para.SetState(ParameterExecutionState.Warning);
                    else
                        throw;
                }
                catch (Exception)
                {
                    // Any other error marks the parameter failed before rethrowing, which ends
                    // Handle for all parameters after it.
                    para.SetState(false);
                    throw;
                }
            }
        }
    }
}



/// <summary>
/// Группа "Режим управления реле отключения"
/// </summary>
public class RelayLoadControlModeGroup : GroupEx
{
    /// <summary>
    /// Relay name substituted into each parameter's state key in Handle.
    /// </summary>
    private readonly string _relay;
    private Runtime _runtime;
    private readonly ICEStringLocalizer _localizer;

    public RelayLoadControlModeGroup(Runtime runtime,
                                     ICEStringLocalizer localizer,
                                     DeviceVersion version,
                                     RelayControlModeParameter SPODES_EVENT_CONTROL_MODE)
    {
        // "LOADRELAY1" is the same name RelayControlModeParameter passes to its base, so the key
        // mapping in Handle and the parameter refer to the same relay.
        _relay = "LOADRELAY1";

        Editable = true;
        Caption = localizer["AT_SPODES_EVENT_CONTROL_MODE_CAPTION"];
        Visible = true;
        Editable = true;

        // The group holds a single parameter, the event control mode.
        Parameters = [SPODES_EVENT_CONTROL_MODE];

        _runtime = runtime;
        _localizer = localizer;

        // Back-reference set on each parameter, as in the reactivation group.
        foreach (var parameter in Parameters)
            parameter.GroupObj = this;
    }

    public async override Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Returns at once when no parameter is flagged.
        if (!Parameters.Any(a => a.State == ParameterState.Flagged)) return;
        foreach (var para in Parameters.OfType<CommonReadWriteParameter>())
        {
            if (para.State == ParameterState.Flagged)
            {
                var stateName = para.GetStateKey();
                // A null or empty key becomes null and is treated as missing below; otherwise the
                // key is mapped through GetHesSymbolByPrefix with the "RELAY" prefix and this
                // group's relay name, so one parameter definition can serve different relays.
                stateName = string.IsNullOrEmpty(stateName) ? null : CommonMethods.GetHesSymbolByPrefix(stateName, "RELAY", _relay);

                if (stateName is null)
                {
                    // Missing key: the parameter is marked failed and the loop continues with the
                    // next one.
                    para.SetExecutionResultState(false);
                    continue;
                }

                try
                {
                    switch (context.DeviceActionType)
                    {
                        // ReadData stores the session's value in the parameter without setting a
                        // success state here.
                        case DeviceActionType.ReadData:
                            {
                                var res = await context.Session.ReadState(stateName, cancellationToken);
                                para.SetValue(res);
                                break;
                            }
                        case DeviceActionType.WriteData:
                            // Non-editable parameters are skipped on write, with no state change.
                            if (!para.Editable) break;

                            var val = para.GetValue();
                            // A null value is recorded as a failed write without contacting the
                            // device.
                            if (val is null)
                            {
                                para.SetState(false);
                                break;
                            }

                            var response = await context.Session.WriteState(stateName, val, cancellationToken);
                            // The write response decides the parameter's result state.
                            para.SetState(response);
                            break;
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is rethrown before the general handler, so it never marks the
                    // parameter failed.
                    throw;
                }
                catch (Exception pe)
                {
                    // Only an UnsupportedDataException raised while writing gets special handling;
                    // read errors and all other exceptions go to the generic failure path below.
                    if (context.DeviceActionType == DeviceActionType.WriteData && pe is UnsupportedDataException ue)
                    {
                        // CanContinueExecute decides whether processing goes on: when set, the
                        // parameter gets a warning and the next flagged parameter is handled.
                        if (ue.CanContinueExecute)
                        {
                            para.SetState(ParameterExecutionState.Warning);
                            continue;
                        }

                        // Otherwise the parameter is marked as an error and the exception is
                        // rethrown, ending Handle.
                        para.SetState(ParameterExecutionState.Error);
                        throw;
                    }

                    // Generic failure: the parameter is marked failed and the exception is
                    // rethrown, so later parameters are not processed.
                    para.SetState(false);
                    throw;
                }
            }
        }
    }
}

#endregion

/// <summary>
/// Группа "Арбитр управления реле отключения"
/// </summary>
public class RelayLoadArbitratorGroup(Runtime runtime,
                                     ICEStringLocalizer localizer,
                                     DeviceVersion version,
                                     LoadArbitrManualParameter ARBITR_MANUAL,
                                     LoadArbitrLocalLimit1Parameter ARBITR_LOCAL_1,
                                     LoadArbitrLocalLimit2Parameter ARBITR_LOCAL_2,
                                     LoadArbitrLocalLimit3Parameter ARBITR_LOCAL_3,
                                     LoadArbitrLocalLimit4Parameter ARBITR_LOCAL_4,
                                     LoadArbitrLocalLimit5Parameter ARBITR_LOCAL_5,
                                     LoadArbitrLocalLimit6Parameter ARBITR_LOCAL_6,
                                     LoadArbitrLocalLimit7Parameter ARBITR_LOCAL_7)
: ArbitratorGroup(runtime,
                    localizer,
                    version,
                    "ST_ARBITRATOR_LOADRELAY1",
                    ARBITR_MANUAL,
                    ARBITR_LOCAL_1,
                    ARBITR_LOCAL_2,
                    ARBITR_LOCAL_3,
                    ARBITR_LOCAL_4,
                    ARBITR_LOCAL_5,
                    ARBITR_LOCAL_6,
                    ARBITR_LOCAL_7);

#endregion
