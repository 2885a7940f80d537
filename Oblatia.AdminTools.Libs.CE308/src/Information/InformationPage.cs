/*
 * Builds a read-only meter information page with two groups: host, device and delta clock rows,
 * and a set of identity and rating parameters. Load, Save and the READ branch of Exchange all find
 * the page's parameters the same way, by reflecting over its non-public instance fields of type
 * Parameter, so every such field takes part in persistence and device reads. Persistence keys come
 * from the AtLibraryKey attribute on each parameter's runtime type, and device reads use an AtMeta
 * HES_STATE_KEY value on that type. A READ fills the clock group first and goes no further if that
 * fails, while RUN invokes the selected time commands.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupDateTime;
using Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupDateTime.Commands;
using Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupInformation;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.Cloud.Primitives;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Information
{
    [AtLibraryKey("AT_LIB_NODE_INFORMATION_PAGE")]
    [AtNode("AT_LIB_NODE_INFORMATION", NodesTypes.Page)]
    public class InformationPage : Page
    {
        /// <summary>
        /// Every Parameter field is found by reflection in Load, Save and Exchange. Adding or
        /// removing a field of this type therefore changes what is stored and read, and there is no
        /// separate list to update.
        /// </summary>
        private readonly Parameter _DATE_TIME_DELTA;
        private readonly Parameter _DATE_TIME_HOST;
        private readonly Parameter _DATE_TIME_DEVICE;
        /// <summary>
        /// These sixteen identity and rating fields are the same instances that are listed in the
        /// second group built by the constructor.
        /// </summary>
        private readonly Parameter _AT_SERIAL_NUMBER_PARAMETER;
        private readonly Parameter _AT_DEVICE_MODEL_PARAMETER;
        private readonly Parameter _AT_DEVICE_TYPE_PARAMETER;
        private readonly Parameter _AT_SPODES_SPECIFICATION_VERSION_PARAMETER;
        private readonly Parameter _AT_MANUFACTURER_NAME_PARAMETER;
        private readonly Parameter _AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER;
        private readonly Parameter _AT_FIRMWARE_PARAMETER;
        private readonly Parameter _AT_DEVICE_MANUFACTURE_DATE_PARAMETER;
        private readonly Parameter _AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER;
        private readonly Parameter _AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER;
        private readonly Parameter _AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER;
        private readonly Parameter _AT_MAXIMUM_CURRENT_PARAMETER;
        private readonly Parameter _AT_NOMINAL_CURRENT_PARAMETER;
        private readonly Parameter _AT_NOMINAL_VOLTAGE_PARAMETER;
        private readonly Parameter _AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER;
        private readonly Parameter _AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER;

        /// <summary>
        /// Each argument is matched by the key in its AtLibraryKey attribute. The constructor's
        /// argument order differs from the field order, but the assignments go by name. The
        /// instances stored in the fields are the same ones the groups hold, so values written
        /// through a field are the group's values.
        /// </summary>
        public InformationPage(
            [AtLibraryKey("AT_DATE_TIME_HOST")] Parameter DATE_TIME_HOST,
            [AtLibraryKey("AT_DATE_TIME_DEVICE")] Parameter DATE_TIME_DEVICE,
            [AtLibraryKey("AT_DATE_TIME_DELTA")] Parameter DATE_TIME_DELTA,
            [AtLibraryKey("AT_SERIAL_NUMBER_PARAMETER")] Parameter AT_SERIAL_NUMBER_PARAMETER,
            [AtLibraryKey("AT_DEVICE_MODEL_PARAMETER")] Parameter AT_DEVICE_MODEL_PARAMETER,
            [AtLibraryKey("AT_DEVICE_TYPE_PARAMETER")] Parameter AT_DEVICE_TYPE_PARAMETER,
            [AtLibraryKey("AT_SPODES_SPECIFICATION_VERSION_PARAMETER")] Parameter AT_SPODES_SPECIFICATION_VERSION_PARAMETER,
            [AtLibraryKey("AT_MANUFACTURER_NAME_PARAMETER")] Parameter AT_MANUFACTURER_NAME_PARAMETER,
            [AtLibraryKey("AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER")] Parameter AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER,
            [AtLibraryKey("AT_DEVICE_MANUFACTURE_DATE_PARAMETER")] Parameter AT_DEVICE_MANUFACTURE_DATE_PARAMETER,
            [AtLibraryKey("AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER")] Parameter AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER,
            [AtLibraryKey("AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER")] Parameter AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER,
            [AtLibraryKey("AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER")] Parameter AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER,
            [AtLibraryKey("AT_MAXIMUM_CURRENT_PARAMETER")] Parameter AT_MAXIMUM_CURRENT_PARAMETER,
            [AtLibraryKey("AT_NOMINAL_CURRENT_PARAMETER")] Parameter AT_NOMINAL_CURRENT_PARAMETER,
            [AtLibraryKey("AT_NOMINAL_VOLTAGE_PARAMETER")] Parameter AT_NOMINAL_VOLTAGE_PARAMETER,
            [AtLibraryKey("AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER")] Parameter AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER,
            [AtLibraryKey("AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER")] Parameter AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER,
            [AtLibraryKey("AT_FIRMWARE_PARAMETER")] Parameter AT_FIRMWARE_PARAMETER
            )
        {
            _DATE_TIME_DELTA = DATE_TIME_DELTA;
            _DATE_TIME_HOST = DATE_TIME_HOST;
            _DATE_TIME_DEVICE = DATE_TIME_DEVICE;
            _AT_SERIAL_NUMBER_PARAMETER = AT_SERIAL_NUMBER_PARAMETER;
            _AT_DEVICE_MODEL_PARAMETER = AT_DEVICE_MODEL_PARAMETER;
            _AT_DEVICE_TYPE_PARAMETER = AT_DEVICE_TYPE_PARAMETER;
            _AT_SPODES_SPECIFICATION_VERSION_PARAMETER = AT_SPODES_SPECIFICATION_VERSION_PARAMETER;
            _AT_MANUFACTURER_NAME_PARAMETER = AT_MANUFACTURER_NAME_PARAMETER;
            _AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER = AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER;
            _AT_FIRMWARE_PARAMETER = AT_FIRMWARE_PARAMETER;
            _AT_DEVICE_MANUFACTURE_DATE_PARAMETER = AT_DEVICE_MANUFACTURE_DATE_PARAMETER;
            _AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER = AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER;
            _AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER = AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER;
            _AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER = AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER;
            _AT_MAXIMUM_CURRENT_PARAMETER = AT_MAXIMUM_CURRENT_PARAMETER;
            _AT_NOMINAL_CURRENT_PARAMETER = AT_NOMINAL_CURRENT_PARAMETER;
            _AT_NOMINAL_VOLTAGE_PARAMETER = AT_NOMINAL_VOLTAGE_PARAMETER;
            _AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER = AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER;
            _AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER = AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER;

            this.Editable = false;

            // RUN executes selected commands in this list order, so when both are selected the
            // correction runs before the set.
            this.Commands = [
                            new CorrectTimeCommand(),
                            new SetTimeCommand()];

            this.Groups =
            [
                new Group
                {
                    // The six value captions follow the order of Values[0] to Values[5] on each
                    // clock parameter. Exchange and the host helper fill indices 1 to 5, and Load
                    // fills index 0.
                    Caption = Main.GetString("Time"),
                    Editable = false,
                    ParValueCaptions = [
                        Main.GetString("DATE_TIME_Name"),
                        Main.GetString("DATE_TIME_TimeZone"),
                        Main.GetString("DATE_TIME_DateTime"),
                        Main.GetString("DATE_TIME_DayOfWeek"),
                        Main.GetString("DATE_TIME_DateTimeUtc"),
                        Main.GetString("DATE_TIME_DayOfWeekUtc")
                    ],
                    Parameters = [DATE_TIME_HOST, DATE_TIME_DEVICE, DATE_TIME_DELTA],
                    CheckAll = true,
                    CheckBoxShow = false,
                },

                new Group
                {
                    Caption = Main.GetString("AT_LIB_NODE_INFORMATION_PAGE"),
                    Editable = false,
                    ParametersGrouping = true,
                    CheckBoxShow = false,
                    CheckAll = true,
                    Parameters = [
                        AT_SERIAL_NUMBER_PARAMETER,
                        AT_DEVICE_MODEL_PARAMETER,
                        AT_DEVICE_TYPE_PARAMETER,
                        AT_SPODES_SPECIFICATION_VERSION_PARAMETER,
                        AT_MANUFACTURER_NAME_PARAMETER,
                        AT_METROLOGICALLY_SIGNIFICANT_PART_VERSION_PARAMETER,
                        AT_FIRMWARE_PARAMETER,
                        AT_DEVICE_MANUFACTURE_DATE_PARAMETER,
                        AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER,
                        AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER,
                        AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER,
                        AT_MAXIMUM_CURRENT_PARAMETER,
                        AT_NOMINAL_CURRENT_PARAMETER,
                        AT_NOMINAL_VOLTAGE_PARAMETER,
                        AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER,
                        AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER
                    ]
                }
            ];

            // Sets each parameter's back-reference to its group. This must run after Groups is
            // assigned, and a parameter placed in two groups would keep only the last one.
            foreach (var group in Groups)
                foreach (var par in group.Parameters)
                    par.GroupObj = group;
        }

        /// <summary>
        /// Copies stored text into Values[0] of each field parameter whose runtime type has an
        /// AtLibraryKey. A null result from the store leaves the current value untouched.
        /// </summary>
        public override void Load(IKeyValueStore store)
        {
            // GetType() returns the runtime type, and the filter keeps the non-public instance
            // fields whose declared type is Parameter or a subtype of it.
            var fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)));
            foreach (var field in fields)
            {
                // A field still holding null stops the whole load with an exception instead of
                // being skipped.
                if (field.GetValue(this) is not Parameter para)
                    throw new ArgumentNullException(nameof(para));

                // The key comes from the parameter object's class, not from the constructor
                // argument's attribute. A parameter whose type lacks the attribute is therefore
                // neither loaded nor saved.
                var attrLibKey = para.GetType().GetCustomAttribute<AtLibraryKeyAttribute>();
                if (attrLibKey is null)
                    continue;

                var valueText = store.Load(attrLibKey.Value);

                if (valueText is not null)
                {
                    para.Values[0].Value = valueText;
                }

                // Host clock parameters whose DateTimeType is exactly "CurrnetHost" are refreshed
                // from the local clock after loading. Their indices 1 to 5 then show the current
                // time rather than stored values, and Values[0] keeps the loaded text.
                if (field.GetValue(this) is DateTimeParameter dtPar && dtPar.DateTimeType == "CurrnetHost")
                {
                    DateTimeCurrentHost(dtPar);
                }
            }
        }

        /// <summary>
        /// Writes Values[0] of each keyed parameter as text. A null anywhere in the chain is saved
        /// as an empty string, and a later Load then restores "" because only null is skipped
        /// there.
        /// </summary>
        public override void Save(IKeyValueStore store)
        {
            var fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)));
            foreach (var field in fields)
            {
                if (field.GetValue(this) is not Parameter para)
                    throw new ArgumentNullException(nameof(para));

                var attrLibKey = para.GetType().GetCustomAttribute<AtLibraryKeyAttribute>();
                if (attrLibKey is null)
                    continue;

                store.Save(attrLibKey.Value, para?.Values?[0]?.Value?.ToString() ?? "");
            }
        }

        /// <summary>
        /// READ fills the clock group and then each enabled parameter that carries a meta key from
        /// session state. RUN invokes the selected commands in list order, and any other action
        /// throws.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var session = context.Session;
            var action = context.Action;
            if (action == Actions.READ)
            {
                #region ReadGroupDateTime

                var dateTimeHost = _DATE_TIME_HOST;
                var dateTimeDevice = _DATE_TIME_DEVICE;
                var dateTimeDelta = _DATE_TIME_DELTA;
                try
                {
                    // A null state reading is treated as a failure and reaches the catch below.
                    // The text must also parse as a DateTimeOffset, otherwise Parse throws into
                    // the same catch.
                    var deviceDtString = await session.ReadState("ST_DEVICE_TIME") ?? throw new Exception("Fail to read device time");
                    var devDt = DateTimeOffset.Parse(deviceDtString);

                    // Takes the first system time zone whose base offset equals the device offset.
                    // If none matches, the caption is built from the offset, so +03:00 gives "UTC
                    // (03:00:00)". Because BaseUtcOffset ignores daylight saving, a device
                    // reporting a summer offset may match a different zone or none.
                    var tzInfoByOffset = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(z => z.BaseUtcOffset == devDt.Offset);

                    dateTimeDevice.Values[1].Value = tzInfoByOffset is null ? $"UTC ({devDt.Offset})" : tzInfoByOffset.DisplayName;
                    dateTimeDevice.Values[2].Value = devDt;
                    dateTimeDevice.Values[3].Value = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetDayName(devDt.DayOfWeek);
                    dateTimeDevice.Values[4].Value = devDt.ToUniversalTime();
                    dateTimeDevice.Values[5].Value = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetDayName(devDt.ToUniversalTime().DayOfWeek);

                    // The host row is refreshed at this moment so that the deltas compare against
                    // the same host instant the row displays.
                    var hostDt = DateTimeCurrentHost(dateTimeHost, cancellationToken);
                    // Values[2] is the wall-clock difference with offsets ignored, and Values[4]
                    // is the UTC difference. Device 12:00:30+03:00 against host 10:00:00+01:00
                    // gives 02:00:30 and 00:00:30.
                    dateTimeDelta.Values[2].Value = TimeSpan.FromSeconds((devDt.DateTime - hostDt.DateTime).TotalSeconds);
                    dateTimeDelta.Values[4].Value = TimeSpan.FromSeconds((devDt.ToUniversalTime() - hostDt.ToUniversalTime()).TotalSeconds);

                    dateTimeDevice.ExecState = ParExecStates.EXECUTED;
                    dateTimeHost.ExecState = ParExecStates.EXECUTED;
                    dateTimeDelta.ExecState = ParExecStates.EXECUTED;
                }
                catch
                {
                    // All three clock rows are marked failed together and the exception
                    // propagates, so the parameter reads below never run.
                    dateTimeDevice.ExecState = ParExecStates.FAILED;
                    dateTimeHost.ExecState = ParExecStates.FAILED;
                    dateTimeDelta.ExecState = ParExecStates.FAILED;
                    throw;
                }
                #endregion ReadGroupDateTime

                // Walks the same reflected fields as Load, so the clock parameters are visited
                // here too and are read again if their type carries the meta key.
                var fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)));
                foreach (var field in fields)
                {
                    // Cancellation ends the loop quietly rather than throwing. Later parameters
                    // keep their previous values and execution states.
                    if (cancellationToken.IsCancellationRequested)
                        break;

                    if (field.GetValue(this) is not Parameter para)
                        throw new ArgumentNullException(nameof(para));

                    // Parameters not in the ENABLED state are skipped and their ExecState is left
                    // unchanged.
                    if (para.State != ParStates.ENABLED)
                        continue;

                    // The state name sent to the session is the value of the AtMeta<string>
                    // attribute with key HES_STATE_KEY on the parameter's runtime type. Types
                    // without that attribute, or with a null value, are skipped.
                    var metaKey = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>().FirstOrDefault(x => x.Key == "HES_STATE_KEY");

                    if (metaKey is null)
                        continue;
                    if (metaKey.Value is null)
                        continue;

                    try
                    {
                        var value = await context.Session.ReadState(metaKey.Value, cancellationToken);
                        // A null Values list marks the parameter failed without throwing. A null
                        // read result is stored as null and still counts as executed.
                        if (para.Values is not null)
                        {
                            para.Values[0].Value = value?.ToString();
                            para.ExecState = ParExecStates.EXECUTED;
                        }
                        else
                            para.ExecState = ParExecStates.FAILED;
                    }
                    catch
                    {
                        // A read exception marks this parameter failed and is rethrown, which
                        // abandons the remaining parameters.
                        para.ExecState = ParExecStates.FAILED;
                        throw;
                    }
                }
            }
            else if (action == Actions.RUN)
            {
                // Only commands in the Selected state run, one at a time, each awaited before the
                // next starts.
                var selected = Commands.Where(x => x.State == AtCommandState.Selected);
                foreach (var command in selected)
                {
                    // Each command type maps to a session function name and its arguments. SetTime
                    // sends the host's local DateTime.Now taken when the command runs, and
                    // CorrectTime sends null arguments. Any other type throws and stops the
                    // remaining commands.
                    var (method, args) = command switch
                    {
                        SetTimeCommand => ("FUNC_SET_TIME", new object[] { DateTime.Now }),
                        CorrectTimeCommand => ("FUNC_CORRECT_TIME", null),
                        _ => throw new Exception("Invalid command"),
                    };
                    await session.Invoke(method, args);
                }
            }
            else
            {
                throw new Exception("Unsupported");
            }
        }

        /// <summary>
        /// Fills Values[1] to Values[5] of a host clock parameter from a single DateTimeOffset.Now
        /// reading, so all five agree, and returns that reading for the delta calculation.
        /// </summary>
        private DateTimeOffset DateTimeCurrentHost(Parameter para, CancellationToken cancellationToken = default)
        {
            var currDtOffset = DateTimeOffset.Now;

            // Stores a TimeZoneInfo object rather than text, chosen as the first system zone that
            // shares the local zone's daylight name. It is null when no zone matches.
            para.Values[1].Value = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(z => z.DaylightName == TimeZoneInfo.Local.DaylightName);
            para.Values[2].Value = currDtOffset.DateTime;
            para.Values[3].Value = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetDayName(currDtOffset.DateTime.DayOfWeek);
            para.Values[4].Value = currDtOffset.ToUniversalTime();
            para.Values[5].Value = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetDayName(currDtOffset.ToUniversalTime().DayOfWeek);

            return currDtOffset;
        }
    }
}
