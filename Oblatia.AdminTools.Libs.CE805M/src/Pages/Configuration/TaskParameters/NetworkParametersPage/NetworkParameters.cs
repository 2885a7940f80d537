/*
 * Represents one row of the network parameters table: a name label followed by eight checkbox
 * values. The constructor adds them to Values in a fixed order, index 0 for the name and 1 to 8
 * for the groups. The typed properties read and write through private fields that point at those
 * entries. CreateCopy relies on the same order to rebind the fields after copying the values.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers;


namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.TaskParameters.NetworkParametersPage;

public class NetworkParameters : Parameter
{

    /// <summary>
    /// Every row is editable at Guest access. Values[0] is always the name and Values[n] is group
    /// n, because the Add calls below follow this order.
    /// </summary>
    public NetworkParameters()
    {
        Symbol = "CE805M_Configuration_NetworkParameterPage";
        Editable = true;
        ParameterAccessLevel = ParameterAccessLevel.Guest;
        _name = CreateParValueHelper.CreateDefaultLabel();
        _accGroup1 = CreateParValueHelper.CreateCheckBoxPars();
        _accGroup2 = CreateParValueHelper.CreateCheckBoxPars();
        _accGroup3 = CreateParValueHelper.CreateCheckBoxPars();
        _accGroup4 = CreateParValueHelper.CreateCheckBoxPars();
        _accGroup5 = CreateParValueHelper.CreateCheckBoxPars();
        _accGroup6 = CreateParValueHelper.CreateCheckBoxPars();
        _accGroup7 = CreateParValueHelper.CreateCheckBoxPars();
        _accGroup8 = CreateParValueHelper.CreateCheckBoxPars();
        Values.Add(_name);
        Values.Add(_accGroup1);
        Values.Add(_accGroup2);
        Values.Add(_accGroup3);
        Values.Add(_accGroup4);
        Values.Add(_accGroup5);
        Values.Add(_accGroup6);
        Values.Add(_accGroup7);
        Values.Add(_accGroup8);
        
    }

    private ParameterValue _name;
    public string Name
    {
        get => _name.Value as string;
        set => _name.Value = value;
    }

    private ParameterValue _accGroup1;
    public bool AccGroup1
    {
        // Any non-bool value, including null, reads as false, so the getter never throws on an
        // unset value.
        get => _accGroup1.Value is bool b ? b : false;
        set => _accGroup1.Value = value;
    }
    
    private ParameterValue _accGroup2;
    public bool AccGroup2
    {
        get => _accGroup2.Value is bool b ? b : false;
        set => _accGroup2.Value = value;
    }
    
    private ParameterValue _accGroup3;
    public bool AccGroup3
    {
        get => _accGroup3.Value is bool b ? b : false;
        set => _accGroup3.Value = value;
    }
    
    private ParameterValue _accGroup4;
    public bool AccGroup4
    {
        get => _accGroup4.Value is bool b ? b : false;
        set => _accGroup4.Value = value;
    }
    
    private ParameterValue _accGroup5;
    public bool AccGroup5
    {
        get => _accGroup5.Value is bool b ? b : false;
        set => _accGroup5.Value = value;
    }
    
    private ParameterValue _accGroup6;
    public bool AccGroup6
    {
        get => _accGroup6.Value is bool b ? b : false;
        set => _accGroup6.Value = value;
    }
    
    private ParameterValue _accGroup7;
    public bool AccGroup7
    {
        get => _accGroup7.Value is bool b ? b : false;
        set => _accGroup7.Value = value;
    }
    
    private ParameterValue _accGroup8;
    public bool AccGroup8
    {
        get => _accGroup8.Value is bool b ? b : false;
        set => _accGroup8.Value = value;
    }

    public override Parameter CreateCopy()
    {
        NetworkParameters copy = new NetworkParameters();
        // This replaces the values the constructor just created with copies of this row's values.
        // The fields must be rebound below, or the properties would still point at the discarded
        // constructor values.
        copy.Values = new ObservableCollection<ParameterValue>(
            Values.Select(x => x.CreateCopy())
        );
        // These indices must match the Add order in the constructor; a mismatch would make a
        // property edit the wrong column.
        copy._name = copy.Values[0];
        copy._accGroup1 = copy.Values[1];
        copy._accGroup2 = copy.Values[2];
        copy._accGroup3 = copy.Values[3];
        copy._accGroup4 = copy.Values[4];
        copy._accGroup5 = copy.Values[5];
        copy._accGroup6 = copy.Values[6];
        copy._accGroup7 = copy.Values[7];
        copy._accGroup8 = copy.Values[8];
        // This runs last, on the fully rebound copy.
        ApplyDefaultParametersOnCopy(copy);
        return copy;
    }
}
