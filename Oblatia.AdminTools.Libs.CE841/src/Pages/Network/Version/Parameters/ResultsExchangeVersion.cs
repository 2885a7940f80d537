/*
 * Holds one row of the device version table as four parameter values, exposed as nullable string
 * properties. The first three are editable text cells, and their order in Values matches the
 * ValueIndex 0, 1 and 2 that VersionPage gives its columns. The fourth is a hidden, read-only
 * label that marks the coordinator row.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Version.Parameters;

public class ResultsExchangeVersion : Parameter
{
    private ParameterValue _numberAddress;
    private ParameterValue _adressesDevice;
    private ParameterValue _significantPartVersion;

    private ParameterValue _hasCco;
    public ResultsExchangeVersion() : base()
    {
        this._numberAddress = new ParameterValue()
        {
            Editable = true,
            Editor = Editor.CreateCommonTextEditor(),
            Visible = true,
        };
        this._adressesDevice = new ParameterValue()
        {
            Editable = true,
            Editor = Editor.CreateCommonTextEditor(),
            Visible = true,
        };

        this._significantPartVersion = new ParameterValue()
        {
            Editable = true,
            Editor = Editor.CreateCommonTextEditor(),
            Visible = true,
        };

        this._hasCco = new ParameterValue()
        {
            Editable = false,
            Editor = Editor.CreateLabel(),
            Visible = false,
        };


        // The table columns read cells by position in Values, so reordering these Adds would shift
        // the displayed cells.
        base.Values.Add(this._numberAddress);
        base.Values.Add(this._adressesDevice);
        base.Values.Add(this._significantPartVersion);
        base.Values.Add(this._hasCco);
    }
    public string? NumberAddress
    {
        // The as-cast yields null whenever the stored value is not a string.
        get => this._numberAddress.Value as string;
        set => this._numberAddress.Value = value;
    }
    public string? AdressesDevice
    {
        get => this._adressesDevice.Value as string;
        set => this._adressesDevice.Value = value;
    }
    public string? SignificantPartVersion
    {
        get => this._significantPartVersion.Value as string;
        set => this._significantPartVersion.Value = value;
    }
    /// <summary>
    /// Read sets this to "CCO" on the first row, and the ping routine compares against that exact
    /// text.
    /// </summary>
    public string? HasCco
    {
        get => this._hasCco.Value as string;
        set => this._hasCco.Value = value;
    }
  
}
