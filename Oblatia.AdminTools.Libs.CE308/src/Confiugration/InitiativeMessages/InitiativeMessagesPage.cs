/*
 * Builds an administration page for a meter's initiative (push) message settings and moves those
 * settings between the page's parameters and device states held by the exchange session. The
 * constructor receives every parameter, stores each in a readonly field and arranges them into
 * five groups whose contents depend on whether the device version symbol equals the v2 text.
 * Exchange then runs the private section methods one after another in a fixed order. Each section
 * reads or writes one named state through context.Session and records the outcome in its
 * parameters' ExecState. Three sections find their parameters by reflecting over the page's own
 * private fields and selecting by runtime subtype, so those fields are the state shared between
 * construction and exchange. Failures are logged through the runtime; on an exception the affected
 * parameters are marked failed and the exception is rethrown, which ends the exchange.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE308.Properties;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Cloud.Primitives.Exchange.MasterMeter;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.InitiativeMessages
{
    /// <summary>
    /// Страница
    /// Аминистрирование-Конфигурирование-Инициативные сообщения
    /// </summary>
    [AtLibraryKey("AT_INITIATIVE_MESSAGES_PAGE")]
    [AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INITIATIVE_MESSAGES", NodesTypes.Node)]
    public class InitiativeMessagesPage : Page
    {
        #region Свойства

        /// <summary>
        /// Версия устройства CE308 (SPODES v2)
        /// </summary>
        private const string _version_2 = "CE308 (SPODES v2)";

        /// <summary>
        /// Версия устройства CE308 (SPODES v4)
        /// </summary>
        private const string _version_4 = "CE308 (SPODES v4)";

        /// <summary>
        /// Версия счётчика
        /// </summary>
        private readonly DeviceVersion _version;

        /// <summary>
        /// Среда выполнения
        /// </summary>
        private readonly Runtime _runtime;

        /// <summary>
        /// Исходящий порт push-сообщения
        /// </summary>
        private readonly Parameter _OUTPUT_MESSAGE_PORT;

        /// <summary>
        /// Метод доставки
        /// </summary>
        private readonly Parameter _DELIVERY_METHOD;

        /// <summary>
        /// Причина исходящего сообщения
        /// </summary>
        private readonly Parameter _OUTPUT_MESSAGE_REASON;

        /// <summary>
        /// Клиент инициатора сообщения
        /// </summary>
        private readonly Parameter _CLIENT_NAME;

        #region Объекты сообщения

        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        private readonly Parameter _OBJECTS_LOGICAL_NAME;

        /// <summary>
        /// Текущий статус выхода
        /// </summary>
        private readonly Parameter _OBJECTS_OUTPUT_CURRENT_STATUS;

        /// <summary>
        /// Фильтр выхода
        /// </summary>
        private readonly Parameter _OBJECTS_OUTPUT_FILTER;

        /// <summary>
        /// Список объектов
        /// </summary>
        private readonly Parameter _OBJECTS_OBJECT_LIST;

        /// <summary>
        /// Источник события
        /// </summary>
        private readonly Parameter _OBJECTS_EVENT_SOURCE;

        /// <summary>
        /// Последняя запись в детализированном журнале
        /// </summary>
        private readonly Parameter _OBJECTS_LAST_LOG_ENTRY_DETAILS;

        /// <summary>
        /// Заводской номер устройства
        /// </summary>
        private readonly Parameter _OBJECTS_SERIAL_NUMBER;

        /// <summary>
        /// Тип устройства
        /// </summary>
        private readonly Parameter _OBJECTS_DEVICE_TYPE;

        /// <summary>
        /// Энергия активная прямого направления по сумме тарифов
        /// </summary>
        private readonly Parameter _OBJECTS_WAI;

        /// <summary>
        /// Энергия активная обратного направления по сумме тарифов
        /// </summary>
        private readonly Parameter _OBJECTS_WAE;

        /// <summary>
        /// Энергия реактивная прямого направления по сумме тарифов
        /// </summary>
        private readonly Parameter _OBJECTS_WRI;

        /// <summary>
        /// Энергия реактивная обратного направления по сумме тарифов
        /// </summary>
        private readonly Parameter _OBJECTS_WRE;

        /// <summary>
        /// Масштабирование показаний активной энергии прямого направления
        /// </summary>
        private readonly Parameter _OBJECTS_WAI_SCALER_UNIT;

        /// <summary>
        /// Масштабирование показаний активной энергии обратного направления
        /// </summary>
        private readonly Parameter _OBJECTS_WAE_SCALER_UNIT;

        /// <summary>
        /// Масштабирование показаний реактивной энергии прямого направления
        /// </summary>
        private readonly Parameter _OBJECTS_WRI_SCALER_UNIT;

        /// <summary>
        /// Масштабирование показаний реактивной энергии обратного направления
        /// </summary>
        private readonly Parameter _OBJECTS_WRE_SCALER_UNIT;

        /// <summary>
        /// Время начала отключения 
        /// </summary>
        private readonly Parameter _OBJECTS_ENERGY_ENTERRUPT_START;

        /// <summary>
        /// Длительность отключения
        /// </summary>
        private readonly Parameter _OBJECTS_ENERGY_ENTERRUPT_DURATION;

        /// <summary>
        /// Время окончания отключения
        /// </summary>
        private readonly Parameter _OBJECTS_ENERGY_ENTERRUPT_END;

        #endregion Объекты сообщения

        #region Повторы

        /// <summary>
        /// Количество повторений
        /// </summary>
        private readonly Parameter _TRANSMISSION_REPETITIONS_NUMBER;

        /// <summary>
        /// Задержка между повторениями (для версии CE308 (SPODES v2))
        /// </summary>
        private readonly Parameter _REPETITION_DELAY;

        /// <summary>
        /// Задержка между повторениями минимум (для версии CE308 (SPODES v4))
        /// </summary>
        private readonly Parameter _REPETITION_DELAY_MIN;

        /// <summary>
        /// Задержка между повторениями экспонента (для версии CE308 (SPODES v4))
        /// </summary>
        private readonly Parameter _REPETITION_DELAY_EXPONENTA;

        /// <summary>
        /// Задержка между повторениями максимальная (для версии CE308 (SPODES v4))
        /// </summary>
        private readonly Parameter _REPETITION_DELAY_MAX;

        /// <summary>
        /// Псевдослучайная задержка отправки сообщения
        /// </summary>
        private readonly Parameter _PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL;

        #endregion Повторы

        #region Время доставки сообщений

        /// <summary>
        /// Время доставки сообщений. Начало
        /// </summary>
        private readonly Parameter _DELIVERY_TIME_START;

        /// <summary>
        /// Время доставки сообщений. Конец
        /// </summary>
        private readonly Parameter _DELIVERY_TIME_END;

        #endregion Время доставки сообщений

        #region Исходящие сообщения

        /// <summary>
        /// Событие в журнале самодиагностики
        /// </summary>
        private readonly Parameter _MESS_EVENT_IN_SELF_DIAGNOSTIC_LOG;

        /// <summary>
        /// Перерыв в питании
        /// </summary>
        private readonly Parameter _MESS_VOLTAGE_INTERRUPTION;

        /// <summary>
        /// Событие в журнале параметров качества сети
        /// </summary>
        private readonly Parameter _MESS_EVENT_NETWORK_QUALITY_PARAMETERS_LOG_EVENT;

        /// <summary>
        /// Воздействие магнитным полем
        /// </summary>
        private readonly Parameter _MESS_MAGNETIC_FIELD_EFFECT;

        /// <summary>
        /// Вскрытие клеммной крышки
        /// </summary>
        private readonly Parameter _MESS_TERMINAL_COVER_OPENING;

        /// <summary>
        /// Вскрытие корпуса
        /// </summary>
        private readonly Parameter _MESS_CASE_OPENING;

        /// <summary>
        /// Превышение порога активной мощности
        /// </summary>
        private readonly Parameter _MESS_ACTIVE_POWER_LIMIT_EXCEEDED;

        /// <summary>
        /// Сработка реле по максимальному току
        /// </summary>
        private readonly Parameter _MESS_RELAY_TRIPPED_BY_MAXIMUM_CURRENT;

        /// <summary>
        /// Сработка реле по магнитному полю
        /// </summary>
        private readonly Parameter _MESS_RELAY_TRIPPED_BY_MAGNETIC_FIELD;

        /// <summary>
        /// Сработка реле по максимальному напряжению
        /// </summary>
        private readonly Parameter _MESS_RELAY_TRIPPED_BY_MAXIMUM_VOLTAGE;

        /// <summary>
        /// Сработка реле по дисбалансу тока
        /// </summary>
        private readonly Parameter _MESS_RELAY_TRIPPED_BY_CURRENT_IMBALANCE;

        /// <summary>
        /// Сработка реле по превышению температуры
        /// </summary>
        private readonly Parameter _MESS_RELAY_TRIPPED_BY_EXCESS_TEMPERATURE;

        /// <summary>
        /// Сообщения об изменении состояния дискретных входов
        /// </summary>
        private readonly Parameter _MESS_CHANGE_IN_STATE_OF_DISCRETE_INPUTS;

        /// <summary>
        /// Событие журнала: Программирование
        /// </summary>
        private readonly Parameter _MESS_EVENT_IN_PROGRAMMING_LOG;

        /// <summary>
        /// Превышение порога дисбаланса токов
        /// </summary>
        private readonly Parameter _MESS_CURRENT_IMBALANCE_LIMIT_EXCEEDED;

        /// <summary>
        /// Сработка реле по любому событию
        /// </summary>
        private readonly Parameter _MESS_RELAY_TRIPPED_BY_ANY_EVENT;

        /// <summary>
        /// Возврат реле в замкнутое состояние
        /// </summary>
        private readonly Parameter _MESS_RELAY_RETURNED_TO_CLOSED_STATE;

        /// <summary>
        /// Сообщение о перерывах в питании превышают установленную продолжительность
        /// </summary>
        private readonly Parameter _MESS_VOLTAGE_INTERRUPTION_FOR_MORE_10_HOURS;

        #endregion Исходящие сообщения
        #endregion Свойства

        #region Конструктор
        /// <summary>
        /// Создание страницы и её групп параметров
        /// </summary>
        public InitiativeMessagesPage(
            DeviceVersion version,
            Runtime runtime,
            [AtLibraryKey("AT_PUSH_OUTPUT_MESSAGE_PORT")] Parameter OUTPUT_MESSAGE_PORT,
            [AtLibraryKey("AT_PUSH_DELIVERY_METHOD")] Parameter DELIVERY_METHOD,
            [AtLibraryKey("AT_PUSH_OUTPUT_MESSAGE_REASON")] Parameter OUTPUT_MESSAGE_REASON,
            [AtLibraryKey("AT_PUSH_CLIENT_NAME")] Parameter CLIENT_NAME,
            [AtLibraryKey("AT_PUSH_OBJECTS_LOGICAL_NAME")] Parameter OBJECTS_LOGICAL_NAME,
            [AtLibraryKey("AT_PUSH_OBJECTS_OUTPUT_CURRENT_STATUS")] Parameter OBJECTS_OUTPUT_CURRENT_STATUS,
            [AtLibraryKey("AT_PUSH_OBJECTS_OUTPUT_FILTER")] Parameter OBJECTS_OUTPUT_FILTER,
            [AtLibraryKey("AT_PUSH_OBJECTS_OBJECT_LIST")] Parameter OBJECTS_OBJECT_LIST,
            [AtLibraryKey("AT_PUSH_OBJECTS_EVENT_SOURCE")] Parameter OBJECTS_EVENT_SOURCE,
            [AtLibraryKey("AT_PUSH_OBJECTS_LAST_LOG_ENTRY_DETAILS")] Parameter OBJECTS_LAST_LOG_ENTRY_DETAILS,
            [AtLibraryKey("AT_PUSH_OBJECTS_SERIAL_NUMBER")] Parameter OBJECTS_SERIAL_NUMBER,
            [AtLibraryKey("AT_PUSH_OBJECTS_DEVICE_TYPE")] Parameter OBJECTS_DEVICE_TYPE,
            [AtLibraryKey("AT_PUSH_OBJECTS_WAI")] Parameter OBJECTS_WAI,
            [AtLibraryKey("AT_PUSH_OBJECTS_WAE")] Parameter OBJECTS_WAE,
            [AtLibraryKey("AT_PUSH_OBJECTS_WRI")] Parameter OBJECTS_WRI,
            [AtLibraryKey("AT_PUSH_OBJECTS_WRE")] Parameter OBJECTS_WRE,
            [AtLibraryKey("AT_PUSH_OBJECTS_WAI_SCALER_UNIT")] Parameter OBJECTS_WAI_SCALER_UNIT,
            [AtLibraryKey("AT_PUSH_OBJECTS_WAE_SCALER_UNIT")] Parameter OBJECTS_WAE_SCALER_UNIT,
            [AtLibraryKey("AT_PUSH_OBJECTS_WRI_SCALER_UNIT")] Parameter OBJECTS_WRI_SCALER_UNIT,
            [AtLibraryKey("AT_PUSH_OBJECTS_WRE_SCALER_UNIT")] Parameter OBJECTS_WRE_SCALER_UNIT,
            [AtLibraryKey("AT_PUSH_OBJECTS_ENERGY_ENTERRUPT_START")] Parameter OBJECTS_ENERGY_ENTERRUPT_START,
            [AtLibraryKey("AT_PUSH_OBJECTS_ENERGY_ENTERRUPT_DURATION")] Parameter OBJECTS_ENERGY_ENTERRUPT_DURATION,
            [AtLibraryKey("AT_PUSH_OBJECTS_ENERGY_ENTERRUPT_END")] Parameter OBJECTS_ENERGY_ENTERRUPT_END,
            [AtLibraryKey("AT_PUSH_TRANSMISSION_REPETITIONS_NUMBER")] Parameter TRANSMISSION_REPETITIONS_NUMBER,
            [AtLibraryKey("AT_PUSH_REPETITION_DELAY")] Parameter REPETITION_DELAY,
            [AtLibraryKey("AT_PUSH_REPETITION_DELAY_MIN")] Parameter REPETITION_DELAY_MIN,
            [AtLibraryKey("AT_PUSH_REPETITION_DELAY_EXPONENTA")] Parameter REPETITION_DELAY_EXPONENTA,
            [AtLibraryKey("AT_PUSH_REPETITION_DELAY_MAX")] Parameter REPETITION_DELAY_MAX,
            [AtLibraryKey("AT_PUSH_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL")] Parameter PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL,
            [AtLibraryKey("AT_PUSH_DELIVERY_MESSAGE_TIME_START")] Parameter DELIVERY_TIME_START,
            [AtLibraryKey("AT_PUSH_DELIVERY_MESSAGE_TIME_END")] Parameter DELIVERY_TIME_END,
            [AtLibraryKey("AT_PUSH_MESS_EVENT_IN_SELF_DIAGNOSTIC_LOG")] Parameter MESS_EVENT_IN_SELF_DIAGNOSTIC_LOG,
            [AtLibraryKey("AT_PUSH_MESS_VOLTAGE_INTERRUPTION")] Parameter MESS_VOLTAGE_INTERRUPTION,
            [AtLibraryKey("AT_PUSH_MESS_EVENT_NETWORK_QUALITY_PARAMETERS_LOG_EVENT")] Parameter MESS_EVENT_NETWORK_QUALITY_PARAMETERS_LOG_EVENT,
            [AtLibraryKey("AT_PUSH_MESS_MAGNETIC_FIELD_EFFECT")] Parameter MESS_MAGNETIC_FIELD_EFFECT,
            [AtLibraryKey("AT_PUSH_MESS_TERMINAL_COVER_OPENING")] Parameter MESS_TERMINAL_COVER_OPENING,
            [AtLibraryKey("AT_PUSH_MESS_CASE_OPENING")] Parameter MESS_CASE_OPENING,
            [AtLibraryKey("AT_PUSH_MESS_ACTIVE_POWER_LIMIT_EXCEEDED")] Parameter MESS_ACTIVE_POWER_LIMIT_EXCEEDED,
            [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_MAXIMUM_CURRENT")] Parameter MESS_RELAY_TRIPPED_BY_MAXIMUM_CURRENT,
            [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_MAGNETIC_FIELD")] Parameter MESS_RELAY_TRIPPED_BY_MAGNETIC_FIELD,
            [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_MAXIMUM_VOLTAGE")] Parameter MESS_RELAY_TRIPPED_BY_MAXIMUM_VOLTAGE,
            [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_CURRENT_IMBALANCE")] Parameter MESS_RELAY_TRIPPED_BY_CURRENT_IMBALANCE,
            [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_EXCESS_TEMPERATURE")] Parameter MESS_RELAY_TRIPPED_BY_EXCESS_TEMPERATURE,
            [AtLibraryKey("AT_PUSH_MESS_CHANGE_IN_STATE_OF_DISCRETE_INPUTS")] Parameter MESS_CHANGE_IN_STATE_OF_DISCRETE_INPUTS,
            [AtLibraryKey("AT_PUSH_MESS_EVENT_IN_PROGRAMMING_LOG")] Parameter MESS_EVENT_IN_PROGRAMMING_LOG,
            [AtLibraryKey("AT_PUSH_MESS_CURRENT_IMBALANCE_LIMIT_EXCEEDED")] Parameter MESS_CURRENT_IMBALANCE_LIMIT_EXCEEDED,
            [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_ANY_EVENT")] Parameter MESS_RELAY_TRIPPED_BY_ANY_EVENT,
            [AtLibraryKey("AT_PUSH_MESS_RELAY_RETURNED_TO_CLOSED_STATE")] Parameter MESS_RELAY_RETURNED_TO_CLOSED_STATE,
            [AtLibraryKey("AT_PUSH_MESS_VOLTAGE_INTERRUPTION_FOR_MORE_10_HOURS")] Parameter MESS_VOLTAGE_INTERRUPTION_FOR_MORE_10_HOURS)
        {
            // _version is kept because Exchange and RepetitionsDelay compare its Symbol against
            // the two version texts after construction. _runtime is the only logging sink the
            // helper methods below use.
            _version = version;
            _runtime = runtime;
            // The page itself is marked not editable, while each group below sets its own Editable
            // to true. The editable flag is therefore carried by the groups rather than the page.
            Editable = false;
            // Five groups are built in display order. Every conditional picks the short list only
            // when the symbol equals the v2 text exactly. Any other symbol, including the v4 text
            // or an unrecognised one, gets the extended lists. The same Parameter instances are
            // stored in fields afterwards, so a group entry and its field refer to one object, and
            // values set during exchange appear in the group.
            Groups =
            [
                new Group
                {
                    // On v2 the first group holds only port and delivery method; other versions
                    // add the message reason and initiator client. The table groups name their
                    // value columns in ParValueCaptions. The code keeps the sign of the second and
                    // fifth groups in Values[1]. The fourth group's five captions line up with the
                    // Values[0..4] that DeliveryMessagesTime uses.
                    Caption = Main.GetString("AT_INITIATIVE_DELIVERY_PUSH_SETTING"),
                    Editable = true,
                    Visible = true,
                    Parameters = version.Symbol == _version_2
                        ? new ObservableCollection<Parameter> { OUTPUT_MESSAGE_PORT, DELIVERY_METHOD }
                        : new ObservableCollection<Parameter> { OUTPUT_MESSAGE_PORT, DELIVERY_METHOD, OUTPUT_MESSAGE_REASON, CLIENT_NAME }
                },
                new Group
                {
                    Caption = Main.GetString("AT_PUSH_OUTPUT_MESSAGES_CAPTION"),
                    ParValueCaptions =
                    [
                        Main.GetString("INITIATIVE_OBJECT_LIST_Object"),
                        Main.GetString("INITIATIVE_OBJECT_LIST_Sign")
                    ],
                    Visible = true,
                    ShowTable = true,
                    Editable = true,
                    Parameters = version.Symbol == _version_2
                        ? new ObservableCollection<Parameter>
                        {
                            OBJECTS_LOGICAL_NAME,
                            OBJECTS_OUTPUT_CURRENT_STATUS,
                            OBJECTS_OUTPUT_FILTER
                        }
                        : new ObservableCollection<Parameter>
                        {
                            OBJECTS_LOGICAL_NAME,
                            OBJECTS_OUTPUT_CURRENT_STATUS,
                            OBJECTS_OUTPUT_FILTER,
                            OBJECTS_EVENT_SOURCE,
                            OBJECTS_LAST_LOG_ENTRY_DETAILS,
                            OBJECTS_SERIAL_NUMBER,
                            OBJECTS_DEVICE_TYPE
                        }
                },
                new Group
                {
                    Caption = Main.GetString("AT_INITIATIVE_TRANSMISSION_REPETITIONS"),
                    Editable = true,
                    Visible = true,
                    Parameters = version.Symbol == _version_2
                        ? new ObservableCollection<Parameter>
                        {
                            TRANSMISSION_REPETITIONS_NUMBER,
                            REPETITION_DELAY,
                            PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL
                        }
                        : new ObservableCollection<Parameter>
                        {
                            TRANSMISSION_REPETITIONS_NUMBER,
                            REPETITION_DELAY_MIN,
                            REPETITION_DELAY_EXPONENTA,
                            REPETITION_DELAY_MAX,
                            PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL
                        }
                },
                new Group
                {
                    Caption = Main.GetString("AT_DELIVERY_MESSAGE_TIME"),
                    ParValueCaptions =
                    [
                        Main.GetString("DELIVERY_MESSAGE_TIME_Point"),
                        Main.GetString("DELIVERY_MESSAGE_TIME_Day"),
                        Main.GetString("DELIVERY_MESSAGE_TIME_Month"),
                        Main.GetString("DELIVERY_MESSAGE_TIME_Year"),
                        Main.GetString("DELIVERY_MESSAGE_TIME_Time")
                    ],
                    Visible = true,
                    ShowTable = true,
                    Editable = true,
                    Parameters = new ObservableCollection<Parameter> { DELIVERY_TIME_START, DELIVERY_TIME_END }
                },
                new Group
                {
                    Caption = Main.GetString("AT_INITIATIVE_OUTPUT_MESSAGES"),
                    ParValueCaptions =
                    [
                        Main.GetString("OUTPUT_MESSAGE_TYPE"),
                        Main.GetString("OUTPUT_MESSAGE_SIGN")
                    ],
                    Visible = true,
                    ShowTable = true,
                    Editable = true,
                    Parameters = version.Symbol == _version_2
                        ? new ObservableCollection<Parameter>
                        {
                            MESS_EVENT_IN_SELF_DIAGNOSTIC_LOG,
                            MESS_VOLTAGE_INTERRUPTION,
                            MESS_EVENT_NETWORK_QUALITY_PARAMETERS_LOG_EVENT,
                            MESS_MAGNETIC_FIELD_EFFECT,
                            MESS_TERMINAL_COVER_OPENING,
                            MESS_CASE_OPENING,
                            MESS_ACTIVE_POWER_LIMIT_EXCEEDED,
                            MESS_RELAY_TRIPPED_BY_MAXIMUM_CURRENT,
                            MESS_RELAY_TRIPPED_BY_MAGNETIC_FIELD,
                            MESS_RELAY_TRIPPED_BY_MAXIMUM_VOLTAGE,
                            MESS_RELAY_TRIPPED_BY_CURRENT_IMBALANCE,
                            MESS_RELAY_TRIPPED_BY_EXCESS_TEMPERATURE,
                            MESS_CHANGE_IN_STATE_OF_DISCRETE_INPUTS,
                            MESS_EVENT_IN_PROGRAMMING_LOG
                        }
                        : new ObservableCollection<Parameter>
                        {
                            MESS_EVENT_IN_SELF_DIAGNOSTIC_LOG,
                            MESS_VOLTAGE_INTERRUPTION,
                            MESS_EVENT_NETWORK_QUALITY_PARAMETERS_LOG_EVENT,
                            MESS_MAGNETIC_FIELD_EFFECT,
                            MESS_TERMINAL_COVER_OPENING,
                            MESS_CASE_OPENING,
                            MESS_ACTIVE_POWER_LIMIT_EXCEEDED,
                            MESS_RELAY_TRIPPED_BY_MAXIMUM_CURRENT,
                            MESS_RELAY_TRIPPED_BY_MAGNETIC_FIELD,
                            MESS_RELAY_TRIPPED_BY_MAXIMUM_VOLTAGE,
                            MESS_RELAY_TRIPPED_BY_CURRENT_IMBALANCE,
                            MESS_RELAY_TRIPPED_BY_EXCESS_TEMPERATURE,
                            MESS_CHANGE_IN_STATE_OF_DISCRETE_INPUTS,
                            MESS_CURRENT_IMBALANCE_LIMIT_EXCEEDED,
                            MESS_EVENT_IN_PROGRAMMING_LOG,
                            MESS_RELAY_TRIPPED_BY_ANY_EVENT,
                            MESS_RELAY_RETURNED_TO_CLOSED_STATE,
                            MESS_VOLTAGE_INTERRUPTION_FOR_MORE_10_HOURS
                        }
                }
            ];

            // Every constructor argument is kept, including parameters that the chosen version
            // leaves out of the groups. This matters for the reflection in ObjectsList,
            // DeliveryMessagesTime and OutputMessages. They scan all private instance fields, so
            // any stored parameter of the matching subtype is a candidate whether or not a group
            // shows it. A new field holding such a parameter joins those sections automatically.
            _OUTPUT_MESSAGE_PORT = OUTPUT_MESSAGE_PORT;
            _DELIVERY_METHOD = DELIVERY_METHOD;
            _OUTPUT_MESSAGE_REASON = OUTPUT_MESSAGE_REASON;
            _CLIENT_NAME = CLIENT_NAME;
            _OBJECTS_LOGICAL_NAME = OBJECTS_LOGICAL_NAME;
            _OBJECTS_OUTPUT_CURRENT_STATUS = OBJECTS_OUTPUT_CURRENT_STATUS;
            _OBJECTS_OUTPUT_FILTER = OBJECTS_OUTPUT_FILTER;
            _OBJECTS_OBJECT_LIST = OBJECTS_OBJECT_LIST;
            _OBJECTS_EVENT_SOURCE = OBJECTS_EVENT_SOURCE;
            _OBJECTS_LAST_LOG_ENTRY_DETAILS = OBJECTS_LAST_LOG_ENTRY_DETAILS;
            _OBJECTS_SERIAL_NUMBER = OBJECTS_SERIAL_NUMBER;
            _OBJECTS_DEVICE_TYPE = OBJECTS_DEVICE_TYPE;
            _OBJECTS_WAI = OBJECTS_WAI;
            _OBJECTS_WAE = OBJECTS_WAE;
            _OBJECTS_WRI = OBJECTS_WRI;
            _OBJECTS_WRE = OBJECTS_WRE;
            _OBJECTS_WAI_SCALER_UNIT = OBJECTS_WAI_SCALER_UNIT;
            _OBJECTS_WAE_SCALER_UNIT = OBJECTS_WAE_SCALER_UNIT;
            _OBJECTS_WRI_SCALER_UNIT = OBJECTS_WRI_SCALER_UNIT;
            _OBJECTS_WRE_SCALER_UNIT = OBJECTS_WRE_SCALER_UNIT;
            _OBJECTS_ENERGY_ENTERRUPT_START = OBJECTS_ENERGY_ENTERRUPT_START;
            _OBJECTS_ENERGY_ENTERRUPT_DURATION = OBJECTS_ENERGY_ENTERRUPT_DURATION;
            _OBJECTS_ENERGY_ENTERRUPT_END = OBJECTS_ENERGY_ENTERRUPT_END;
            _TRANSMISSION_REPETITIONS_NUMBER = TRANSMISSION_REPETITIONS_NUMBER;
            _REPETITION_DELAY = REPETITION_DELAY;
            _REPETITION_DELAY_MIN = REPETITION_DELAY_MIN;
            _REPETITION_DELAY_EXPONENTA = REPETITION_DELAY_EXPONENTA;
            _REPETITION_DELAY_MAX = REPETITION_DELAY_MAX;
            _PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL = PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL;
            _DELIVERY_TIME_START = DELIVERY_TIME_START;
            _DELIVERY_TIME_END = DELIVERY_TIME_END;
            _MESS_EVENT_IN_SELF_DIAGNOSTIC_LOG = MESS_EVENT_IN_SELF_DIAGNOSTIC_LOG;
            _MESS_VOLTAGE_INTERRUPTION = MESS_VOLTAGE_INTERRUPTION;
            _MESS_EVENT_NETWORK_QUALITY_PARAMETERS_LOG_EVENT = MESS_EVENT_NETWORK_QUALITY_PARAMETERS_LOG_EVENT;
            _MESS_MAGNETIC_FIELD_EFFECT = MESS_MAGNETIC_FIELD_EFFECT;
            _MESS_TERMINAL_COVER_OPENING = MESS_TERMINAL_COVER_OPENING;
            _MESS_CASE_OPENING = MESS_CASE_OPENING;
            _MESS_ACTIVE_POWER_LIMIT_EXCEEDED = MESS_ACTIVE_POWER_LIMIT_EXCEEDED;
            _MESS_RELAY_TRIPPED_BY_MAXIMUM_CURRENT = MESS_RELAY_TRIPPED_BY_MAXIMUM_CURRENT;
            _MESS_RELAY_TRIPPED_BY_MAGNETIC_FIELD = MESS_RELAY_TRIPPED_BY_MAGNETIC_FIELD;
            _MESS_RELAY_TRIPPED_BY_MAXIMUM_VOLTAGE = MESS_RELAY_TRIPPED_BY_MAXIMUM_VOLTAGE;
            _MESS_RELAY_TRIPPED_BY_CURRENT_IMBALANCE = MESS_RELAY_TRIPPED_BY_CURRENT_IMBALANCE;
            _MESS_RELAY_TRIPPED_BY_EXCESS_TEMPERATURE = MESS_RELAY_TRIPPED_BY_EXCESS_TEMPERATURE;
            _MESS_CHANGE_IN_STATE_OF_DISCRETE_INPUTS = MESS_CHANGE_IN_STATE_OF_DISCRETE_INPUTS;
            _MESS_EVENT_IN_PROGRAMMING_LOG = MESS_EVENT_IN_PROGRAMMING_LOG;
            _MESS_CURRENT_IMBALANCE_LIMIT_EXCEEDED = MESS_CURRENT_IMBALANCE_LIMIT_EXCEEDED;
            _MESS_RELAY_TRIPPED_BY_ANY_EVENT = MESS_RELAY_TRIPPED_BY_ANY_EVENT;
            _MESS_RELAY_RETURNED_TO_CLOSED_STATE = MESS_RELAY_RETURNED_TO_CLOSED_STATE;
            _MESS_VOLTAGE_INTERRUPTION_FOR_MORE_10_HOURS = MESS_VOLTAGE_INTERRUPTION_FOR_MORE_10_HOURS;
        }
        #endregion Конструктор

        #region  Методы
        /// <inheritdoc/>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            #region Порт исходящих сообщений
            // Sections run strictly in this order, each awaiting the previous one. A section that
            // throws logs and rethrows, so an exception skips every later section for this
            // exchange. A plain failure, where ExecState is set to Fail without an exception, lets
            // the sequence continue. Single-parameter sections are gated here on State ==
            // Editable; the other sections check editability themselves.
            if (_OUTPUT_MESSAGE_PORT.State == ParStates.Editable)
                await PushOutputPort(context, cancellationToken);
            #endregion Порт исходящих сообщений

            #region Способ доставки сообщений
            if (_DELIVERY_METHOD.State == ParStates.Editable)
                await DeliveryMethod(context, cancellationToken);
            #endregion Способ доставки сообщений

            #region Источник признака события
            // The message reason and the initiator client are exchanged only when the symbol
            // equals the v4 text exactly. An unrecognised symbol skips both, even though the
            // constructor placed these parameters in its first group.
            if (_version.Symbol == _version_4 && _OUTPUT_MESSAGE_REASON.State == ParStates.Editable)
                await EventSource(context, cancellationToken);
            #endregion Источник признака события

            #region Клиент инициатора
            if (_version.Symbol == _version_4 && _CLIENT_NAME.State == ParStates.Editable)
                await ClientName(context, cancellationToken);
            #endregion Клиент инициатора

            #region Объекты сообщения
            // There is no gate here, because ObjectsList returns early by itself when none of its
            // visible ObjectsParameter fields is editable.
            await ObjectsList(context, cancellationToken);
            #endregion Объекты сообщения

            #region Количество повторов
            // The repetition count uses the shared ushort helper with its own state name. The
            // pseudo-random delay below reuses the same helper with a different state name.
            if (_TRANSMISSION_REPETITIONS_NUMBER.State == ParStates.Editable)
                await Number(context, "ST_PUSH_TRANSMISSION_REPETITIONS_NUMBER", _TRANSMISSION_REPETITIONS_NUMBER, cancellationToken);
            #endregion Количество повторов

            #region Задержки между повторениями
            // RepetitionsDelay chooses its parameters by version and checks their editability
            // itself.
            await RepetitionsDelay(context, cancellationToken);
            #endregion Задержки между повторениями

            #region Псевдослучайная задержка отправки сообщения
            if (_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL.State == ParStates.Editable)
                await Number(context, "ST_PUSH_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL",
                    _PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL, cancellationToken);
            #endregion Псевдослучайная задержка отправки сообщения

            #region Время доставки сообщения
            // Start and end travel together in one JSON state, so either one being editable is
            // enough to exchange both.
            if (_DELIVERY_TIME_START.State == ParStates.Editable ||
                _DELIVERY_TIME_END.State == ParStates.Editable)
                await DeliveryMessagesTime(context, cancellationToken);
            #endregion Время доставки сообщения

            #region Исходящие сообщения
            // OutputMessages also checks the editability of its visible parameters on its own.
            await OutputMessages(context, cancellationToken);
            #endregion Исходящие сообщения
        }

        /// <summary>
        /// Порт исходящих сообщений
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="cancellationToken">Маркер отмены</param>
        private async Task PushOutputPort(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Only Read and Write are handled; any other action leaves the parameter untouched.
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        string? res = await context.Session.ReadState(
                            "ST_PUSH_MESSAGE_OUTPUT_PORT",
                            cancellationToken);
                        // Enum.IsDefined with a string argument matches member names only, so a
                        // numeric text such as "1" is rejected here even though Enum.TryParse
                        // alone would accept it. Null and unknown names also end in Fail, without
                        // an exception.
                        if (res != null &&
                            Enum.IsDefined(typeof(Port), res) &&
                            Enum.TryParse(res, out Port port))
                        {
                            // The parameter holds the port as its integer enum value, while the
                            // device state holds the member name. The Write branch reverses this
                            // mapping.
                            _OUTPUT_MESSAGE_PORT.Values[0].Value = (int)port;
                            _OUTPUT_MESSAGE_PORT.ExecState = ParExecStates.Success;
                        }
                        else
                        {
                            _OUTPUT_MESSAGE_PORT.ExecState = ParExecStates.Fail;
                        }
                    }
                    catch (Exception e)
                    {
                        // A session exception is logged with the parameter caption and the
                        // exception message. The parameter is then marked failed and the exception
                        // is rethrown so that Exchange stops.
                        WriteLog_OperationRead(_OUTPUT_MESSAGE_PORT.Caption, null, e);
                        _OUTPUT_MESSAGE_PORT.ExecState = ParExecStates.Fail;
                        throw;
                    }
                    break;

                case Actions.Write:
                    try
                    {
                        // The device's list of available port names is fetched before writing, so
                        // one Write action makes two session calls. A null list skips the write
                        // entirely and leaves ExecState as it was. An empty list lets parsing go
                        // on and then fails the Contains check below.
                        string[]? availablePorts = await GetAvailablePorts(context, cancellationToken);
                        if (availablePorts != default)
                        {
                            {
                                // The stored value goes through its text form to an int, then to
                                // Port by its numeric text. Enum.TryParse accepts any integer
                                // text, so a number with no Port member still parses, and its
                                // ToString is then just the digits. If the value is null or not an
                                // integer, nothing is written and ExecState stays unchanged.
                                if (_OUTPUT_MESSAGE_PORT.Values[0].Value is not null and var v &&
                                    int.TryParse(v.ToString(), out int portId) &&
                                    Enum.TryParse(portId.ToString(), out Port port))
                                {
                                    // Only a port whose text appears in the device's list is
                                    // written. For example, value 2 becomes the Port member with
                                    // value 2, and that member's name must be present in
                                    // availablePorts.
                                    if (availablePorts.Contains(port.ToString()))
                                    {
                                        // The boolean result of WriteState alone decides between
                                        // Success and Fail.
                                        var res = await context.Session.WriteState($"ST_PUSH_MESSAGE_OUTPUT_PORT", port.ToString(), cancellationToken);
                                        _OUTPUT_MESSAGE_PORT.ExecState = res ? ParExecStates.Success : ParExecStates.Fail;
                                    }
                                    else
                                    {
                                        // A port the device lacks is reported in the runtime log
                                        // as a write error that names the port. WriteState is not
                                        // called, and the parameter is marked failed.
                                        _runtime.LogError(
                                            string.Format(
                                                Main.GetString(Resources.Log_WriteError),
                                                Main.GetString(Resources.AT_PUSH_OUTPUT_MESSAGE_PORT_CAPTION),
                                                string.Format(
                                                    Main.GetString(Resources.Log_PortAbsentInDevice),
                                                    port.ToString())));
                                        _OUTPUT_MESSAGE_PORT.ExecState = ParExecStates.Fail;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        WriteLog_OperationWrite(_OUTPUT_MESSAGE_PORT.Caption, null, e);
                        _OUTPUT_MESSAGE_PORT.ExecState = ParExecStates.Fail;
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Способ доставки сообщений
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="cancellationToken">Маркер отмены</param>
        private async Task DeliveryMethod(PageExchangeContext context, CancellationToken cancellationToken)
        {
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        string? res = await context.Session.ReadState(
                            "ST_PUSH_DELIVERY_METHOD",
                            cancellationToken);
                        // Enum.TryParse accepts a member name or a numeric text here, without the
                        // IsDefined check of the port read. A number outside the defined members
                        // can therefore still parse and be stored.
                        if (res != null &&
                            Enum.TryParse(res, out TransportServiceType type))
                        {
                            // The method is stored as the enum's integer value, the same form the
                            // Write branch reads back.
                            _DELIVERY_METHOD.Values[0].Value = (int)type;
                            _DELIVERY_METHOD.ExecState = ParExecStates.Success;
                        }
                        else
                        {
                            _DELIVERY_METHOD.ExecState = ParExecStates.Fail;
                        }
                    }
                    catch (Exception e)
                    {
                        WriteLog_OperationRead(_DELIVERY_METHOD.Caption, null, e);
                        _DELIVERY_METHOD.ExecState = ParExecStates.Fail;
                        throw;
                    }
                    break;

                case Actions.Write:
                    try
                    {
                        // The value is converted to int first, then to TransportServiceType by its
                        // numeric text, and the enum's text is sent to the device; for a defined
                        // member that text is its name. A null or unparsable value skips the write
                        // and leaves ExecState unchanged.
                        if (_DELIVERY_METHOD.Values[0].Value is not null and var v &&
                            int.TryParse(v.ToString(), out int portId) &&
                            Enum.TryParse(portId.ToString(), out TransportServiceType write))
                        {
                            var res = await context.Session.WriteState($"ST_PUSH_DELIVERY_METHOD", write.ToString(), cancellationToken);
                            _DELIVERY_METHOD.ExecState = res ? ParExecStates.Success : ParExecStates.Fail;
                        }
                    }
                    catch (Exception e)
                    {
                        WriteLog_OperationWrite(_DELIVERY_METHOD.Caption, null, e);
                        _DELIVERY_METHOD.ExecState = ParExecStates.Fail;
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Источник признака события
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="cancellationToken">Маркер отмены</param>
        private async Task EventSource(PageExchangeContext context, CancellationToken cancellationToken)
        {
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        string? res = await context.Session.ReadState(
                            "ST_PUSH_EVENT_SOURCE",
                            cancellationToken);
                        // The reason text is parsed into InitiativeMessagesOutputCause by name or
                        // number and stored as its integer value. A null or unparsable text marks
                        // the parameter failed.
                        if (res != null &&
                            Enum.TryParse(res, out InitiativeMessagesOutputCause cause))
                        {
                            _OUTPUT_MESSAGE_REASON.Values[0].Value = (int)cause;
                            _OUTPUT_MESSAGE_REASON.ExecState = ParExecStates.Success;
                        }
                        else
                        {
                            _OUTPUT_MESSAGE_REASON.ExecState = ParExecStates.Fail;
                        }
                    }
                    catch (Exception e)
                    {
                        WriteLog_OperationRead(_OUTPUT_MESSAGE_REASON.Caption, null, e);
                        _OUTPUT_MESSAGE_REASON.ExecState = ParExecStates.Fail;
                        throw;
                    }
                    break;

                case Actions.Write:
                    try
                    {
                        // Unlike DeliveryMethod, the stored value is parsed straight into the
                        // enum, so either an integer or a member name in Values[0] is accepted.
                        // The enum's text is what gets written.
                        if (_OUTPUT_MESSAGE_REASON.Values[0].Value is not null and var v &&
                            Enum.TryParse(v.ToString(), out InitiativeMessagesOutputCause write))
                        {
                            var res = await context.Session.WriteState($"ST_PUSH_EVENT_SOURCE", write.ToString(), cancellationToken);
                            _OUTPUT_MESSAGE_REASON.ExecState = res ? ParExecStates.Success : ParExecStates.Fail;
                        }
                    }
                    catch (Exception e)
                    {
                        WriteLog_OperationWrite(_OUTPUT_MESSAGE_REASON.Caption, null, e);
                        _OUTPUT_MESSAGE_REASON.ExecState = ParExecStates.Fail;
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Клиент инициатора
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="cancellationToken">Маркер отмены</param>
        private async Task ClientName(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Only the Read action is handled here. A Write action passes through the switch
            // without touching the device or the parameter's ExecState.
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        string? res = await context.Session.ReadState(
                            "ST_PUSH_CLIENT_NAME",
                            cancellationToken);
                        // The client text is parsed into the nested ConnectionTypes enum by name
                        // or number and kept as its integer value. For example, "Reader" or "1"
                        // both store 1.
                        if (res != null &&
                            Enum.TryParse(res, out ConnectionTypes type))
                        {
                            _CLIENT_NAME.Values[0].Value = (int)type;
                            _CLIENT_NAME.ExecState = ParExecStates.Success;
                        }
                        else
                        {
                            _CLIENT_NAME.ExecState = ParExecStates.Fail;
                        }
                    }
                    catch (Exception e)
                    {
                        WriteLog_OperationRead(_CLIENT_NAME.Caption, null, e);
                        _CLIENT_NAME.ExecState = ParExecStates.Fail;
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Количество повторов
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="symbol">Символ состояния</param>
        /// <param name="parameter">Параметр с количеством повторов</param>
        /// <param name="cancellationToken">Маркер отмены</param>
        private async Task Number(PageExchangeContext context, string symbol, Parameter parameter, CancellationToken cancellationToken)
        {
            // This method is shared by every single-value ushort setting. The caller supplies both
            // the device state name and the parameter that receives the result.
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        string? res = await context.Session.ReadState(symbol, cancellationToken);
                        // ushort.TryParse rejects null, empty, negative and above-65535 texts, and
                        // each of these marks the parameter failed. For example, "3" stores 3,
                        // while "70000" fails.
                        if (ushort.TryParse(res, out ushort type))
                        {
                            parameter.Values[0].Value = type;
                            parameter.ExecState = ParExecStates.Success;
                        }
                        else
                        {
                            parameter.ExecState = ParExecStates.Fail;
                        }
                    }
                    catch (Exception e)
                    {
                        WriteLog_OperationRead(parameter.Caption, null, e);
                        parameter.ExecState = ParExecStates.Fail;
                        throw;
                    }
                    break;

                case Actions.Write:
                    try
                    {
                        // The value is read through its text form, so an int 5 and a string "5"
                        // both write "5". An unparsable value writes nothing and leaves ExecState
                        // unchanged.
                        if (parameter.Values[0].Value is not null and var v &&
                            ushort.TryParse(v.ToString(), out ushort write))
                        {
                            var res = await context.Session.WriteState(symbol, write.ToString(), cancellationToken);
                            parameter.ExecState = res ? ParExecStates.Success : ParExecStates.Fail;
                        }
                    }
                    catch (Exception e)
                    {
                        WriteLog_OperationWrite(parameter.Caption, null, e);
                        parameter.ExecState = ParExecStates.Fail;
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Задержки между повторениями
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="cancellationToken">Маркер отмены</param>
        private async Task RepetitionsDelay(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The parameter set depends on the version: v2 uses one delay value, while v4 uses
            // min, max and exponent. The chosen array is used later to mark every involved
            // parameter at once.
            Parameter[] parameters;
            switch (_version.Symbol)
            {
                case _version_2:
                    parameters = [_REPETITION_DELAY];
                    break;

                case _version_4:
                    parameters = [_REPETITION_DELAY_MIN, _REPETITION_DELAY_MAX, _REPETITION_DELAY_EXPONENTA];
                    break;

                // Any other version symbol returns without touching the device, even though the
                // constructor gives such versions the v4 parameters.
                default: return;
            }
            // The method returns when none of the version's delay parameters is editable. If at
            // least one is, all of them are read or written together, because they share one
            // state.
            if (!parameters.Any(a => a.State == ParStates.Editable))
                return;
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        // Both versions read the same state name. Its text is a plain number on v2
                        // and JSON on v4.
                        string? res = await context.Session.ReadState(
                            "ST_PUSH_REPETITION_DELAY",
                            cancellationToken);
                        if (_version.Symbol == _version_2)
                        {
                            // On v2, an unparsable or null text leaves the parameter's ExecState
                            // unchanged rather than setting Fail.
                            if (ushort.TryParse(res, out ushort type))
                            {
                                _REPETITION_DELAY.Values[0].Value = type;
                                _REPETITION_DELAY.ExecState = ParExecStates.Success;
                            }
                        }
                        else if (_version.Symbol == _version_4)
                        {
                            // A null state skips deserialisation. Malformed JSON makes
                            // JsonSerializer throw, which lands in the catch below and fails all
                            // three parameters. The JSON literal null deserialises to null, and
                            // that case is logged together with the raw text.
                            InitiativeMessagesRepetitionDelayDTO? delay = res == default ?
                                default :
                                JsonSerializer.Deserialize<InitiativeMessagesRepetitionDelayDTO>(res);
                            if (delay != default)
                            {
                                // All three values are filled from one DTO and then marked
                                // successful together, so the triple always comes from a single
                                // read.
                                _REPETITION_DELAY_MAX.Values[0].Value = delay.Max;
                                _REPETITION_DELAY_EXPONENTA.Values[0].Value = delay.Exponenta;
                                _REPETITION_DELAY_MIN.Values[0].Value = delay.Min;

                                _REPETITION_DELAY_MAX.ExecState = ParExecStates.Success;
                                _REPETITION_DELAY_EXPONENTA.ExecState = ParExecStates.Success;
                                _REPETITION_DELAY_MIN.ExecState = ParExecStates.Success;
                            }
                            else WriteLog_OperationRead(Main.GetString(Resources.AT_PUSH_REPETITION_DELAY_CAPTION), res);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception fails every parameter in the current version's list, not
                        // just the editable ones, and is then rethrown.
                        WriteLog_OperationRead(
                            Main.GetString(Resources.AT_PUSH_REPETITION_DELAY_CAPTION),
                            null,
                            e);
                        foreach (Parameter? p in parameters)
                        {
                            p.ExecState = ParExecStates.Fail;
                        }
                        throw;
                    }
                    break;

                case Actions.Write:
                    try
                    {
                        // write stays null unless every value the version needs parses, and a null
                        // write sends nothing to the device.
                        string? write = null;
                        if (_version.Symbol == _version_2)
                        {
                            if (_REPETITION_DELAY.Values[0].Value is not null and var v &&
                                ushort.TryParse(v.ToString(), out ushort delay))
                            {
                                write = delay.ToString();
                            }
                        }
                        else if (_version.Symbol == _version_4)
                        {
                            // All three values must be present and fit in ushort. One missing or
                            // out-of-range value prevents the whole write, so the device never
                            // receives a partial triple.
                            if (_REPETITION_DELAY_MIN.Values[0].Value is not null and var cMin &&
                                _REPETITION_DELAY_MAX.Values[0].Value is not null and var cMax &&
                                _REPETITION_DELAY_EXPONENTA.Values[0].Value is not null and var cExp &&
                                ushort.TryParse(cMin.ToString(), out ushort min) &&
                                ushort.TryParse(cMax.ToString(), out ushort max) &&
                                ushort.TryParse(cExp.ToString(), out ushort exp))
                            {
                                // The DTO constructor takes max first, then min, then the
                                // exponent. For example, min 10, max 600 and exponent 2 produce
                                // new(600, 10, 2). Reordering these arguments would swap the
                                // limits on the device without any error.
                                InitiativeMessagesRepetitionDelayDTO delay = new(max, min, exp);
                                write = JsonSerializer.Serialize(delay);
                            }
                        }
                        if (write != default)
                        {
                            // One write result is applied to every parameter in the version's
                            // list.
                            var res = await context.Session.WriteState(
                                $"ST_PUSH_REPETITION_DELAY",
                                write,
                                cancellationToken);
                            foreach (Parameter? parameter in parameters)
                            {
                                parameter.ExecState = res ? ParExecStates.Success : ParExecStates.Fail;
                            }
                        }
                        else WriteLog_OperationWrite(Main.GetString(Resources.AT_PUSH_REPETITION_DELAY_CAPTION), LogParsingError(write));
                    }
                    catch (Exception e)
                    {
                        WriteLog_OperationWrite(
                            Main.GetString(Resources.AT_PUSH_REPETITION_DELAY_CAPTION),
                            null,
                            e);
                        foreach (Parameter? p in parameters)
                        {
                            p.ExecState = ParExecStates.Fail;
                        }
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Объекты сообщения
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="cancellationToken">Маркер отмены</param>
        private async Task ObjectsList(PageExchangeContext context, CancellationToken cancellationToken)
        {
            string groupCaption = Main.GetString(Resources.AT_PUSH_OUTPUT_MESSAGES_CAPTION);
            // fields is a deferred LINQ query over the page's private instance fields whose value
            // is a visible ObjectsParameter. Being deferred, it is evaluated again by check.Any,
            // by each foreach, by fields.Any and by SetState, so Visible and the field values are
            // read afresh each time.
            var fields = this.GetType()
                .GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)) &&
                            x.GetValue(this) is ObjectsParameter p &&
                            p != null &&
                            p.Visible);
            // The whole object set is exchanged as one state, so a single editable visible
            // parameter is enough to read or write every visible one.
            var check = fields.Where(w => w.GetValue(this) is ObjectsParameter p &&
                                          p != null &&
                                          p.State == ParStates.Editable);
            if (!check.Any())
                return;
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        // The device returns the object set as InitiativeMessageObjects text.
                        // Enum.TryParse accepts a member name, a comma-separated list of names, or
                        // a number.
                        string? result = await context.Session.ReadState(
                            $"ST_PUSH_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST",
                            cancellationToken);
                        InitiativeMessageObjects? objs = default;
                        if (Enum.TryParse(result, out InitiativeMessageObjects obj))
                        {
                            objs = obj;
                        }
                        // Each parameter is matched to an enum member by its Obj text with the
                        // PUSH_OBJECTS_ prefix removed. For example, an Obj of PUSH_OBJECTS_X
                        // looks up the member named X.
                        foreach (FieldInfo? fi in fields)
                        {
                            if (fi.GetValue(this) is not ObjectsParameter para) continue;
                            // If the state could not be parsed, each parameter in turn is marked
                            // failed, and the loop continues so that all of them receive that
                            // outcome.
                            if (!objs.HasValue)
                            {
                                para.ExecState = ParExecStates.Fail;
                                continue;
                            }
                            if (Enum.TryParse<InitiativeMessageObjects>(
                                para.Obj.Replace("PUSH_OBJECTS_", ""),
                                out InitiativeMessageObjects o))
                            {
                                // Values[1] receives true or false from HasFlag tested against the
                                // combined value read from the device.
                                para.Values[1].Value = objs?.HasFlag(o);
                                para.ExecState = ParExecStates.Success;
                            }
                            else
                            {
                                // An Obj with no matching member fails that parameter, logs the
                                // raw state text and stops the loop. Parameters after it keep
                                // their previous values and ExecState.
                                para.ExecState = ParExecStates.Fail;
                                WriteLog_OperationRead(para.Caption, result);
                                break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // On an exception, every visible parameter of the list is marked failed
                        // through SetState before the exception is rethrown.
                        SetState(fields, false);
                        WriteLog_OperationRead(groupCaption, null, e);
                        throw;
                    }
                    break;

                case Actions.Write:
                    try
                    {
                        // objs starts at zero and gathers the flag of each parameter whose sign is
                        // true. Parameters set to false add nothing, so unchecked objects end up
                        // cleared on the device.
                        InitiativeMessageObjects objs = 0;
                        bool ok = true;
                        int selectedCount = 0;

                        foreach (FieldInfo? fi in fields)
                        {
                            if (fi.GetValue(this) is not ObjectsParameter para) continue;
                            // selectedCount counts every visible ObjectsParameter visited, checked
                            // or not, so the later test only requires that at least one was
                            // processed.
                            selectedCount++;

                            // Both the sign in Values[1] and the enum member named by Obj must
                            // parse. bool.TryParse accepts "true" and "false" in any letter case,
                            // including the True/False that bool.ToString produces.
                            if (para.Values[1].Value is not null and var val &&
                                bool.TryParse(val.ToString(), out bool sign) &&
                                Enum.TryParse(
                                    para.Obj.Replace("PUSH_OBJECTS_", ""),
                                    out InitiativeMessageObjects o))
                            {
                                if (sign) objs |= o;
                            }
                            else
                            {
                                // The first unparsable parameter is failed and logged, and the
                                // loop ends. ok = false then prevents the write, and the remaining
                                // parameters keep their ExecState.
                                para.ExecState = ParExecStates.Fail;
                                WriteLog_OperationWrite(para.Caption, LogParsingError(para.Obj));
                                ok = false;
                                break;
                            }
                        }

                        if (fields.Any() && ok && selectedCount > 0)
                        {
                            // objs is sent as the enum's ToString text, which the read branch
                            // parses back with Enum.TryParse. OutputMessages, by contrast, sends a
                            // plain number.
                            var res = await context.Session.WriteState(
                                $"ST_PUSH_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST",
                                objs.ToString(),
                                cancellationToken);
                            SetState(fields, res);
                        }
                    }
                    catch (Exception e)
                    {
                        SetState(fields, false);
                        WriteLog_OperationWrite(groupCaption, null, e);
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Время доставки сообщения
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="cancellationToken">Маркер отмены</param>
        private async Task DeliveryMessagesTime(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The parameters are every private field holding a DeliveryMessageDateTimeParameter.
            // Unlike the other two reflective sections, Visible is not checked here. The query is
            // deferred, so it is evaluated again on each use.
            string groupCaption = Main.GetString(Resources.AT_INITIATIVE_OUTPUT_MESSAGES);
            var fields = this.GetType()
                .GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)) &&
                            x.GetValue(this) is DeliveryMessageDateTimeParameter p &&
                            p != null);
            var check = fields.Where(w => w.GetValue(this) is DeliveryMessageDateTimeParameter p &&
                                          p != null &&
                                          p.State == ParStates.Editable);
            if (!check.Any())
                return;
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        // Start and end are read together from one JSON state.
                        string? json = await context.Session.ReadState(
                            "ST_PUSH_MESSAGE_TRANSMISSION_TIME",
                            cancellationToken);

                        // A null state leaves result null, and every parameter is then marked
                        // failed in the loop. Malformed JSON throws into the catch, which fails
                        // all of them.
                        MessageTransmissionDateTimeDTO? result = json == default ?
                            default :
                            JsonSerializer.Deserialize<MessageTransmissionDateTimeDTO>(json);
                        foreach (FieldInfo? fi in fields)
                        {
                            if (fi.GetValue(this) is not DeliveryMessageDateTimeParameter para) continue;
                            if (result == default)
                            {
                                para.ExecState = ParExecStates.Fail;
                                continue;
                            }
                            MessageTransmissionDateTime point;
                            // Point selects which half of the DTO a parameter shows. An unknown
                            // Point is logged and returns from the whole method, so parameters
                            // later in the loop are not updated and keep their ExecState.
                            switch (para.Point)
                            {
                                case "DELIVERY_MESSAGE_TIME_Start":
                                    point = result.Start;
                                    break;

                                case "DELIVERY_MESSAGE_TIME_End":
                                    point = result.End;
                                    break;

                                default:
                                    WriteLog_OperationRead(groupCaption, Main.GetString(Resources.Log_ParameterNotSupported) + ": " + Main.GetString(para.Point));
                                    return;
                            }

                            // The day is carried across by member name: BillingDayOfMonth's text
                            // is parsed into the local Days enum, so the two enums must share
                            // member names. For example, a name Day5 stores 4. If nothing matches,
                            // Values[1] keeps its old value while the parameter is still marked
                            // successful.
                            if (Enum.TryParse(point.DayOfMonth.ToString(), out BillingDayOfMonth bDay) &&
                                Enum.TryParse(bDay.ToString(), out Days day))
                            {
                                para.Values[1].Value = (int)day;
                            }

                            // The month is mapped the same way, by name from BillingMonthOfYear to
                            // the local Months enum, where January is 0.
                            if (Enum.TryParse(point.MonthOfYear.ToString(), out BillingMonthOfYear bMonth) &&
                                Enum.TryParse(bMonth.ToString(), out Months month))
                            {
                                para.Values[2].Value = (int)month;
                            }

                            // A zero year is shown as empty (null). This matches Write, which
                            // turns an empty or unparsable year back into 0.
                            para.Values[3].Value = point.Year == default ? null : point.Year;

                            // The time of day goes unchanged into the fifth column.
                            para.Values[4].Value = point.BillingTime;

                            para.ExecState = ParExecStates.Success;
                        }
                    }
                    catch (Exception e)
                    {
                        SetState(fields, false);
                        WriteLog_OperationRead(groupCaption, null, e);
                        throw;
                    }
                    break;

                case Actions.Write:
                    try
                    {
                        // mes keeps the caption of the most recent parameter that failed to parse.
                        // It is used in the single log line written when the start/end pair is
                        // incomplete.
                        string mes = string.Empty;
                        // Both points start null. Each is set only by a parameter whose day, month
                        // and time all parsed, and the state is written only when both are set.
                        MessageTransmissionDateTime? pointStart = default;
                        MessageTransmissionDateTime? pointEnd = default;

                        foreach (FieldInfo? fi in fields)
                        {
                            // ok is reset for each parameter, so one bad parameter does not stop
                            // the other from building its point, although the write still needs
                            // both.
                            bool ok = true;
                            if (fi.GetValue(this) is not DeliveryMessageDateTimeParameter para) continue;

                            BillingDayOfMonth bDay = 0;
                            object? fDay = para.Values[1].Value;
                            // The day value is parsed into Days by number or name, then carried to
                            // BillingDayOfMonth by name, the reverse of the read mapping. For
                            // example, 4 becomes Days.Day5 and then the BillingDayOfMonth member
                            // named Day5. The empty braces mean that success needs no further
                            // step.
                            if (fDay != null && Enum.TryParse(fDay.ToString(), out Days day) &&
                                Enum.TryParse(day.ToString(), out bDay)) { }
                            else
                            {
                                ok = false;
                                mes = para.Caption;
                            }
                            BillingMonthOfYear bMonth = 0;
                            object? fMonth = para.Values[2].Value;
                            // The month follows the same two-step mapping. For example, 0 becomes
                            // Months.January and then the BillingMonthOfYear member named January.
                            if (fMonth != null && Enum.TryParse(fMonth.ToString(), out Months month) &&
                                Enum.TryParse(month.ToString(), out bMonth)) { }
                            else
                            {
                                ok = false;
                                mes = para.Caption;
                            }
                            ushort year = 0;
                            object? fYear = para.Values[3].Value;
                            // The year is optional: null, non-numeric or out-of-range input
                            // becomes 0, which Read shows as empty.
                            if (fYear == default || !ushort.TryParse(fYear.ToString(), out year)) year = 0;
                            TimeOnly bTime = TimeOnly.MinValue;
                            object? fTime = para.Values[4].Value;
                            // The time must parse as a TimeSpan; for example, "08:30" gives
                            // 08:30:00. TimeOnly.FromTimeSpan throws for a span outside one day,
                            // such as "1.02:00". That exception reaches the catch and fails all
                            // the parameters.
                            if (fTime != default && TimeSpan.TryParse(fTime.ToString(), out var time)) bTime = TimeOnly.FromTimeSpan(time);
                            else
                            {
                                ok = false;
                                mes = para.Caption;
                            }
                            // Only a fully parsed parameter builds its point, and the constructor
                            // takes year, month, day and time in that order. An unknown Point logs
                            // and returns without writing anything.
                            if (ok) switch (para.Point)
                                {
                                    case "DELIVERY_MESSAGE_TIME_Start":
                                        pointStart = new(year, bMonth, bDay, bTime);
                                        break;

                                    case "DELIVERY_MESSAGE_TIME_End":
                                        pointEnd = new(year, bMonth, bDay, bTime);
                                        break;

                                    default:
                                        WriteLog_OperationWrite(groupCaption, Main.GetString(Resources.Log_ParameterNotSupported) + ": " + Main.GetString(para.Point));
                                        return;
                                }
                        }

                        // If either point is missing, nothing is sent and a parsing error naming
                        // the last failing caption is logged. ExecState is left as it was.
                        if (pointStart != default && pointEnd != default)
                        {
                            // Both points go into one DTO serialised as JSON, and the single write
                            // result is applied to every parameter the query finds.
                            MessageTransmissionDateTimeDTO obj = new(pointStart, pointEnd);
                            var res = await context.Session.WriteState(
                                $"ST_PUSH_MESSAGE_TRANSMISSION_TIME",
                                JsonSerializer.Serialize(obj),
                                cancellationToken);
                            SetState(fields, res);
                        }
                        else WriteLog_OperationWrite(groupCaption, LogParsingError(mes));
                    }
                    catch (Exception e)
                    {
                        SetState(fields, false);
                        WriteLog_OperationWrite(groupCaption, null, e);
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Исходящие сообщения
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="cancellationToken">Маркер отмены</param>
        private async Task OutputMessages(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // All outgoing message flags live in one device state, which is read and written as a
            // whole.
            string symbol = "ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER";
            string groupCaption = Main.GetString(Resources.AT_PUSH_OUTPUT_MESSAGES_CAPTION);
            // fields is again a deferred query, here over visible OutputMessageParameter fields,
            // evaluated again on each use.
            var fields = this.GetType()
               .GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
               .Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)) &&
                           x.GetValue(this) is OutputMessageParameter p &&
                           p != null &&
                           p.Visible);
            var check = fields.Where(w => w.GetValue(this) is OutputMessageParameter p &&
                                          p != null &&
                                          p.State == ParStates.Editable);
            if (!check.Any())
                return;
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        string? result = await context.Session.ReadState(symbol, cancellationToken);
                        InitiativeMessagesFilter? messagesFilter = default;
                        // The filter text is parsed into InitiativeMessagesFilter by name,
                        // comma-separated names or number. A failure is logged once for the group,
                        // and then each parameter is marked failed.
                        if (result != null && Enum.TryParse(result, out InitiativeMessagesFilter mf))
                        {
                            messagesFilter = mf;
                        }
                        if (!messagesFilter.HasValue)
                            WriteLog_OperationRead(groupCaption);
                        foreach (FieldInfo fi in fields)
                        {
                            if (fi.GetValue(this) is not OutputMessageParameter para) continue;
                            if (!messagesFilter.HasValue)
                            {
                                para.ExecState = ParExecStates.Fail;
                                continue;
                            }
                            // Each parameter's Message with the OUTPUT_MESS_ prefix removed names
                            // its flag, and HasFlag on the device mask gives the sign for
                            // Values[1]. A parameter with no matching member is failed without
                            // logging, and the loop goes on.
                            if (Enum.TryParse(para.Message.Replace("OUTPUT_MESS_", ""), out InitiativeMessagesFilter mes))
                            {
                                para.Values[1].Value = messagesFilter?.HasFlag(mes);
                                para.ExecState = ParExecStates.Success;
                            }
                            else
                            {
                                para.ExecState = ParExecStates.Fail;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        SetState(fields, false);
                        WriteLog_OperationRead(groupCaption, null, e);
                        throw;
                    }
                    break;

                case Actions.Write:
                    try
                    {
                        // The mask starts at zero, so only flags whose sign is true end up set,
                        // and unchecked messages are cleared on the device.
                        InitiativeMessagesFilter mesFilter = 0;
                        foreach (FieldInfo? fi in fields)
                        {
                            if (fi.GetValue(this) is not OutputMessageParameter para) continue;

                            object? fMes = para.Values[1].Value;
                            if (fMes != null && bool.TryParse(fMes.ToString(), out bool sign) &&
                                Enum.TryParse(para.Message.Replace("OUTPUT_MESS_", ""), out InitiativeMessagesFilter mes))
                            {
                                if (sign) mesFilter |= mes;
                            }
                            else
                            {
                                // The first parameter whose sign or flag name fails to parse is
                                // marked failed and logged, and the method returns at once.
                                // Nothing is written, and the other parameters keep their
                                // ExecState.
                                para.ExecState = ParExecStates.Fail;
                                WriteLog_OperationWrite(groupCaption, LogParsingError(para.Caption));
                                return;
                            }
                        }

                        if (fields.Any())
                        {
                            // The mask is sent as an unsigned decimal number rather than enum
                            // text. For example, if the checked flags have the values 1 and 4, the
                            // text sent is "5".
                            var res = await context.Session.WriteState(
                                symbol,
                                ((uint)mesFilter).ToString(),
                                cancellationToken);
                            // One write result marks every visible parameter of the list.
                            SetState(fields, res);
                        }
                    }
                    catch (Exception e)
                    {
                        SetState(fields, false);
                        WriteLog_OperationWrite(groupCaption, null, e);
                        throw;
                    }
                    break;
            }
        }
        #endregion  Методы

        #region Вспомогательные функции
        /// <summary>
        /// Возможные порты
        /// </summary>
        /// <param name="context">Контекст</param>
        /// <param name="cancellationToken">Маркер отмены</param>
        private async Task<string[]?> GetAvailablePorts(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The result starts as an empty array, so if Invoke returns null the caller receives
            // an empty list, while a task that yields null is passed on as null. PushOutputPort
            // skips the write only in the second case.
            string[]? availablePorts = [];
            try
            {
                // Invoke is asked for the named session function as a task. A default token is
                // passed, so the caller's cancellationToken does not reach this call.
                var com = context.Session.Invoke<Task<string[]?>>("FUNC_GET_AVAILABLE_PORTS", default(CancellationToken));
                if (com != default)
                {
                    availablePorts = await com;
                }
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack trace;
                // PushOutputPort then logs it and rethrows it in turn.
                throw;
            }
            return availablePorts;
        }

        /// <summary>
        /// Write state
        /// </summary>
        /// <param name="fields">IEnumerable<FieldInfo></param>
        /// <param name="res">bool</param>
        private void SetState(IEnumerable<FieldInfo> fields, bool res)
        {
            // Walks the given field query, evaluating it again if it is deferred, and applies one
            // outcome to each field whose value is a Parameter. Fields holding null do not match
            // the pattern and are skipped.
            foreach (FieldInfo? fi in fields)
            {
                if (fi.GetValue(this) is not Parameter para) continue;
                para.ExecState = res ? ParExecStates.Success : ParExecStates.Fail;
            }
        }

        #region Log Error
        /// <summary>
        /// Запись в журнал: чтение
        /// </summary>
        /// <param name="parameter">Наименование</param>
        /// <param name="mes">Запись</param>
        /// <param name="e">Исключение</param>
        private void WriteLog_OperationRead(string parameter, string? mes = null, Exception? e = null)
        {
            // The exception message is appended after a space, so a call without an exception ends
            // with a trailing space.
            string text = e == default ? string.Empty : e.Message;
            // The read-error format receives the parameter name plus either mes or the generic
            // read-failure text. For example, WriteLog_OperationRead(caption, null, e) logs the
            // generic text followed by e.Message.
            _runtime.LogError(string.Format(LogOperationRead, parameter, (mes ?? LogFailedRead) + " " + text));
        }

        /// <summary>
        /// Запись в журнал: запись
        /// </summary>
        /// <param name="parameter">Наименование</param>
        /// <param name="mes">Запись</param>
        /// <param name="e">Исключение</param>
        private void WriteLog_OperationWrite(string parameter, string? mes = null, Exception? e = null)
        {
            string text = e == default ? string.Empty : e.Message;
            // Mirrors the read variant, using the write-error format and the generic write-failure
            // text.
            _runtime.LogError(string.Format(LogOperationWrite, parameter, (mes ?? LogFailedWrite) + " " + text));
        }

        /// <summary>
        /// Write parsing error
        /// </summary>
        /// <param name="value">string</param>
        /// <returns></returns>
        private string LogParsingError(string? value)
            => string.Format(Main.GetString(Resources.Log_ParsingError), value);
        #endregion Log Error
        #endregion Вспомогательные функции

        #region Log value
        /// <summary>
        /// Log read failed
        /// </summary>
        private string LogFailedRead
            => Main.GetString(Resources.Log_FailedReadFromDevice);

        /// <summary>
        /// Log write failed
        /// </summary>
        private string LogFailedWrite
            => Main.GetString(Resources.Log_FailedWriteToDevice);

        /// <summary>
        /// Log format: error read {0}
        /// </summary>
        private string LogOperationRead
            => Main.GetString(Resources.Log_ReadError);

        /// <summary>
        /// Log format: error write {0}
        /// </summary>
        private string LogOperationWrite
            => Main.GetString(Resources.Log_WriteError);
        #endregion Log value

        #region Enum
        /// <summary>
        /// User connection types
        /// </summary>
        public enum ConnectionTypes : int
        {
            /// <summary>
            /// Open ClientSAP16 for data reading
            /// </summary>
            PublicClient = 0,
            /// <summary>
            /// ClientSAP3. For reading purposes
            /// </summary>
            Reader = 1,
            /// <summary>
            /// ClientSAP32. Only configurator mode.
            /// </summary>
            Configurator = 2,
            /// <summary>
            /// ClientSAP96. Simple configurator mode.
            /// </summary>
            Initiative = 3,
        }

        /// <summary>
        /// Дни
        /// </summary>
        private enum Days : int
        {
            /// <summary>
            /// Days are numbered from zero, so each stored integer is one less than the number in
            /// the member's name: Day1 is 0 and Day31 is 30. Read and Write convert these to
            /// BillingDayOfMonth by member name, not by number, so renaming a member here breaks
            /// that mapping.
            /// </summary>
            Day1 = 0,
            Day2 = 1,
            Day3 = 2,
            Day4 = 3,
            Day5 = 4,
            Day6 = 5,
            Day7 = 6,
            Day8 = 7,
            Day9 = 8,
            Day10 = 9,
            Day11 = 10,
            Day12 = 11,
            Day13 = 12,
            Day14 = 13,
            Day15 = 14,
            Day16 = 15,
            Day17 = 16,
            Day18 = 17,
            Day19 = 18,
            Day20 = 19,
            Day21 = 20,
            Day22 = 21,
            Day23 = 22,
            Day24 = 23,
            Day25 = 24,
            Day26 = 25,
            Day27 = 26,
            Day28 = 27,
            Day29 = 28,
            Day30 = 29,
            Day31 = 30,
            /// <summary>
            /// The three members after Day31 take the values 31 to 33, and they too map to
            /// BillingDayOfMonth only through identically named members.
            /// </summary>
            DayLastDay2 = 31,
            DayLastDay = 32,
            None = 33
        }

        /// <summary>
        /// Месяца
        /// </summary>
        private enum Months : int
        {
            /// <summary>
            /// Months are zero-based as well, from January at 0 to December at 11, and they convert
            /// to BillingMonthOfYear by member name.
            /// </summary>
            January = 0,
            February = 1,
            March = 2,
            April = 3,
            May = 4,
            June = 5,
            July = 6,
            August = 7,
            September = 8,
            October = 9,
            November = 10,
            December = 11,
            /// <summary>
            /// None follows December at 12 and also maps only through a member of the same name.
            /// </summary>
            None = 12
        }
        #endregion Enum
    }
}
