/*
 * Builds a configuration page that shows four connected-meter and duration parameters in one
 * editable group, stores their values in a key-value store, and reads them from or writes them to
 * the device. The constructor drops from the group any parameter whose class is tagged for other
 * device versions. Load, Save and Exchange each find the parameters by reflecting over this
 * class's private Parameter fields. They take their keys from attributes on each parameter's
 * class: the library key for the store and the HES state key for the device. Exchange logs into
 * the session first, handles each parameter in field order, and after a write commits once at the
 * end if any write succeeded.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE901.Pages.Confiugration.General
{
    [AtNode("AT_LIB_NODE_CONFIGURATION", TreeNodesType.Show)]
    [AtLibraryKey("AT_LIB_NODE_GENERAL_PAGE")]
    public class GeneralPage : Page
    {
        /// <summary>
        /// Its Symbol is compared with each parameter class's version attributes to decide which
        /// parameters stay in the group.
        /// </summary>
        private readonly DeviceVersion _deviceVersion;

        /// <summary>
        /// Load, Save and Exchange find these four by reflection over private instance fields, so
        /// any new private Parameter field on this class is also loaded, saved and exchanged.
        /// </summary>
        private readonly Parameter _CE901_CONNECTED_METER_ADDRESS_PARAMETER;
        private readonly Parameter _CE901_CONNECTED_METER_PASSWORD_PARAMETER;
        private readonly Parameter _CE901_DURATION_OF_DEVICE_OPERATION_PARAMETER;
        private readonly Parameter _CE901_DURATION_OF_OPERATION_OF_LCD_BACKLIGHT_PARAMETER;
        /// <summary>
        /// Used only to log write and validation errors.
        /// </summary>
        private Runtime _runtime;

        public GeneralPage(
            DeviceVersion deviceVersion,
            [AtLibraryKey("CE901_CONNECTED_METER_ADDRESS_PARAMETER")] Parameter CE901_CONNECTED_METER_ADDRESS_PARAMETER,
            [AtLibraryKey("CE901_CONNECTED_METER_PASSWORD_PARAMETER")] Parameter CE901_CONNECTED_METER_PASSWORD_PARAMETER,
            [AtLibraryKey("CE901_DURATION_OF_DEVICE_OPERATION_PARAMETER")] Parameter CE901_DURATION_OF_DEVICE_OPERATION_PARAMETER,
            [AtLibraryKey("CE901_DURATION_OF_OPERATION_OF_LCD_BACKLIGHT_PARAMETER")] Parameter CE901_DURATION_OF_OPERATION_OF_LCD_BACKLIGHT_PARAMETER,
            Runtime runtime)
        {
            _deviceVersion = deviceVersion;
            _CE901_CONNECTED_METER_ADDRESS_PARAMETER = CE901_CONNECTED_METER_ADDRESS_PARAMETER;
            _CE901_CONNECTED_METER_PASSWORD_PARAMETER = CE901_CONNECTED_METER_PASSWORD_PARAMETER;
            _CE901_DURATION_OF_DEVICE_OPERATION_PARAMETER = CE901_DURATION_OF_DEVICE_OPERATION_PARAMETER;
            _CE901_DURATION_OF_OPERATION_OF_LCD_BACKLIGHT_PARAMETER = CE901_DURATION_OF_OPERATION_OF_LCD_BACKLIGHT_PARAMETER;
            _runtime = runtime;
            // The page itself is not editable; editing is enabled on the group below.
            Editable = false;
            Groups = new ObservableCollection<Group>
            {
                new Group
                {
                    Caption = Main.GetString("CE901_LIB_NODE_CONFIGURATION_GENERAL"),
                    Symbol = "GENERAL_PAGE_CONFIGURATION_GENERAL_GROUP",
                    Editable = true,
                    CheckBoxShow = true,
                    Parameters = new ObservableCollection<Parameter>
                    {
                        CE901_CONNECTED_METER_ADDRESS_PARAMETER,
                        CE901_CONNECTED_METER_PASSWORD_PARAMETER,
                        CE901_DURATION_OF_DEVICE_OPERATION_PARAMETER,
                        CE901_DURATION_OF_OPERATION_OF_LCD_BACKLIGHT_PARAMETER
                    }
                }
            };

            // Removal only affects the group's list; the fields still hold all four parameters,
            // and Load, Save and Exchange work from the fields.
            foreach (Group group in Groups)
            {
                // ToList copies the matches first, because removing from the collection while the
                // Where query is still enumerating it would invalidate that enumeration.
                foreach (Parameter para in group.Parameters.Where(p => !IsParameterValidForVersion(p)).ToList())
                {
                    group.Parameters.Remove(para);
                }
            }
        }
        /// <summary>
        /// A parameter class with no AtDeviceVersion attribute fits every version; otherwise one of
        /// its attribute values must equal the device version's Symbol, e.g. a class tagged with
        /// two versions is kept for either of them and dropped for a third.
        /// </summary>
        private bool IsParameterValidForVersion(Parameter para)
        {
            var attributes = para.GetType().GetCustomAttributes<AtDeviceVersionAttribute>();
            if (!attributes.Any()) return true;
            return attributes.Any(v => v.Value == _deviceVersion.Symbol);
        }

        public override void Load(IKeyValueStore store)
        {
            // Only fields whose declared type is Parameter or a subtype are taken; a null one
            // stops the load with ArgumentNullException.
            FieldInfo[] fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (FieldInfo fi in fields.Where(x => x.FieldType.IsAssignableTo(typeof(Parameter))))
            {
                Parameter para = fi.GetValue(this) as Parameter;

                if (para == null)
                {
                    throw new ArgumentNullException("para");
                }

                // The store key comes from the parameter's class, e.g.
                // ConnectedMeterAddressParameter carries CE901_CONNECTED_METER_ADDRESS_PARAMETER;
                // a parameter class without the attribute is skipped.
                var attribute = para.GetType().GetCustomAttribute<AtLibraryKeyAttribute>();

                if (attribute != null)
                {
                    var key = store.Load(attribute.Value);

                    // A null result leaves the current value in place; any non-null string,
                    // including an empty one, replaces the first value.
                    if (key != null)
                    {
                        (para.Values)[0].Value = key;
                    }
                }
            }
        }

        public override void Save(IKeyValueStore store)
        {

            // Uses the same field selection and attribute keys as Load, so a saved value is read
            // back under the same key.
            FieldInfo[] fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (FieldInfo fieldInfo in fields.Where(x => x.FieldType.IsAssignableTo(typeof(Parameter))))
            {
                Parameter para = fieldInfo.GetValue(this) as Parameter;
                ArgumentNullException.ThrowIfNull(para, "para");

                var attribute = para.GetType().GetCustomAttribute<AtLibraryKeyAttribute>();

                if (attribute != null)
                {
                    // A null value list or a null value is saved as an empty string, so a duration
                    // that was never set is stored as empty text rather than being left out.
                    store.Save(attribute.Value, para?.Values?[0].Value?.ToString() ?? "");
                }
            }
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            IDeviceSession session = context.Session;
            DeviceActionType action = context.DeviceActionType;
            var fields = GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                                  .Where(fi => fi.FieldType.IsAssignableTo(typeof(Parameter)));

            // Login comes before any read or write and runs even when no parameter ends up being
            // exchanged.
            await session.Invoke("FUNC_LOGIN_TO_SESSION", cancellationToken);

            // Decides whether the apply call after the loop is needed.
            bool hasSuccessfulWrites = false;

            foreach (FieldInfo fi in fields)
            {
                // Cancellation ends the loop without throwing; writes already made still lead to
                // the apply call below.
                if (cancellationToken.IsCancellationRequested)
                    break;

                var para = fi.GetValue(this) as Parameter;
                ArgumentNullException.ThrowIfNull(para, nameof(para));

                // Only parameters whose State is Read take part; the parameter classes on this
                // page start as Unknown.
                if (para.State != ParameterState.Read)
                    continue;

                // The HES_STATE_KEY meta attribute names the device state, e.g.
                // ST_CONNECTED_METER_ADDRESS; parameters without it are skipped.
                var stateKeyAttr = para.GetType()
                                       .GetCustomAttributes<AtMetaAttribute<string>>()
                                       .FirstOrDefault(x => x.Key == "HES_STATE_KEY");

                if (stateKeyAttr?.Value == null)
                    continue;

                try
                {
                    switch (action)
                    {
                        case DeviceActionType.Read:
                            string? readResult = await session.ReadState(stateKeyAttr.Value, cancellationToken);

                            // A null read result or a null value list marks the parameter Failed
                            // and keeps its old value.
                            if (para.Values != null && readResult != null)
                            {
                                para.Values[0].Value = readResult.ToString();
                                para.ExecState = ParameterExecutionState.Successful;
                            }
                            else
                            {
                                para.ExecState = ParameterExecutionState.Failed;
                            }
                            break;

                        case DeviceActionType.Write:
                            var valueObj = para.Values?[0].Value;

                            // Null, empty and whitespace-only values are each rejected with the
                            // same logged error before anything is sent.
                            if (valueObj == null)
                            {
                                _runtime.LogError(string.Format(Main.GetString("CE901_ERROR_WRITE_EMPTY"), para.Caption));
                                para.ExecState = ParameterExecutionState.Failed;
                                break;
                            }

                            string valueStr = valueObj.ToString()!;
                            if (string.IsNullOrWhiteSpace(valueStr))
                            {
                                _runtime.LogError(string.Format(Main.GetString("CE901_ERROR_WRITE_EMPTY"), para.Caption));
                                para.ExecState = ParameterExecutionState.Failed;
                                break;
                            }

                            // Trimming comes before padding and validation, so " 12 " is treated
                            // as "12". Padding never shortens, so a digit string longer than
                            // IDPAS_LENGTH stays too long and fails validation.
                            string trimmedValue = valueStr.Trim();
                            // The address editor holds a number: the meter takes it with its leading zeros.
                            if (para.Symbol == "CE901_CONNECTED_METER_ADDRESS_PARAMETER" && trimmedValue.All(char.IsDigit))
                                trimmedValue = trimmedValue.PadLeft(Common.DeviceConstants.IDPAS_LENGTH, '0');

                            // A value that fails validation is never written; the validator logs
                            // the reason.
                            if (!ValidateParameterForWrite(para, trimmedValue))
                            {
                                para.ExecState = ParameterExecutionState.Failed;
                                break;
                            }

                            bool writeSuccess = await session.WriteState(
                                stateKeyAttr.Value,
                                trimmedValue,
                                cancellationToken
                            );

                            para.ExecState = writeSuccess
                                ? ParameterExecutionState.Successful
                                : ParameterExecutionState.Failed;

                            // One success is enough to trigger apply, even if other parameters
                            // failed.
                            if (writeSuccess)
                            {
                                hasSuccessfulWrites = true;
                            }

                            break;
                    }
                }
                catch
                {
                    // The failing parameter is marked before the exception propagates, which skips
                    // the remaining parameters and the apply step.
                    para.ExecState = ParameterExecutionState.Failed;
                    throw;
                }
            }

            // The apply step runs once, after all writes, and only if at least one succeeded;
            // reads never apply.
            if (action == DeviceActionType.Write && hasSuccessfulWrites)
            {
                await session.Invoke("FUNC_WRITE_APPLY", cancellationToken);
            }
        }

        /// <summary>
        /// Checks exact length and digits for the address and the password only; the durations pass
        /// with any non-empty text here, their ranges being set only by their editors.
        /// </summary>
        private bool ValidateParameterForWrite(Parameter para, string value)
        {
            // Exchange already rejects blank values before calling this.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // A null Symbol matches neither rule, so the value is accepted.
            string symbol = para.Symbol ?? string.Empty;

            if (symbol == "CE901_CONNECTED_METER_ADDRESS_PARAMETER")
            {
                // char.IsDigit accepts any Unicode decimal digit, not only 0 to 9; the logged
                // message receives the caption and the required length.
                bool valid = value.Length == Common.DeviceConstants.IDPAS_LENGTH && value.All(char.IsDigit);
                if (!valid)
                {
                    _runtime.LogError(string.Format(Main.GetString("CE901_ERROR_WRITE_INVALID_VALUE"), para.Caption, Common.DeviceConstants.IDPAS_LENGTH));
                }
                return valid;
            }

            if (symbol == "CE901_CONNECTED_METER_PASSWORD_PARAMETER")
            {
                bool valid = value.Length == Common.DeviceConstants.CONPS_LENGTH && value.All(char.IsDigit);
                if (!valid)
                {
                    _runtime.LogError(string.Format(Main.GetString("CE901_ERROR_WRITE_INVALID_VALUE"), para.Caption, Common.DeviceConstants.CONPS_LENGTH));
                }
                return valid;
            }

            return true;
        }
    }
}
