/*
 * Builds the technical configuration page and exchanges five parameters with the device through
 * the session's ReadState and WriteState calls, which are keyed by state symbols. Exchange takes
 * the parameters in a fixed order and handles each one only when its State is On. It converts
 * between the device's strings and the editor values. The three ratio-related parameters go
 * through the generic KtrExchanger helper. Any exception marks the current parameter Fail and is
 * rethrown, so the parameters later in the order are not exchanged.
 */
using System.Text.Json;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Exchange.ProfileConfiguration;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Confiugration.Other;

/// <summary>
/// Страница "Др." параметров
/// </summary>
[AtLibraryKey("AT_OTHER_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_OTHER", NodesTypes.Tech)]
public class OtherPage : Page
{
    /// <summary>
    /// These parameters are injected by library key. Exchange reads and writes their first value
    /// and sets their ExecState.
    /// </summary>
    private readonly Parameter _PROFILE_CONFIG_INTERVAL;
    private readonly Parameter _PROFILE_CONFIGURATION;
    private readonly Parameter _DEVICE_USING_KTR;
    private readonly Parameter _DEVICE_KTN;
    private readonly Parameter _DEVICE_KTT;
    /// <summary>
    /// Used only to log a failed write of the profile configuration.
    /// </summary>
    private Runtime _runtime;

    /// <summary>
    /// Конструктор страницы "Коэффициенты и открепления профильных групп"
    /// </summary>
    public OtherPage(
        Runtime runtime,
        DeviceVersion version,
        [AtLibraryKey("AT_PROFILE_CONFIG_INTERVAL")]
        Parameter PROFILE_CONFIG_INTERVAL,
        [AtLibraryKey("AT_PROFILE_CONFIGURATION")]
        Parameter PROFILE_CONFIGURATION,
        [AtLibraryKey("AT_DEVICE_USING_KTR")]
        Parameter DEVICE_USING_KTR,
        [AtLibraryKey("AT_DEVICE_KTN")]
        Parameter DEVICE_KTN,
        [AtLibraryKey("AT_DEVICE_KTT")]
        Parameter DEVICE_KTT
    )
    {
        Editable = true;

        // Only three parameters appear in groups. KTN and KTT are kept in fields for Exchange but
        // belong to no group here.
        Groups = [
            new Group
            {
                Caption = Main.GetString("AT_PROFILE_CONFIGURATION_GROUP"),
                Editable = true,
                Visible = true,
                Parameters = [PROFILE_CONFIG_INTERVAL, PROFILE_CONFIGURATION]
            },
            new Group
            {
                Caption = Main.GetString("AT_DEVICE_KTR"),
                Editable = true,
                Visible = true,
                Parameters = [DEVICE_USING_KTR]
            },
        ];


        _PROFILE_CONFIG_INTERVAL = PROFILE_CONFIG_INTERVAL;
        _PROFILE_CONFIGURATION = PROFILE_CONFIGURATION;
        _DEVICE_USING_KTR = DEVICE_USING_KTR;
        _DEVICE_KTN = DEVICE_KTN;
        _DEVICE_KTT = DEVICE_KTT;
        _runtime = runtime;
    }

    /// <inheritdoc cref="Page.Exchange(PageExchangeContext, CancellationToken)"/>>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Each block runs only when the parameter is On. An Off parameter keeps both its value and
        // its ExecState.
        if (_PROFILE_CONFIG_INTERVAL.State == ParStates.On)
        {
            // Checked before each parameter, so a cancelled run stops between device calls.
            cancellationToken.ThrowIfCancellationRequested();
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        var profileAv = await context.Session
                            .ReadState("ST_PROFILE_AVERAGING_INTERVAL", cancellationToken);
                        // The device's text is parsed into ProfileAveragingInterval, and the
                        // stored value is the enum's integer. Unparsable text sets Fail without
                        // throwing.
                        if (Enum.TryParse<ProfileAveragingInterval>(profileAv, out var res))
                        {
                            _PROFILE_CONFIG_INTERVAL.Values[0].Value = ((int)res);
                            _PROFILE_CONFIG_INTERVAL.ExecState = ParExecStates.Success;
                        }
                        else _PROFILE_CONFIG_INTERVAL.ExecState = ParExecStates.Fail;
                    }
                    catch
                    {
                        _PROFILE_CONFIG_INTERVAL.ExecState = ParExecStates.Fail;
                        // Rethrowing after setting Fail aborts the remaining parameters in
                        // Exchange.
                        throw;
                    }

