/*
 * Builds a configuration table of sixteen device users, each row holding a type, a name and a
 * password, and exchanges only the rows marked as modified with the device. Each row's caption is
 * turned into a zero-based user number. A read or write request is then sent through the session.
 * The device's answer is copied back into the row. User types travel as an index into a fixed list
 * that maps combobox positions to driver types. The password is sent only as an MD5 hash and is
 * cleared after every exchange.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Common;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using System.Collections.ObjectModel;
using System.Security.Cryptography;
using System.Text;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.Users;

/// <summary>
/// Группа параметров "Пользователи"
/// </summary>
public class UsersGroup : GroupWrapperBase
{
    /// <summary>
    /// Enum names in declaration order become the combobox items, so item position N must match
    /// position N in _userTypesFiltered.
    /// </summary>
    private static readonly string[] UserTypeValue = Enum.GetNames<UserTypes>();

    /// <summary>
    /// Each tuple pairs a key with its editor: the key is the column caption's resource key and the
    /// suffix of each value symbol. The tuple order fixes the column order.
    /// </summary>
    private static readonly (string, Editor)[] _fields =
    [
        ("USERS_USER_TYPE", Editor.CreateCommonComboBox(UserTypeValue.LocalizeStrings())),
        ("USERS_USER_NAME", Editor.CreateCommonTextEditor(minLengthText: 0, maxLengthText: 20)),
        ("USERS_USER_PASSWORD", Editor.CreateCommonPasswordEditor()),
    ];

    /// <summary>
    /// Maps a combobox index to the driver type. Read reverses it with Array.IndexOf, which gives
    /// -1 for a type missing from this list.
    /// </summary>
    private static readonly UserType[] _userTypesFiltered =
    [
        UserType.None,
        UserType.User,
        UserType.Admin
    ];

    public UsersGroup(Runtime runtime)
    {
        _runtime = runtime;
        // Rows are captioned "1" to "16". Exchange later turns the caption into a device index, so
        // row "1" becomes user 0.
        var parameters = new ObservableCollection<Parameter>(Enumerable.Range(1, 16).Select(i => i.ToString()).ToArray().Select(CreateParameter));
        var captions = _fields.Select(fields => Main.GetString(fields.Item1)).ToList();
        group = new Group
        {
            Caption = Main.GetString("UsersGroup"),
            Symbol = "ConfigurtaionPage_UsersGroup",
            ParValueCaptions = captions,
            ShowTitle = false,
            Parameters = parameters
        };
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        // Rows are exchanged one after another. An exception from any row stops the loop, and
        // later modified rows are left unprocessed.
        foreach (var tableParameter in group.Parameters)
        {
            if (tableParameter.State is ParameterState.Modified)
            {
                // Symbols follow the CreateParameter pattern, e.g. "User_3_USERS_USER_TYPE". A
                // value that is not found stays null, and Read and Write skip or default it.
                var UserType = tableParameter.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "_USERS_USER_TYPE");
                var UserName = tableParameter.Values.FirstOrDefault(x => x.Symbol == tableParameter?.Symbol + "_USERS_USER_NAME");
                var Password = tableParameter.Values.FirstOrDefault(x => x.Symbol == tableParameter.Symbol + "_USERS_USER_PASSWORD");
                // Caption "16" gives 16 - 1 = 15. A caption that is not a number from 1 to 256
                // throws here or wraps in the byte cast.
                var userIndex = (byte)(Convert.ToByte(tableParameter.Caption) - 1);
                if (context.DeviceActionType == DeviceActionType.Write)
                {
                    await Write(context, tableParameter, UserType, UserName, Password, userIndex: userIndex, ct);
                }
                else
                {
                    await Read(context, tableParameter, UserType, UserName, Password, userIndex: userIndex, ct);
                }
            }
        }
    }

    private static async Task Read(PageExchangeContext context, Parameter tableParameter, ParameterValue? UserTypeParameter, ParameterValue? UserNameParameter, ParameterValue? UserPasswordParameter, byte userIndex, CancellationToken ct)
    {
        REG_USERS_ANSWER userSettings;
        try
        {
            // The driver operation is invoked by name with the zero-based user index.
            userSettings = await context.Session.Invoke<Task<REG_USERS_ANSWER>>("ReadUsers", userIndex, ct);
            tableParameter.ExecState = ParameterExecutionState.Success;
        } //try
        catch (TimeoutException)
        {
            // ExecState is left unchanged here. The caller only gets a message chosen by whether
            // the channel is connected.
            throw new TimeoutException(context.Session.Channel?.ConnectionState != DataModel.ConnectionStates.Connected ? Main.GetString("Error_ConnectionNotEstablished") : Main.GetString("Error_DeviceNotResponding"));
        }
        catch (Exception exception)
        {
            tableParameter.ExecState = ParameterExecutionState.Error;
            // The inner exception is rethrown when present, so the caller sees the underlying
            // error rather than its wrapper.
            throw exception.InnerException ?? exception;
        }//exception
        if (UserTypeParameter != null)
        {//обработка типа пользователя.
            // The driver type becomes the combobox position, e.g. the third entry Admin gives 2.
            UserTypeParameter.Value = Array.IndexOf(_userTypesFiltered, userSettings.UserType);
        }
        if (UserNameParameter != null)
        {//обработка имени пользователя.
            UserNameParameter.Value = userSettings.UserName;
        }
        if (UserPasswordParameter != null)
        {//обработка пароля пользователя.
            // The password is never shown from the device, so its field is emptied after a read.
            UserPasswordParameter.Value = "";
        }
    }

    private static async Task Write(PageExchangeContext context, Parameter tableParameter, ParameterValue? UserTypeParameter, ParameterValue? UserNameParameter, ParameterValue? UserPasswordParameter, byte userIndex, CancellationToken ct)
    {
        //формируем структуру USERS
        var UserSetting = new UserSettingsWrite
        {
            UserNumber = userIndex,
            UserType = _userTypesFiltered[Convert.ToInt32(UserTypeParameter?.Value)],
            UserPassword = GetMd5Bytes(Convert.ToString(UserPasswordParameter?.Value)),
            UserName = Convert.ToString(UserNameParameter?.Value)
        };
        UserSettingsWrite userSettings;
        try
        {
            // The fields below are refreshed from the settings the driver returns, not from what
            // was entered.
            userSettings = await context.Session.Invoke<Task<UserSettingsWrite>>("WriteUsers", UserSetting, ct);
            tableParameter.ExecState = ParameterExecutionState.Success;
        }//try
        catch (TimeoutException)
        {
            throw new TimeoutException(context.Session.Channel?.ConnectionState != DataModel.ConnectionStates.Connected ? Main.GetString("Error_ConnectionNotEstablished") : Main.GetString("Error_DeviceNotResponding"));
        }
        catch (Exception exception)
        {
            tableParameter.ExecState = ParameterExecutionState.Error;
            throw exception.InnerException ?? exception;
        }//exception
        if (UserTypeParameter != null)
        {////обрабатка типа пользователя.
            UserTypeParameter.Value = Array.IndexOf(_userTypesFiltered, userSettings.UserType);
        }
        if (UserNameParameter != null)
        {//обрабатка имени пользователя
            UserNameParameter.Value = userSettings.UserName;
        }
        if (UserPasswordParameter != null)
        {//обраотка пароля
            // The entered password is cleared, so it does not stay in the editor after a write.
            UserPasswordParameter.Value = "";
        }
    }

    private Parameter CreateParameter(string userSerialNumber)
    {
        // For row "5" the symbols become "User_5_USERS_USER_TYPE", "User_5_USERS_USER_NAME" and
        // "User_5_USERS_USER_PASSWORD".
        var baseSymbol = "User_" + userSerialNumber;
        return new Parameter
        {
            Caption = userSerialNumber,
            Symbol = baseSymbol,
            ParameterAccessLevel = ParameterAccessLevel.Write,
            Visible = true,
            Values = [.. _fields.Select(fields => CreateParValue($"{baseSymbol}_{fields.Item1}", fields.Item2))]
        };
    }

    private ParameterValue CreateParValue(string symbol, Editor editor)
    {
        var validation = new List<ParameterValue.ValidationDelegate>();
        // Validators are chosen by a substring of the symbol, so they depend on the key text in
        // _fields.
        if (symbol.Contains("USERS_USER_NAME") || symbol.Contains("USERS_USER_PASSWORD"))
        { //имя и пароль от 0 до 20 символов
            validation?.Add(Validators.LengthNullableValidator(0, 20, Main.GetString("Error_ExceedLength")));
        }
        if (symbol.Contains("USERS_USER_PASSWORD"))
        {//пароль не может содержать символ "|" 
            validation?.Add(Validators.NotAllowedCharactersValidator(['|'], Main.GetString("Error_InvalidCharacters")));
        }
        // The type column gets no validators, and null is passed instead of an empty list.
        return new ParameterValue(validation?.Count == 0 ? null : validation)
        {
            Symbol = symbol,
            Visible = true,
            Editor = editor
        };
    }

    /// <summary>
    /// Вычисление MD5 хеша из строки и возвращение результата в виде массива байт
    /// </summary>
    public static byte[] GetMd5Bytes(string input)
    {
        if (input == null) throw new ArgumentNullException(nameof(input));
        // The input is encoded as UTF-8 and hashed into a 16-byte MD5 digest, which is the form
        // sent to the device.
        return MD5.HashData(Encoding.UTF8.GetBytes(input));
    }
    /// <summary>
    /// The member order gives the combobox order, and it must stay aligned with _userTypesFiltered.
    /// </summary>
    public enum UserTypes : byte
    {
        None = 0,
        User,
        Admin,
    }
}
