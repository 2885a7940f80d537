using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.Common;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelayCommon;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.TelemetryAndSignalRelay4ControlSettings;

#region Арбитр 2

#region Ручное управление

/// <summary>
/// Выбор параметра "Ручное управление"
/// </summary>
[AtLibraryKey("AT_RELAY_SIGNAL_4_ARBITR_MANUAL")]
public class Signal4ArbitrManualParameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer, "ARBITR_Manual");

/// <summary>
/// Выбор параметра "Локальное управление Лимит1_Мощность"
/// </summary>
[AtLibraryKey("AT_RELAY_SIGNAL_4_ARBITR_LOCAL_1")]
public class Signal4ArbitrLocalLimit1Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit1_ActivePower");

/// <summary>
/// Выбор параметра "Локальное управление Лимит2_Ток"
/// </summary>
[AtLibraryKey("AT_RELAY_SIGNAL_4_ARBITR_LOCAL_2")]
public class Signal4ArbitrLocalLimit2Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit2_I");

/// <summary>
/// Выбор параметра "Локальное управление Лимит3_Напряжение"
/// </summary>
[AtLibraryKey("AT_RELAY_SIGNAL_4_ARBITR_LOCAL_3")]
public class Signal4ArbitrLocalLimit3Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit3_U");

/// <summary>
/// Выбор параметра "Локальное управление Лимит4_МагнитныйПоток"
/// </summary>
[AtLibraryKey("AT_RELAY_SIGNAL_4_ARBITR_LOCAL_4")]
public class Signal4ArbitrLocalLimit4Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit4_MagneticField");

/// <summary>
/// Выбор параметра "Локальное управление Лимит5_Баланс"
/// </summary>
[AtLibraryKey("AT_RELAY_SIGNAL_4_ARBITR_LOCAL_5")]
public class Signal4ArbitrLocalLimit5Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit5_I_Balances");

/// <summary>
/// Выбор параметра "Локальное управление Лимит6_Температура"
/// </summary>
[AtLibraryKey("AT_RELAY_SIGNAL_4_ARBITR_LOCAL_6")]
public class Signal4ArbitrLocalLimit6Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_Limit6_Temperature");

/// <summary>
/// Выбор параметра "Локальное управление Лимит7_ЭнергетическийРегистр"
/// </summary>
[AtLibraryKey("AT_RELAY_SIGNAL_4_ARBITR_LOCAL_7")]
public class Signal4ArbitrLocalLimit7Parameter(ICEStringLocalizer localizer) : ArbitratorParameter(localizer,
    "ARBITR_Local_RegisterMonitor");

#endregion

#endregion

#region Общее

/// <summary>
/// Выбор параметра "Режим управления реле в разрезе рестроуспешных/нерестроуспешных событий:" "Спящий режим" "Любое событие", "Выкл при любом событии, Вкл при снижении напряжения", "Вкл при любом событии, Выкл при снижении напряжения", "Выкл при любом событии, Восстан при снижении напряжения", "Выкл при успешном событии, Вкл при неудачном", "Выкл при неудачном событии, Вкл при успешном", "Выкл при любом событии, Вкл при любом событии", "Выкл при успешном событии, Выкл при неудачном", "Вкл при успешном событии, Вкл при неудачном"
/// </summary> 
[AtLibraryKey("AT_RELAY_SIGNAL_4_SPODES_EVENT_CONTROL_MODE")]
[AtCaptionLocalizationKey("AT_SPODES_EVENT_CONTROL_MODE_CAPTION")]
public class RelaySignal4ControlModeParameter(ICEStringLocalizer localizer) : RelayControlMode(localizer, RelayType.Signal4.ToString().ToUpper());

#endregion

#region Рабочий режим

/// <summary>
/// Выбор параметра "Рабочий режим"
/// </summary>
[AtLibraryKey("AT_RELAY_SIGNAL_4_OPERATION_MODE")]
public class RelaySignal4ModeParameter(ICEStringLocalizer localizer) : RelaySignalMode(localizer, RelayType.Signal4.ToString().ToUpper(), false);

#endregion

/// <summary>
/// Выбор параметра "Состояние контактов реле (Размыкаем-Замыкаем)" "Разомкнуто" "Замкнуто"
/// </summary>
[AtLibraryKey("AT_DIO_RELAY_SIGNAL_4_CONTACTSTATE_PARAMETER")]
[AtCaptionLocalizationKey("AT_DIO_SIGNALRELAY_CONTACTSTATE_CONNECTED_CAPTION")]
public class DIO_SIGNALRELAY4_CONTACTSTATE(ICEStringLocalizer localizer) : RelaySignalContactState(localizer, RelayType.Signal4.ToString().ToUpper(), false);

