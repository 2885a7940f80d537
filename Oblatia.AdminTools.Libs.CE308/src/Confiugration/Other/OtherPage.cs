/*
 * Builds a configuration page with two parameter groups and moves their values between the page
 * and a device session. Exchange handles each enabled parameter in a fixed order: the averaging
 * interval, the capture list, then the KTR flag, KTT and KTN through the shared KtrExchanger
 * helper. Reads convert the session's string state into the parameter's first value, and writes
 * convert that value back into a string. Each step sets the parameter's ExecState. Any exception
 * marks it Failed and is rethrown, so parameters later in the order are skipped for that exchange.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Offsets;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Exchange.ProfileConfiguration;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Text.Json;
using static Oblatia.AdminTools.DataModel.PageExchangeContext;
using static Oblatia.AdminTools.DataModel.UILib.IDeviceDataReader;
using static Oblatia.AdminTools.DataModel.UILib.IDeviceDataWriter;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Other;

/// <summary>
/// Constructor arguments carry the same library keys that appear on the parameter classes below.
/// </summary>
[AtLibraryKey("AT_OTHER_PAGE")]
[AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_OTHER", NodesTypes.Page)]
public class OtherPage : Page
{
    /// <summary>
    /// These fields keep the same parameter objects that the groups display, so Exchange updates
    /// what the page shows.
    /// </summary>
    private readonly Parameter _PROFILE_CONFIG_INTERVAL;
    private readonly Parameter _PROFILE_CONFIGURATION;
    private readonly Parameter _DEVICE_USING_KTR;
    private readonly Parameter _DEVICE_KTN;
    private readonly Parameter _DEVICE_KTT;

    /// <summary>
    /// Used only to log a failed write of the capture list.
    /// </summary>
    private Runtime _runtime;

    public OtherPage(Runtime runtime,
                     [AtLibraryKey("AT_PROFILE_CONFIG_INTERVAL")] Parameter PROFILE_CONFIG_INTERVAL,
                     [AtLibraryKey("AT_PROFILE_CONFIGURATION")] Parameter PROFILE_CONFIGURATION,
                     [AtLibraryKey("AT_DEVICE_USING_KTR")] Parameter DEVICE_USING_KTR,
                     [AtLibraryKey("AT_DEVICE_KTN")] Parameter DEVICE_KTN,
                     [AtLibraryKey("AT_DEVICE_KTT")] Parameter DEVICE_KTT)
    {
        this.Editable = false;

        var tGroup = new Group[2];

        tGroup[0] = new Group()
        {
            Caption = Main.GetString("AT_PROFILE_CONFIGURATION_GROUP"),
            Editable = true,
            Visible = true,
            Parameters = new()
            {
                PROFILE_CONFIG_INTERVAL,
                PROFILE_CONFIGURATION
            },
        };

        // KTT is listed before KTN here, unlike the constructor argument order; Exchange does not
        // depend on this order because it reaches the parameters through fields.
        tGroup[1] = new Group()
        {
            Caption = Main.GetString("AT_DEVICE_KTR"),
            Editable = true,
            Visible = true,
            Parameters = new()
            {
                DEVICE_USING_KTR,
                DEVICE_KTT,
                DEVICE_KTN
            },
        };

        // Group 0 holds the profile settings and group 1 the KTR settings.
        this.Groups = tGroup.ToList();

        _PROFILE_CONFIG_INTERVAL = PROFILE_CONFIG_INTERVAL;
        _PROFILE_CONFIGURATION = PROFILE_CONFIGURATION;
        _DEVICE_USING_KTR = DEVICE_USING_KTR;
        _DEVICE_KTN = DEVICE_KTN;
        _DEVICE_KTT = DEVICE_KTT;
        _runtime = runtime;
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // A disabled parameter is skipped for both reads and writes. Every parameter class below
        // starts as Disable, so nothing is exchanged until State is set to Enable.
        if (_PROFILE_CONFIG_INTERVAL.State == ParStates.Enable)
        {
            // Cancellation is checked once for each enabled parameter before its session call, and
            // the token is also passed into that call.
            cancellationToken.ThrowIfCancellationRequested();

            switch (context.Action)
            {
                case Actions.Read:
                    {
                        try
                        {
                            var v = await context.Session.ReadState("ST_PROFILE_AVERAGING_INTERVAL", cancellationToken);

                            // Enum.TryParse accepts a member name or a numeric string. Any other
                            // text marks the parameter Failed without throwing.
                            if (Enum.TryParse(v, out ProfileAveragingInterval res))
                            {
                                // The stored value is the member's integer, which is what the
                                // write branch later checks with Enum.IsDefined.
                                _PROFILE_CONFIG_INTERVAL.Values[0].Value = (int)res;
                                _PROFILE_CONFIG_INTERVAL.ExecState = ParExecStates.Successfully;
                            }
                            else
                                _PROFILE_CONFIG_INTERVAL.ExecState = ParExecStates.Failed;
                        }
                        catch
                        {
                            // A session failure marks the parameter and propagates, so the
                            // parameters after this one are not processed in this Exchange.
                            _PROFILE_CONFIG_INTERVAL.ExecState = ParExecStates.Failed;
                            throw;
                        }

                        break;
                    }

                case Actions.Write:
                    {
                        try
                        {
                            // Values[0] is the only value each of these parameters creates.
                            var v = _PROFILE_CONFIG_INTERVAL.Values[0].Value;

                            // A null or undefined value skips the write and leaves ExecState
                            // unchanged.
                            if (v != null && Enum.IsDefined(typeof(ProfileAveragingInterval), v))
                            {
                                var write = (ProfileAveragingInterval)v;
                                // The session receives the member name from ToString, not the
                                // integer.
                                var res = await context.Session.WriteState("ST_PROFILE_AVERAGING_INTERVAL", write.ToString(), cancellationToken);
                                _PROFILE_CONFIG_INTERVAL.ExecState = res ? ParExecStates.Successfully : ParExecStates.Failed;
                            }
                        }
                        catch
                        {
                            _PROFILE_CONFIG_INTERVAL.ExecState = ParExecStates.Failed;
                            throw;
                        }

                        break;
                    }
            }
        }

        if (_PROFILE_CONFIGURATION.State == ParStates.Enable)
        {
            cancellationToken.ThrowIfCancellationRequested();

            switch (context.Action)
            {
                case Actions.Read:
                    {
                        try
                        {
                            var v = await context.Session.ReadState("ST_PROFILE_CONFIGURATION", cancellationToken);
                            // A null reading leaves ExecState unchanged.
                            if (v != null)
                            {
                                var res = JsonSerializer.Deserialize<string[]>(v);
                                if (res != null)
                                {
                                    // Each element loses its PHT_ prefix and is parsed
                                    // case-insensitively into Capture. For example,
                                    // ["PHT_Wai","PHT_Wi"] becomes {Capture.Wai, Capture.Wi} boxed
                                    // as objects. An unknown name throws, and the catch turns that
                                    // into Failed.
                                    _PROFILE_CONFIGURATION.Values[0].Value = res.Select(x => (object)Enum.Parse<Capture>(x.Replace("PHT_", ""), true)).ToArray();
                                    _PROFILE_CONFIGURATION.ExecState = ParExecStates.Successfully;
                                }
                                else
                                    _PROFILE_CONFIGURATION.ExecState = ParExecStates.Failed;
                            }
                        }
                        catch
                        {
                            _PROFILE_CONFIGURATION.ExecState = ParExecStates.Failed;
                            throw;
                        }

                        break;
                    }

                case Actions.Write:
                    {
                        try
                        {
                            var v = _PROFILE_CONFIGURATION.Values[0].Value;

                            if (v is object[] obj)
                            {
                                // Convert.ToInt32 accepts both an int index from the editor and a
                                // boxed Capture left by a previous read. For example, entries 0
                                // and 4 give PHT_Wai and PHT_Wi.
                                var write = obj.Select(s => "PHT_" + (Capture)Convert.ToInt32(s));
                                if (write != null)
                                {
                                    // The value is sent as a JSON string array, the same shape the
                                    // read branch deserializes, such as ["PHT_Wai","PHT_Wi"].
                                    var res = await context.Session.WriteState("ST_PROFILE_CONFIGURATION", JsonSerializer.Serialize(write), cancellationToken);
                                    _PROFILE_CONFIGURATION.ExecState = res ? ParExecStates.Successfully : ParExecStates.Failed;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Unlike the other branches, this one logs the exception message with
                            // the parameter caption before marking Failed.
                            _runtime.LogError(string.Format(Main.GetString(Resources.Log_WriteError), _PROFILE_CONFIGURATION.Caption, e.Message));
                            _PROFILE_CONFIGURATION.ExecState = ParExecStates.Failed;
                            throw;
                        }

                        break;
                    }
            }
        }

        // The flag can be both read and written. The two ratios pass canWrite false, so a Write
        // action leaves them and their ExecState untouched.
        await KtrExchanger<bool>(context, "ST_ENERGY_ACCOUNTING_SETTINGS_TRANSFORMATION_COEFFICIENTS", _DEVICE_USING_KTR, cancellationToken);
        await KtrExchanger<ushort>(context, "ST_CURRENT_TRANSFORMATION_RATIO", _DEVICE_KTT, cancellationToken, false);
        await KtrExchanger<ushort>(context, "ST_VOLTAGE_TRANSFORMATION_RATIO", _DEVICE_KTN, cancellationToken, false);
    }

    /// <summary>
    /// Handles read or write for a single-value parameter. T chooses the conversion between the
    /// session's string state and the stored value.
    /// </summary>
    private async Task KtrExchanger<T>(PageExchangeContext context,
                                    string stateSymbol,
                                    Parameter parameter,
                                    CancellationToken cancellationToken,
                                    bool canWrite = true)
    {
        if (parameter.State != ParStates.Enable)
            return;

        cancellationToken.ThrowIfCancellationRequested();

        switch (context.Action)
        {
            case Actions.Read:
                {
                    try
                    {
                        var res = await context.Session.ReadState(stateSymbol, cancellationToken);
                        if (res != null)
                        {
                            // Convert.ChangeType parses the string as T. "True" becomes true for
                            // bool and "150" becomes 150 for ushort. Text such as "70000"
                            // overflows ushort and throws, which ends in the catch.
                            var o = Convert.ChangeType(res, typeof(T));
                            if (o != null)
                            {
                                parameter.Values[0].Value = typeof(T) == typeof(bool) ? Convert.ToBoolean(o) : o;
                                parameter.ExecState = ParExecStates.Successfully;
                                // Leaving the switch here skips the Failed assignment below, so
                                // that assignment covers only a null reading or a null conversion
                                // result.
                                break;
                            }
                        }
                        parameter.ExecState = ParExecStates.Failed;

                    }
                    catch
                    {
                        parameter.ExecState = ParExecStates.Failed;
                        throw;
                    }
                    break;
                }

            case Actions.Write:
                {
                    // Returns without touching ExecState when writing is not allowed.
                    if (!canWrite)
                        return;

                    try
                    {
                        var v = parameter.Values[0].Value;
                        if (v != null)
                        {
                            // Converting to T before ToString sets the text sent to the session. A
                            // bool true is sent as "True" and a value of 12 as "12". A value
                            // outside the ushort range throws.
                            var write = Convert.ChangeType(v, typeof(T))?.ToString();
                            if (write != null)
                            {
                                var res = await context.Session.WriteState(stateSymbol, write, cancellationToken);
                                parameter.ExecState = res ? ParExecStates.Successfully : ParExecStates.Failed;
                                // Leaving here skips nothing else; a null value before this point
                                // leaves ExecState unchanged.
                                break;
                            }
                            else
                                parameter.ExecState = ParExecStates.Failed;
                        }
                    }
                    catch
                    {
                        parameter.ExecState = ParExecStates.Failed;
                        throw;
                    }
                    break;
                }
        }

        return;
    }

    /// <summary>
    /// Member order fixes the numbers used by the capture write branch, with Wai as 0 and We as 5.
    /// The list box items in ProfileConfigurationParameter use the same order.
    /// </summary>
    enum Capture
    {
        Wai,
        Wae,
        Wri,
        Wre,
        Wi,
        We
    }
}


/// <summary>
/// Single-value list parameter for the averaging interval. The combo box offers nine localized
/// entries, and after a read the stored value is the integer of a ProfileAveragingInterval member.
/// </summary>
[AtLibraryKey("AT_PROFILE_CONFIG_INTERVAL")]
[AtCaptionLocalizationKey("AT_PROFILE_CONFIG_INTERVAL_CAPTION")]
public class ProfileAveragingIntervalParameter : Parameter
{
    public ProfileAveragingIntervalParameter()
    {
        Visible = true;
        ParType = ParTypes.List;
        State = ParStates.Disable;
        Values = new()
        {
            new(null)
            {
                // The value starts as null, so a Write before any Read or edit sends nothing for
                // this parameter.
                Editable = true,
                EditorObj = Editor.CreateCommonComboBox(Main.GetString("PROFILE_INTERVAL_Min_1"),
                                                     Main.GetString("PROFILE_INTERVAL_Min_2"),
                                                     Main.GetString("PROFILE_INTERVAL_Min_3"),
                                                     Main.GetString("PROFILE_INTERVAL_Min_5"),
                                                     Main.GetString("PROFILE_INTERVAL_Min_10"),
                                                     Main.GetString("PROFILE_INTERVAL_Min_15"),
                                                     Main.GetString("PROFILE_INTERVAL_Min_20"),
                                                     Main.GetString("PROFILE_INTERVAL_Min_30"),
                                                     Main.GetString("PROFILE_INTERVAL_Min_60")),
                Value = null
            }
        };
    }
}

/// <summary>
/// Multi-select parameter whose value becomes an object array of Capture members after a read.
/// </summary>
[AtLibraryKey("AT_PROFILE_CONFIGURATION")]
[AtCaptionLocalizationKey("AT_PROFILE_CONFIGURATION_CAPTION")]
public class ProfileConfigurationParameter : Parameter
{
    public ProfileConfigurationParameter()
    {

        Visible = true;
        ParType = ParTypes.List;
        State = ParStates.Disable;
        Values = new()
        {
            new(null)
            {
                // Items appear in the same order as the Capture members.
                Editable = true,
                EditorObj = Editor.CreateCommonListBox (
                    Main.GetString("PROFILE_CONFIGURATION_Wai"),
                    Main.GetString("PROFILE_CONFIGURATION_Wae"),
                    Main.GetString("PROFILE_CONFIGURATION_Wri"),
                    Main.GetString("PROFILE_CONFIGURATION_Wre"),
                    Main.GetString("PROFILE_CONFIGURATION_Wi"),
                    Main.GetString("PROFILE_CONFIGURATION_We")
                ),
                Value = null
            }
        };
    }
}


/// <summary>
/// Holds the KTR flag in a checkbox. After a read, the value is a bool.
/// </summary>
[AtLibraryKey("AT_DEVICE_USING_KTR")]
[AtCaptionLocalizationKey("AT_DEVICE_USING_KTR_CAPTION")]
public class UseTransformationRatiosParameter : Parameter
{
    public UseTransformationRatiosParameter()
    {
        Visible = true;
        ParType = ParTypes.List;
        State = ParStates.Disable;
        Values = new()
        {
            new(null)
            {
                Editable = true,
                EditorObj = Editor.CreateCheckbox(),
                Value = null
            }
        };
    }
}

[AtLibraryKey("AT_DEVICE_KTT")]
[AtCaptionLocalizationKey("AT_DEVICE_KTT_CAPTION")]
public class CurrentTransformationRatioParameter : TransformationRatioParameter { }

[AtLibraryKey("AT_DEVICE_KTN")]
[AtCaptionLocalizationKey("AT_DEVICE_KTN_CAPTION")]
public class VoltageTransformationRatioParameter : TransformationRatioParameter { }

/// <summary>
/// Shared base for KTT and KTN: a single numeric value with an integer editor bounded from 1 to
/// 255, stored as a ushort after a read.
/// </summary>
public class TransformationRatioParameter : Parameter
{

    public TransformationRatioParameter()
    {
        Visible = true;
        ParType = ParTypes.ValueType;
        State = ParStates.Disable;
        Values = new()
        {
            new(null)
            {
                Editable = true,
                EditorObj = Editor.CreateCommonNumberEditorIntValue(1,255),
                Value = null
            }
        };
    }
}
