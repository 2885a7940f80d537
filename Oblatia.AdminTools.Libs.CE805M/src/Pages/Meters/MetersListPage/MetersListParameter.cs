/*
 * Holds one editable row of a meter list as sixteen page values: text fields, combo boxes over
 * fixed option lists, and check boxes. The constructor picks the meter-type options from the
 * device version, builds each value through the helper and adds them to Values in a fixed order.
 * Typed properties wrap those values: combo boxes read as nullable int, check boxes read false
 * when unset, and the TCP port is converted from whatever the value holds.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using System;
using System.Linq;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Meters.MetersListPage
{
    public class MetersListParameter : Parameter
    {
        /// <summary>
        /// The trailing numbers match the position each value takes in Values when the constructor
        /// adds it; _meterTypeList is the only one of these fields not added.
        /// </summary>
        private ParameterValue _name;//0
        private ParameterValue _currentStatus;//1
        private ParameterValue _serialNumber;//2
        private ParameterValue _meterTypes;//3
        private ParameterValue _version;//4
        private ParameterValue _address;//5
        private ParameterValue _tcpPort;//6
        private ParameterValue _channelNumber;//7
        private ParameterValue _abonentNumber;//8
        private ParameterValue _sendingEvents;//9
        private ParameterValue _accountingGroup;//10
        private ParameterValue _tariffGroup;//11
        private ParameterValue _export;//12
        private ParameterValue _requestEvents;//13
        private ParameterValue _readStatement;//14
        private ParameterValue _groupOfMeasurementPointThreshold;//15
        private readonly string[] _meterTypeList;//16

        /// <summary>
        /// Ten localized threshold group labels, used as the options of the last combo box.
        /// </summary>
        private string[] GroupOfMeasurementPointThresholdList = new[] {
            Main.GetString("ThresholdGroup_1"), Main.GetString("ThresholdGroup_2"), Main.GetString("ThresholdGroup_3"),
            Main.GetString("ThresholdGroup_4"), Main.GetString("ThresholdGroup_5"), Main.GetString("ThresholdGroup_6"),
            Main.GetString("ThresholdGroup_7"), Main.GetString("ThresholdGroup_8"), Main.GetString("ThresholdGroup_9"),
            Main.GetString("ThresholdGroup_10")
        };

        /// <summary>
        /// Four options, each the localized tariff group word followed by a space and its number,
        /// so the first is that word plus " 1".
        /// </summary>
        private string[] TariffGroupList = new[] {
            Main.GetString("TariffGroup") + " 1", Main.GetString("TariffGroup") + " 2",
            Main.GetString("TariffGroup") + " 3", Main.GetString("TariffGroup") + " 4"
        };

        /// <summary>
        /// Eight options built the same way as the tariff list, numbered 1 to 8.
        /// </summary>
        private string[] AccountingGroupList = new[] {
            Main.GetString("AccountingGroup") + " 1", Main.GetString("AccountingGroup") + " 2",
            Main.GetString("AccountingGroup") + " 3", Main.GetString("AccountingGroup") + " 4",
            Main.GetString("AccountingGroup") + " 5", Main.GetString("AccountingGroup") + " 6",
            Main.GetString("AccountingGroup") + " 7", Main.GetString("AccountingGroup") + " 8"
        };

        /// <summary>
        /// Option lists for the subscriber and channel combo boxes, produced by the range helper
        /// from the bounds 1 to 4000 and 1 to 255.
        /// </summary>
        private string[] AbonentNumberList = RangeArrayCreator.GetArrayNumbers(1, 4000);
        private string[] ChannelNumberList = RangeArrayCreator.GetArrayNumbers(1, 255);

        /// <summary>
        /// One localized label per MeterStatus member, in Enum.GetValues order, looked up under the
        /// key "CurrentStatus_" followed by the member name.
        /// </summary>
        public string[] MeterStateList = Enum.GetValues(typeof(MeterStatus))
            .Cast<MeterStatus>()
            .Select(e => Main.GetString($"CurrentStatus_{e.ToString()}"))
            .ToArray();

        public MetersListParameter(DeviceVersion deviceVersion)
        {
            Editable = true;
            ParameterAccessLevel = ParameterAccessLevel.Read | ParameterAccessLevel.Write;
            // Field initializers have already run, so the fixed lists exist here; this call must
            // come before _meterTypes is built, and it throws for an unknown version, so no
            // instance is created.
            _meterTypeList = GetMeterList(deviceVersion);
            _name = CreateParValueHelper.CreateDefaultPars();
            _currentStatus = CreateParValueHelper.CreateComboBoxPars(MeterStateList, 0);
            _serialNumber = CreateParValueHelper.CreateDefaultEditablePars(0, 16);
            _meterTypes = CreateParValueHelper.CreateComboBoxPars(_meterTypeList, 0);
            _version = CreateParValueHelper.CreateDefaultEditablePars();
            _address = CreateParValueHelper.CreateDefaultEditablePars(0, 20);
            _tcpPort = CreateParValueHelper.CreateDefaultEditableIntPars(0, 65535);
            _channelNumber = CreateParValueHelper.CreateComboBoxPars(ChannelNumberList, 0);
            _abonentNumber = CreateParValueHelper.CreateComboBoxPars(AbonentNumberList, 0);
            _sendingEvents = CreateParValueHelper.CreateCheckBoxPars();
            _accountingGroup = CreateParValueHelper.CreateComboBoxPars(AccountingGroupList, 0);
            _tariffGroup = CreateParValueHelper.CreateComboBoxPars(TariffGroupList, 0);
            _export = CreateParValueHelper.CreateCheckBoxPars();
            _requestEvents = CreateParValueHelper.CreateCheckBoxPars();
            _readStatement = CreateParValueHelper.CreateCheckBoxPars();
            _groupOfMeasurementPointThreshold = CreateParValueHelper.CreateComboBoxPars(GroupOfMeasurementPointThresholdList, 0);
            // The GUID suffix gives every instance its own Symbol even when several rows exist at
            // once.
            Symbol = $"MetersListParameter_{Guid.NewGuid()}";

            // The order of these calls fixes each value's position in Values, matching the field
            // numbers 0 to 15.
            Values.Add(_name);
            Values.Add(_currentStatus);
            Values.Add(_serialNumber);
            Values.Add(_meterTypes);
            Values.Add(_version);
            Values.Add(_address);
            Values.Add(_tcpPort);
            Values.Add(_channelNumber);
            Values.Add(_abonentNumber);
            Values.Add(_sendingEvents);
            Values.Add(_accountingGroup);
            Values.Add(_tariffGroup);
            Values.Add(_export);
            Values.Add(_requestEvents);
            Values.Add(_readStatement);
            Values.Add(_groupOfMeasurementPointThreshold);
        }
        
        /// <summary>
        /// Matches the version symbol exactly, so only these two strings are accepted; the
        /// exception message uses the version object itself rather than its Symbol.
        /// </summary>
        private string[] GetMeterList(DeviceVersion deviceVersion)
        {
            switch (deviceVersion.Symbol)
            {
                case "CE805M v4.16":
                    return MeterTypeLists.MeterTypes_v4_16;

                case "CE805M v4.17":
                    return MeterTypeLists.MeterTypes_v4_17;

                default:
                    throw new ArgumentException($"Unknown version: {deviceVersion}");
            }
        }

        public string Name
        {
            // Reads null when the stored value is not a string.
            get => _name.Value as string;
            set => _name.Value = value;
        }

        public int? CurrentStatus
        {
            // The as int? cast gives null for any stored value that is not a boxed int, so a long
            // or a numeric string is not converted; the same holds for every combo box property
            // below.
            get => _currentStatus.Value as int?;
            set => _currentStatus.Value = value;
        }

        public string SerialNumber
        {
            get => _serialNumber.Value as string;
            set => _serialNumber.Value = value;
        }

        public int? MeterTypes
        {
            get => _meterTypes.Value as int?;
            set => _meterTypes.Value = value;
        }

        public string Version
        {
            get => _version.Value as string;
            set => _version.Value = value;
        }

        public string Address
        {
            get => _address.Value as string;
            set => _address.Value = value;
        }

        public int? TcpPort
        {
            // Unlike the combo boxes, any convertible value is accepted here, so a string "502"
            // reads as 502; a non-numeric string throws FormatException and a value beyond the int
            // range throws OverflowException.
            get => _tcpPort.Value is null ? null : Convert.ToInt32(_tcpPort.Value);
            // Assigning null clears the value, so the getter then returns null.
            set => _tcpPort.Value = value;
        }

        public int? ChannelNumber
        {
            get => _channelNumber.Value as int?;
            set => _channelNumber.Value = value;
        }

        public int? AbonentNumber
        {
            get => _abonentNumber.Value as int?;
            set => _abonentNumber.Value = value;
        }

        public bool SendingEvents
        {
            // Null or any non-bool value reads as false, so an unset check box never yields null;
            // the other three check box properties behave the same.
            get => _sendingEvents.Value is bool value ? value : false;
            set => _sendingEvents.Value = value;
        }

        public int? AccountingGroup
        {
            get => _accountingGroup.Value as int?;
            set => _accountingGroup.Value = value;
        }

        public int? TariffGroup
        {
            get => _tariffGroup.Value as int?;
            set => _tariffGroup.Value = value;
        }

        public bool Export
        {
            get => _export.Value is bool value ? value : false;
            set => _export.Value = value;
        }

        public bool RequestEvents
        {
            get => _requestEvents.Value is bool value ? value : false;
            set => _requestEvents.Value = value;
        }

        public bool ReadStatement
        {
            get => _readStatement.Value is bool value ? value : false;
            set => _readStatement.Value = value;
        }

        /// <summary>
        /// Read as nullable int like the other combo boxes; its options are the ten threshold
        /// labels.
        /// </summary>
        public int? GroupOfMeasurementPointThreshold
        {
            get => _groupOfMeasurementPointThreshold.Value as int?;
            set => _groupOfMeasurementPointThreshold.Value = value;
        }
    }
}
