/*
 * Holds one whitelist table row as two editable, visible text values: the 1-based row number and
 * the node address, both kept as strings.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Whitelist.Parameters
{
    public class ResultsExchangeWhiteList : Parameter
    {
        ParameterValue _numberAddress;
        ParameterValue _addressesDevice;
        public ResultsExchangeWhiteList()
        {
            _numberAddress = new ParameterValue { Editable = true, Editor = Editor.CreateCommonTextEditor(), Visible = true };
            _addressesDevice = new ParameterValue { Editable = true, Editor = Editor.CreateCommonTextEditor(), Visible = true };
            // The order of these adds sets the value indexes the page's columns use: index 0 reads
            // NumberAddress and index 1 reads AddressesDevice.
            Values.Add(_numberAddress);
            Values.Add(_addressesDevice);
        }
        public string NumberAddress
        {
            get => _numberAddress.Value as string;
            set => _numberAddress.Value = value;
        }
        public string AddressesDevice
        {
            get => _addressesDevice.Value as string;
            set => _addressesDevice.Value = value;
        }
    }
}