                    break;
                case Actions.Write:
                    try
                    {
                        var profileConfigInterval = _PROFILE_CONFIG_INTERVAL.Values[0].Value;

                        // A null or undefined value writes nothing and leaves ExecState as it was.
                        if (profileConfigInterval != null &&
                            Enum.IsDefined(typeof(ProfileAveragingInterval), profileConfigInterval))
                        {
                            var writeValue = (ProfileAveragingInterval)profileConfigInterval;
                            // The device receives the enum member's name from ToString, not its
                            // number.
                            var setProfConfigInt = await context.Session
                                .WriteState("ST_PROFILE_AVERAGING_INTERVAL", writeValue.ToString(), cancellationToken);
                            _PROFILE_CONFIG_INTERVAL.ExecState = setProfConfigInt
                                ? ParExecStates.Success
                                : ParExecStates.Fail;
                        }
                    }
                    catch
                    {
                        _PROFILE_CONFIG_INTERVAL.ExecState = ParExecStates.Fail;
                        throw;
                    }

                    break;
            }
        }

        if (_PROFILE_CONFIGURATION.State == ParStates.On)
        {
            cancellationToken.ThrowIfCancellationRequested();
            switch (context.Action)
            {
                case Actions.Read:
                    try
                    {
                        var result = await context.Session.ReadState("ST_PROFILE_CONFIGURATION", cancellationToken);

                        // A null reply leaves ExecState unchanged, whereas KtrExchanger marks it
                        // Fail.
                        if (result != null)
                        {
                            var profileConfiguration = JsonSerializer.Deserialize<string[]>(result);
                            if (profileConfiguration != null)
                            {
                                // Stripping "PHT_" and parsing case-insensitively turns "PHT_WRI"
                                // into Capture.Wri. An unknown name makes Enum.Parse throw, which
                                // ends as Fail plus a rethrow. The value becomes an object[] of
                                // boxed Capture members, which the write branch accepts back.
                                _PROFILE_CONFIGURATION.Values[0].Value = profileConfiguration.Select(
                                    x => (object)Enum.Parse<Capture>(x.Replace("PHT_", ""), true)
                                ).ToArray();
                                _PROFILE_CONFIGURATION.ExecState = ParExecStates.Success;
                            }
                            else _PROFILE_CONFIGURATION.ExecState = ParExecStates.Fail;
                        }
                    }
                    catch
                    {
                        _PROFILE_CONFIGURATION.ExecState = ParExecStates.Fail;
                        throw;
                    }

                    break;
                case Actions.Write:
                    try
                    {
                        // Only an object[] value is written. Anything else, including null, writes
                        // nothing.
                        if (_PROFILE_CONFIGURATION.Values[0].Value is object[] value)
                        {
                            // Each element is treated as an integer Capture value: 2 gives
                            // "PHT_Wri", and a number with no member gives its digits, so 9 gives
                            // "PHT_9". Select is lazy, so conversion errors surface inside
                            // Serialize and land in the catch.
                            var profileConfiguration = value.Select(s => "PHT_" +
                                ((Capture)Convert.ToInt32(s)).ToString()
                            );

                            if (profileConfiguration != null)
                            {
                                // Sent as a JSON string array, the same shape the read branch
                                // parses.
                                var profileConfigRes = await context.Session.WriteState("ST_PROFILE_CONFIGURATION",
                                    JsonSerializer.Serialize(profileConfiguration), cancellationToken);
                                _PROFILE_CONFIGURATION.ExecState = profileConfigRes
                                    ? ParExecStates.Success
                                    : ParExecStates.Fail;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // This is the only branch that logs its failure, formatting the localized
                        // message with the parameter caption and the exception text.
                        _runtime.LogError(string.Format(Main.GetString(Resources.Log_WriteError),
                            _PROFILE_CONFIGURATION.Caption, e.Message));
                        _PROFILE_CONFIGURATION.ExecState = ParExecStates.Fail;
                        throw;
                    }

                    break;
            }
        }

        //Итоговый коэффициент трансформации
        await KtrExchanger<bool>(context, "ST_ENERGY_ACCOUNTING_SETTINGS_TRANSFORMATION_COEFFICIENTS",
            _DEVICE_USING_KTR, cancellationToken);

        //Коэффициент трансформации тока
        await KtrExchanger<ushort>(context, "ST_CURRENT_TRANSFORMATION_RATIO", _DEVICE_KTT, cancellationToken, false);

        //Коэффициент трансформации напряжения
        await KtrExchanger<ushort>(context, "ST_VOLTAGE_TRANSFORMATION_RATIO", _DEVICE_KTN, cancellationToken, false);
    }

    #region Private

    /// <summary>
    /// Handles reading and writing for a single-value parameter whose device state is text
    /// convertible to T. When canWrite is false, Write does nothing; Exchange uses this for the two
    /// ratio values.
    /// </summary>
    private async Task KtrExchanger<T>(PageExchangeContext context, string stateSymbol, Parameter parameter,
        CancellationToken cancellationToken, bool canWrite = true)
    {
        // ReSharper disable once ConvertIfStatementToSwitchStatement
        if (parameter.State != ParStates.On)
            return;

        cancellationToken.ThrowIfCancellationRequested();
        switch (context.Action)
        {
            case Actions.Read:
                try
                {
                    var result = await context.Session.ReadState(stateSymbol, cancellationToken);

                    // Here a null reply counts as a failure.
                    if (result != null)
                    {
                        // ChangeType parses the text with T's parser: "True" becomes true for bool
                        // and "100" becomes 100 for ushort. Text that is out of range or not in
                        // the right format throws, which ends as Fail plus a rethrow.
                        var profileConfiguration = Convert.ChangeType(result, typeof(T));
                        if (profileConfiguration != null)
                        {
                            parameter.Values[0].Value = typeof(T) == typeof(bool)
                                ? Convert.ToBoolean(profileConfiguration)
                                : profileConfiguration;
                            parameter.ExecState = ParExecStates.Success;
                        }
                        else parameter.ExecState = ParExecStates.Fail;
                    }
                    else parameter.ExecState = ParExecStates.Fail;
                }
                catch
                {
                    parameter.ExecState = ParExecStates.Fail;
                    throw;
                }

                break;
            case Actions.Write:

                // This returns before the try, so ExecState keeps its previous value.
                if (!canWrite)
                    return;

                try
                {
                    // A null value writes nothing and sets no state.
                    if (parameter.Values[0].Value is object value)
                    {
                        // The value is first converted to T, so 300 becomes "300" for ushort and
                        // true becomes "True" for bool. A value that doesn't fit T throws.
                        var profileConfiguration = Convert.ChangeType(value, typeof(T))?.ToString();

                        if (profileConfiguration != null)
                        {
                            var profileConfigRes = await context.Session.WriteState(stateSymbol,
                                profileConfiguration, cancellationToken);
                            parameter.ExecState = profileConfigRes
                                ? ParExecStates.Success
                                : ParExecStates.Fail;
                        }
                        else parameter.ExecState = ParExecStates.Fail;
                    }
                }
                catch
                {
                    parameter.ExecState = ParExecStates.Fail;
                    throw;
                }

                break;
        }
    }

    #endregion

    #region Private Enums

    /// <summary>
    /// The members follow the same order as the six list-box entries of
    /// ProfileConfigurationParameter. Their names are what follows "PHT_" in the device strings.
    /// </summary>
    private enum Capture
    {
        Wai = 0, // Активная энергия, поступившая в нагрузку
        Wae, // Активная энергия, отданная в сеть
        Wri, // Реактивная энергия, поступившая в нагрузку
        Wre, // Реактивная энергия, отданная в сеть
        Wi,
        We,
    }

    #endregion
}
