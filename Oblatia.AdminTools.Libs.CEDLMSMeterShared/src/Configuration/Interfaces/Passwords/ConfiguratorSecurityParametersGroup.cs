/*
 * Reads and writes the configurator security level, the high-level GMAC security policy and three
 * keys on the device, one parameter at a time. Handle runs the parameters in collection order and
 * sends each to an action method picked by its type. The level is handled before the policy, so a
 * write pass changes the level first. The later checks for the policy and the keys then read that
 * level back from the device. The level parameter's ValueUpdated hook and its read path both call
 * EditableSecurityPolicy, which keeps the policy field's Editable flag in step with the chosen
 * level.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.SecureSetup;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.Passwords
{
    public class ConfiguratorSecurityParametersGroup : GroupEx
    {
        private readonly Runtime _runtime;
        private readonly DeviceVersion _version;
        private readonly ICEStringLocalizer _localizer;

        /// <summary>
        /// Typed references to the same objects placed in Parameters. Action methods use them to
        /// reach a sibling parameter, such as the policy value that the level controls.
        /// </summary>
        private readonly ConfiguratorSecurityLevelParameter _configuratorSecurityLevelParameter;
        private readonly ConfiguratorHighLevelSecurityPolicyParameter _highLevelGmacSecurityPolicyParameter;
        private readonly AuthenticationKeyParameter _authenticationKeyParameter;
        private readonly EncriptionKeyParameter _encriptionKeyParameter;
        private readonly MasterKeyParameter _masterKeyParameter;

        /// <summary>
        /// Kept in a field so the delegate lives as long as the group. It is attached to the level
        /// parameter's first value in the constructor.
        /// </summary>
        private ParameterValueUpdatedDelegate _securityPolicyUpdated;

        public ConfiguratorSecurityParametersGroup(Runtime runtime,
            ICEStringLocalizer localizer,
            DeviceVersion version,
            ConfiguratorSecurityLevelParameter configuratorSecurityLevelParameter,
            ConfiguratorHighLevelSecurityPolicyParameter highLevelGmacSecurityPolicyParameter,
            AuthenticationKeyParameter authenticationKeyParameter,
            EncriptionKeyParameter encriptionKeyParameter,
            MasterKeyParameter masterKeyParameter)
        {
            _runtime = runtime;
            _version = version;
            _localizer = localizer;

            Caption = localizer["AT_PASSWORDS_PAGE_GROUP_CONFIGURATOR_SECURITY"];

            ShowTable = true;
            Visible = true;
            Editable = true;

            // The second argument carries the level value that was just edited. It is passed to
            // EditableSecurityPolicy together with the policy's first value, which toggles whether
            // the policy can be edited.
            _securityPolicyUpdated = (RefreshView, Value) => { EditableSecurityPolicy(highLevelGmacSecurityPolicyParameter.Values[0], Value.Value); };
            // This is an assignment, not +=, so any handler already set on this value is replaced
            // by this one.
            configuratorSecurityLevelParameter.Values[0].ValueUpdated = _securityPolicyUpdated;

            // The order here is the order Handle works in. The level comes before the policy, so
            // on Read the policy's Editable flag is set before the policy itself is read. On Write
            // the new level reaches the device before the policy write checks it.
            Parameters = new ObservableCollection<Parameter>
            {
                configuratorSecurityLevelParameter,
                highLevelGmacSecurityPolicyParameter,
                authenticationKeyParameter,
                encriptionKeyParameter,
                masterKeyParameter
            };

            _configuratorSecurityLevelParameter = configuratorSecurityLevelParameter;
            _highLevelGmacSecurityPolicyParameter = highLevelGmacSecurityPolicyParameter;
            _encriptionKeyParameter = encriptionKeyParameter;
            _authenticationKeyParameter = authenticationKeyParameter;
            _masterKeyParameter = masterKeyParameter;

            // Gives each parameter a back-reference to the group that owns it.
            foreach (var para in Parameters)
            {
                para.GroupObj = this;
            }
        }

        /// <summary>
        /// Parameters are skipped if they are null, have no state key, or are not Active. Any
        /// exception other than cancellation marks the parameter failed and is rethrown, which ends
        /// the loop and leaves the remaining parameters unprocessed.
        /// </summary>
        public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
        {
            foreach (var para in Parameters)
            {
                if (para == null)
                    continue;

                try
                {
                    var key = CommonMethods.GetParameterKey(para);
                    if (key == null)
                        continue;

                    if (para.State != ParameterState.Active)
                        continue;

                    // Type checks send each parameter to its action method. After a match,
                    // continue skips the fallback below.
                    if (para is ConfiguratorHighLevelSecurityPolicyParameter)
                    {
                        await HighLevelGmacSecurityPolicyAction(key, para, context, cancellationToken);
                        continue;
                    }

                    if (para is ConfiguratorSecurityLevelParameter)
                    {
                        await ConfiguratorSecurityLevelAction(key, para, context, cancellationToken);
                        continue;
                    }

                    if (para is AuthenticationKeyParameter or EncriptionKeyParameter or MasterKeyParameter)
                    {
                        await KeysAction(key, para, context, cancellationToken);
                        continue;
                    }

                    // An active parameter of any type not matched above is marked failed without
                    // any exchange.
                    para.SetExecutionResultState(false);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is passed on as is, without changing the parameter's state.
                    throw;
                }
                catch (Exception)
                {
                    para.SetExecutionResultState(false);
                    throw;
                }
            }
        }

        /// <summary>
        /// On Read, the device returns a state string. It is parsed as
        /// HighGmacLevelSecurePolicyDTO, and the enum's numeric value is stored in the first value.
        /// On Write, the value is sent only when the device's current level is at least 1 and the
        /// requested policy is at least 2. Any other DeviceActionType does nothing.
        /// </summary>
        private async Task HighLevelGmacSecurityPolicyAction(string meta, Parameter para, PageExchangeContext context, CancellationToken cancellationToken)
        {
            switch (context.DeviceActionType)
            {
                case DeviceActionType.Read:
                    try
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        var state = await context.Session.ReadState(meta, cancellationToken);
                        if (System.Enum.TryParse(state, out HighGmacLevelSecurePolicyDTO policy))
                        {
                            // Stored as an int, so the write path later turns it back into a
                            // string of digits before parsing it.
                            para.Values[0].Value = (int)policy; 
                            para.ExecState = ParameterExecutionState.Success;
                        }
                        else
                        {
                            para.ExecState = ParameterExecutionState.Error;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch
                    { 
                        para.ExecState = ParameterExecutionState.Error;
                        throw;
                    }
                    
                    break;
                case DeviceActionType.Write:
                    try
                    {
                        // Сначала проверяем текущий уровень доступа устройства
                        var currentSecurityLevelState = await context.Session.ReadState("ST_CONFIGURATOR_SECURITY_LEVEL", cancellationToken);
                        // If the level text does not parse, nothing is written and ExecState is
                        // left unchanged.
                        if (Enum.TryParse(currentSecurityLevelState, out ConfiguratorSecureLevelDTO securityCareless))
                        {
                            // A level of 0 blocks the policy write. The error is logged using the
                            // policy parameter's caption.
                            if ((int)securityCareless < 1)
                            {
                                _runtime.LogError(string.Format(_localizer[Resources.Log_OperationNotAvailableAtAuthLevel], _highLevelGmacSecurityPolicyParameter.Caption));
                                para.ExecState = ParameterExecutionState.Error;
                                break;
                            }

                            // Проверяем, не пытаемся ли мы перейти на уровень безопасности ниже минимально допустимого
                            var securityPolicyValue = para.Values[0].Value;
                            // The stored value goes through ToString and is parsed again. For
                            // example, a stored 3 becomes "3" and parses to the enum member whose
                            // value is 3.
                            if (securityPolicyValue != null && System.Enum.TryParse(securityPolicyValue.ToString(), out HighGmacLevelSecurePolicyDTO securityPolicy))
                            {
                                // The policy may not be lowered below 2. Values 0 and 1 are
                                // refused with a warning and no device write; a value of 2 or more
                                // continues.
                                if ((int)securityPolicy < 2) 
                                { 
                                    _runtime.LogWarning(_localizer["Log_GmacSecureForbiddenToLowered"]);
                                    para.ExecState = ParameterExecutionState.Error;
                                    break;
                                }

                                // The enum name is sent to the device, not the number.
                                var str = securityPolicy.ToString();
                                
                                cancellationToken.ThrowIfCancellationRequested();
                                var isSuccess = await context.Session.WriteState(meta, str, cancellationToken);
                                para.ExecState = isSuccess ? ParameterExecutionState.Success : ParameterExecutionState.Error;
                                if (isSuccess)
                                {
                                    // After a successful write, a warning tells the user to
                                    // authenticate again.
                                    _runtime.LogWarning(string.Format(_localizer[Resources.Log_NeedToAuthAgain], para.Caption));
                                }
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch 
                    {
                        para.ExecState = ParameterExecutionState.Error;
                        throw;
                    }
                    
                    break;
            }
        }

        /// <summary>
        /// On Read, the level text is parsed into ConfiguratorSecureLevelDTO and stored as an int.
        /// On Write, the stored value is sent as the enum name. In both cases a successful exchange
        /// logs nothing on Read and logs a re-authentication warning on Write.
        /// </summary>
        private async Task ConfiguratorSecurityLevelAction(string meta, Parameter para, PageExchangeContext context, CancellationToken cancellationToken)
        {
            switch (context.DeviceActionType)
            {
                case DeviceActionType.Read:
                    try
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        var state = await context.Session.ReadState(meta, cancellationToken);
                        if (System.Enum.TryParse(state, out ConfiguratorSecureLevelDTO securityLevel))
                        {
                            para.Values[0].Value = (int)securityLevel;
                            para.SetExecutionResultState(true);
                        }
                        else
                        {
                            para.SetExecutionResultState(false);
                        }
                        // This runs whether or not the parse succeeded. On failure, the policy's
                        // Editable flag follows whatever value was already stored.
                        EditableSecurityPolicy(_highLevelGmacSecurityPolicyParameter.Values[0], para.Values[0].Value);
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch (Exception)
                    {
                        para.SetExecutionResultState(false);
                        throw;
                    }

                    break;
                case DeviceActionType.Write:
                    try
                    {
                        var value = para.Values[0].Value;
                        // A null or undefined value skips the write and leaves the execution state
                        // as it was.
                        if (value != null && Enum.IsDefined(typeof(ConfiguratorSecureLevelDTO), value))
                        {
                            var securityLevel = (ConfiguratorSecureLevelDTO)value!;
                            cancellationToken.ThrowIfCancellationRequested();
                            var isSuccess = await context.Session.WriteState(meta, securityLevel.ToString(), cancellationToken);
                            para.SetExecutionResultState(isSuccess);
                            if (isSuccess)
                            {
                                // After a successful level change, a warning asks the user to
                                // authenticate again.
                                _runtime.LogWarning(string.Format(_localizer[Resources.Log_NeedToAuthAgain], para.Caption));
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch (Exception)
                    {
                        para.SetExecutionResultState(false);
                        throw;
                    }
                    break;
            }
        }

        /// <summary>
        /// Used for the authentication, encryption and master keys, and only on Write. Reading does
        /// nothing, so key values are never loaded from the device.
        /// </summary>
        private async Task KeysAction(string meta, Parameter para, PageExchangeContext context, CancellationToken cancellationToken)
        {
            if (context.DeviceActionType != DeviceActionType.Write)
                return;

            // This read sits outside the try block. If it throws, Handle's catch marks the
            // parameter failed.
            var state = await context.Session.ReadState("ST_CONFIGURATOR_SECURITY_LEVEL", cancellationToken);
            // If the level does not parse, the level check is skipped and the key write goes
            // ahead.
            if (System.Enum.TryParse(state, out ConfiguratorSecureLevelDTO securityCareless))
            {
                if ((int)securityCareless < 1)
                {
                    _runtime.LogError(string.Format(_localizer[Resources.Log_OperationNotAvailableAtAuthLevel],
                            para.Caption));
                    para.SetExecutionResultState(false);
                    return;
                }
            }

            var value = para.Values[0].Value as string;
            // A key must be a string of exactly 16 characters. Null, whitespace or any other
            // length fails without a device write.
            if (string.IsNullOrWhiteSpace(value) || value.Length != 16)
            {
                para.SetExecutionResultState(false);
                return;
            }

            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                var isSuccess = await context.Session.WriteState(meta, value, cancellationToken);
                para.SetExecutionResultState(isSuccess);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                para.SetExecutionResultState(false);
                throw;
            }
        }

        /// <summary>
        /// Makes the policy editable only when the level parses to ConfigurationPlusMonitoring. A
        /// null or unparsable level leaves Editable as it was.
        /// </summary>
        private void EditableSecurityPolicy(ParameterValue parameterForChanged, object valueFromOtherControl)
        {
            if (Enum.TryParse(valueFromOtherControl?.ToString(),
                    out ConfiguratorSecureLevelDTO securityCareless))
            {
                // Any other parsed level makes the policy read-only.
                parameterForChanged.Editable = securityCareless == ConfiguratorSecureLevelDTO.ConfigurationPlusMonitoring;
            }
        }
    }
}
