/*
 * Holds one channel-with-SCI setting as an editable parameter with six values: a name, four
 * combo-box choices (interface, modem type, speed, addressing method) and an attempts count. The
 * constructor adds them to Values in a fixed order, the typed properties go through the private
 * fields, and CreateCopy relies on that order.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.CommChannelsExchangePage;

using System;
using System.Collections.ObjectModel;
using System.Linq;
using Common.Enums;
using DataModel;
using Helpers;
using Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels;

public class ChannelsWithSciParameter : Parameter
{
    private ParameterValue _name;
    private ParameterValue _interface;
    private ParameterValue _modemType;
    private ParameterValue _speed;
    private ParameterValue _addressingDevicesMethod;
    private ParameterValue _numberAttemptsPerRequestToSci;

    public ChannelsWithSciParameter()
    {
        // The GUID suffix gives every instance, copies included, a distinct Symbol.
        Symbol = $"ChannelsWithSciParameter_{Guid.NewGuid()}";
        Editable = true;
        ParameterAccessLevel = ParameterAccessLevel.ProfileMiddlePriority;
        _name = CreateParValueHelper.CreateDefaultPars();
        _interface = CreateParValueHelper.CreateComboBoxPars(InterfacesList);
        _modemType = CreateParValueHelper.CreateComboBoxPars(ModemTypeList);
        _speed = CreateParValueHelper.CreateComboBoxPars(SpeedList);
        _addressingDevicesMethod = CreateParValueHelper.CreateComboBoxPars(AddressingMethodList);
        _numberAttemptsPerRequestToSci = CreateParValueHelper.CreateDefaultEditableIntPars(1, 3);

        // These Add calls fix indexes 0 to 5, which CreateCopy reads back. Reordering them alone
        // would bind the copy's fields to the wrong values.
        Values.Add(_name);
        Values.Add(_interface);
        Values.Add(_modemType);
        Values.Add(_speed);
        Values.Add(_addressingDevicesMethod);
        Values.Add(_numberAttemptsPerRequestToSci);
    }

    /// <summary>
    /// Field initializers run before the constructor body, so these lists are filled before the
    /// combo boxes are built. Each enum member becomes a localized label. For example, member X
    /// gives the key "Interfaces_X", and labels follow enum value order.
    /// </summary>
    private string[] InterfacesList = [..Enum.GetValues(typeof(InterfaceListEnum)).Cast<InterfaceListEnum>().Select(e => Main.GetString($"{nameof(Interfaces)}_{e.ToString()}"))];
    private string[] ModemTypeList = [..Enum.GetValues(typeof(ModemTypeListEnum)).Cast<ModemTypeListEnum>().Select(e => Main.GetString($"ModemTypes_{e.ToString()}"))];
    private string[] SpeedList = [..Enum.GetValues(typeof(ExchangeSpeedEnum)).Cast<ExchangeSpeedEnum>().Select(e => Main.GetString($"{nameof(ExchangeSpeed)}_{e.ToString()}"))];

    private string[] AddressingMethodList =
    [
        ..Enum.GetValues(typeof(AddressingMethod)).Cast<AddressingMethod>()
            .Select(e => Main.GetString($"{nameof(AddressingMethod)}_{e.ToString()}"))
    ];

    public ushort? Name
    {
        // The as cast gives null unless the stored object is a boxed ushort. The other getters
        // behave the same way with their own types.
        get => _name.Value as ushort?;
        set => _name.Value = value;
    }

    public int? Interface
    {
        get => _interface.Value as int?;
        set => _interface.Value = value;
    }

    public int? ModemType
    {
        get => _modemType.Value as int?;
        set => _modemType.Value = value;
    }

    public int? Speed
    {
        get => _speed.Value as int?;
        set => _speed.Value = value;
    }
    
    public int? AddressingDevicesMethod
    {
        get => _addressingDevicesMethod.Value as int?;
        set => _addressingDevicesMethod.Value = value;
    }
    
    public byte? NumberAttemptsPerRequestToSci
    {
        get => _numberAttemptsPerRequestToSci.Value as byte?;
        set => _numberAttemptsPerRequestToSci.Value = value;
    }

    public override Parameter CreateCopy()
    {
        var copy = new ChannelsWithSciParameter();
        // Values are copied one by one so the two instances share no value objects. The fields are
        // then repointed, since the ones the constructor built are no longer in Values.
        copy.Values = new ObservableCollection<ParameterValue>(Values.Select(x => x.CreateCopy()));
        copy._name = copy.Values[0];
        copy._interface = copy.Values[1];
        copy._modemType = copy.Values[2];
        copy._speed = copy.Values[3];
        copy._addressingDevicesMethod = copy.Values[4];
        copy._numberAttemptsPerRequestToSci = copy.Values[5];
        
        ApplyDefaultParametersOnCopy(copy);
        return copy;
    }
}
