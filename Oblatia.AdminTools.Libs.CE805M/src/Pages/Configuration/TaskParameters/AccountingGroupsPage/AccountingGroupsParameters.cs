/*
 * Holds an accounting group's settings as four parameter values (a name, a tariff count and two
 * checkbox flags), each exposed through a typed property over a field pointing at its slot in
 * Values.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers;

using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.AccountingGroupsPage;

public class AccountingGroupsParameters : Parameter
{
    private ParameterValue _name;
    private ParameterValue _numberOfTariffs;
    private ParameterValue _recordingDateTime;
    private ParameterValue _usingSessionMode;

    public AccountingGroupsParameters()
    {
        // A fresh GUID gives each constructed instance a distinct symbol.
        Symbol = $"AccountingGroupsParameter_{Guid.NewGuid()}";

        Editable = true;
        ParameterAccessLevel = ParameterAccessLevel.Admin;

        _name = CreateParValueHelper.CreateDefaultPars();
        _numberOfTariffs = CreateParValueHelper.CreateDefaultEditableIntPars(1L, 8L);
        _recordingDateTime = CreateParValueHelper.CreateCheckBoxPars();
        _usingSessionMode = CreateParValueHelper.CreateCheckBoxPars();

        // This add order fixes the indices that CreateCopy reads back.
        Values.Add(_name);
        Values.Add(_numberOfTariffs);
        Values.Add(_recordingDateTime);
        Values.Add(_usingSessionMode);
    }

    public ushort? Name
    {
        // A value boxed as another type, such as int 5, reads as null.
        get => _name.Value as ushort?;
        set => _name.Value = value;
    }

    public byte? NumberOfTariffs
    {
        // Convert.ToByte throws for numbers outside 0 to 255, such as 300L.
        get => _numberOfTariffs.Value is not long and not int and not byte ? null : Convert.ToByte(_numberOfTariffs.Value);
        set => _numberOfTariffs.Value = value;
    }

    public bool RecordingDateTime
    {
        // Reads false when the value is unset or not a bool.
        get => _recordingDateTime.Value is bool val && val;
        set => _recordingDateTime.Value = value;
    }

    public bool UsingSessionMode
    {
        get => _usingSessionMode.Value is bool val && val;
        set => _usingSessionMode.Value = value;
    }

    public override Parameter CreateCopy()
    {
        AccountingGroupsParameters copy = new AccountingGroupsParameters();

        copy.Values = new ObservableCollection<ParameterValue>(Values.Select(x => x.CreateCopy()));

        // The fields still point at the constructor's discarded values, so without rebinding the
        // setters would never reach copy.Values.
        copy._name = copy.Values[0];
        copy._numberOfTariffs = copy.Values[1];
        copy._recordingDateTime = copy.Values[2];
        copy._usingSessionMode = copy.Values[3];

        ApplyDefaultParametersOnCopy(copy);

        return copy;
    }
}
