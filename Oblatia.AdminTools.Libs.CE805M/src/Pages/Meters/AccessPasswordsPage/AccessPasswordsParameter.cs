/*
 * Holds one access-password entry: a name, a password type picked from a two-item combo box, a
 * password and its confirmation. The constructor builds four ParameterValue objects and adds them
 * to the inherited Values collection. Each typed property reads or writes one of those objects'
 * Value, casting on read, so a value of another type reads back as null.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Common;
using Oblatia.AdminTools.Libs.CE805M.Helpers;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Meters.AccessPasswordsPage;

public class AccessPasswordsParameter : Parameter
{
    private ParameterValue _name;
    private ParameterValue _passwordType;
    private ParameterValue _password;
    private ParameterValue _passwordConfirm;

    /// <summary>
    /// The position of each item in this array is the integer stored in _passwordType.
    /// </summary>
    private string[] PasswordTypeList = new[] { Main.GetString("Reading"),
Main.GetString("Reading_writing") };

    public AccessPasswordsParameter()
    {
        // A fresh GUID gives each instance its own Symbol.
        Symbol = $"AccessPasswordsParameter_{Guid.NewGuid()}";
        Editable = true;
        ParameterAccessLevel = ParameterAccessLevel.Normal;
        _name = CreateParValueHelper.CreateDefaultPars();
        // Starts at 0, the first combo item, and is checked by the integer validator.
        _passwordType = new([Validators.ValidateIsInt()])
        {
            Editable = true,
            Editor = Editor.CreateCommonComboBox(PasswordTypeList),
            Visible = true,
            Value = 0
        };
        _password = CreateParValueHelper.CreateDefaultPasswordPars();
        _passwordConfirm = CreateParValueHelper.CreateDefaultPasswordPars();
        // The order of these adds fixes each entry's position in Values.
        Values.Add(_name);
        Values.Add(_passwordType);
        Values.Add(_password);
        Values.Add(_passwordConfirm);
    }

    public string? Name
    {
        get
        {
            return _name.Value as string;
        }

        set
        {
            _name.Value = value;
        }
    }

    /// <summary>
    /// 0-read, 1-read_write
    /// </summary>
    public int? PasswordType
    {
        get
        {
            // Returns null when Value is null or not an int.
            return _passwordType.Value as int?;
        }

        set
        {
            _passwordType.Value = value;
        }
    }

    public string? Password
    {
        get
        {
            return _password.Value as string;
        }

        set
        {
            _password.Value = value;
        }
    }

    public string? PasswordConfirm
    {
        get
        {
            return _passwordConfirm.Value as string;
        }

        set
        {
            _passwordConfirm.Value = value;
        }
    }

}