#region СигнальноеРеле 2

/// <summary>
/// Группа "Арбитр телеметрического сигнального реле"
/// </summary>
public class RelaySignal4ArbitratorGroup(Runtime runtime,
                                            ICEStringLocalizer localizer,
                                            DeviceVersion version,
                                            Signal4ArbitrManualParameter ARBITR_MANUAL,
                                            Signal4ArbitrLocalLimit1Parameter ARBITR_LOCAL_1,
                                            Signal4ArbitrLocalLimit2Parameter ARBITR_LOCAL_2,
                                            Signal4ArbitrLocalLimit3Parameter ARBITR_LOCAL_3,
                                            Signal4ArbitrLocalLimit4Parameter ARBITR_LOCAL_4,
                                            Signal4ArbitrLocalLimit5Parameter ARBITR_LOCAL_5,
                                            Signal4ArbitrLocalLimit6Parameter ARBITR_LOCAL_6,
                                            Signal4ArbitrLocalLimit7Parameter ARBITR_LOCAL_7) : ArbitratorGroup(runtime,
                                                                                                                localizer,
                                                                                                                version,
                                                                                                                "ST_ARBITRATOR_SIGNALRELAY4",
                                                                                                                ARBITR_MANUAL,
                                                                                                                ARBITR_LOCAL_1,
                                                                                                                ARBITR_LOCAL_2,
                                                                                                                ARBITR_LOCAL_3,
                                                                                                                ARBITR_LOCAL_4,
                                                                                                                ARBITR_LOCAL_5,
                                                                                                                ARBITR_LOCAL_6,
                                                                                                                ARBITR_LOCAL_7)
{ }

#endregion

/// <summary>
/// Группа "Общее"
/// </summary>
public class RelaySignal4CommonGroup(Runtime runtime,
                                        ICEStringLocalizer localizer,
                                        RelaySignal4ControlModeParameter SPODES_EVENT_CONTROL_MODE,
                                        DIO_SIGNALRELAY4_CONTACTSTATE DIO_SIGNALRELAY_CONTACTSTATE) : RelaySignalOtherGroup(runtime,
                                                                                                                             localizer,
                                                                                                                             RelayType.Signal4.ToString().ToUpper(),
                                                                                                                             SPODES_EVENT_CONTROL_MODE,
                                                                                                                             DIO_SIGNALRELAY_CONTACTSTATE)
{ }

/// <summary>
/// Группа "Рабочий режим" (ручное управление, квитирование)
/// </summary>
public class RelaySignal4ControlWorkGroup(Runtime runtime,
                                             ICEStringLocalizer localizer,
                                             RelaySignal4ModeParameter RELAY_SIGNAL_OPERATION_MODE) : RelaySignalControlWorkGroup(runtime,
                                                                                                                                     localizer,
                                                                                                                                     RelayType.Signal4.ToString().ToUpper(),
                                                                                                                                     RELAY_SIGNAL_OPERATION_MODE)
{ }

/// <summary>
/// Страница телеметрического сигнального реле
/// </summary>
[AtLibraryKey("AT_RELAY_AND_TELEMETRY_RELAY_SIGNAL_4_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_RELAY_AND_TELEMETRY/AT_LIB_NODE_RELAY_SIGNAL_4", TreeNodesType.Leaf)]
[AtDeviceVersion("CE207 (SPODES v4)")]
[AtDeviceVersion("CE207 (SPODES v2)")]
[AtDeviceVersion("CE208 (SPODES v2)")]
[AtDeviceVersion("CE208 (SPODES v4)")]
[AtDeviceVersion("CE308 (SPODES v2)")]
[AtDeviceVersion("CE308 (SPODES v4)")]
[AtDeviceVersion("CE307 (SPODES v2)")]
[AtDeviceVersion("CE307 (SPODES v4)")]
[AtDeviceVersion("CE210 (SPODES v4)")]
[AtDeviceVersion("CE310 (SPODES v4)")]
public class RelaySignal4Page(Runtime runtime,
                                 ICEStringLocalizer localizer,
                                 DeviceVersion version,
                                 RelaySignal4ArbitratorGroup relaySignalArbitratorGroup,
                                 RelaySignal4CommonGroup relaySignalCommonGroup,
                                 RelaySignal4ControlWorkGroup relaySignalControlWorkGroup) : RelaySignalPage(runtime,
                                                                                                              localizer,
                                                                                                              version,
                                                                                                              "ST_ARBITRATOR_SIGNALRELAY4",
                                                                                                              relaySignalArbitratorGroup,
                                                                                                              relaySignalCommonGroup,
                                                                                                              relaySignalControlWorkGroup);
