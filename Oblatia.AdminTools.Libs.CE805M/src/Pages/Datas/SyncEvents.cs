/*
 * Keeps the measurement-input controls and the shared observable value in step. The constructor
 * binds four public handler fields to private methods, which change the shared Controls instance
 * and the layout passed in. Changing the input type hides all input controls, clears the chosen
 * tags and text, then shows the controls for the new type. The MDI handler marks matching tags as
 * selected, and the serial-number handler rebuilds that control and puts it back in the layout.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.AdminTools.Libs.CE805M.Ports.Services;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas;

public class SyncEvents
{
    /// <summary>
    /// These are plain delegate fields, not events: the holder invokes them directly, and they are
    /// set once in the constructor.
    /// </summary>
    public EventHandler<int> MdiType;
    public EventHandler<object> Mdi;
    public EventHandler<MeasurementTagCategory> SerialNumbers;
    public EventHandler<string> Input;

    private ObservableValue  _observableValue;

    private Controls  _controls;

    private Callbacks _callbacks;

    private AtStackPanel _primaryLayout;

    public SyncEvents(ObservableValue observableValue, Controls controls, Callbacks callbacks, AtStackPanel primaryLayout)
    {
        MdiType = SyncMdiType;
        Mdi = SyncMdi;
        SerialNumbers = SyncSerialNumbers;
        Input = SyncInput;

        _controls = controls;
        _observableValue = observableValue;
        _callbacks = callbacks;
        _primaryLayout = primaryLayout;
    }
    
    /// <summary>
    /// The value is stored before parsing. Enum.TryParse accepts any numeric string, so a number
    /// with no matching member still parses, matches no case and leaves all four controls hidden.
    /// </summary>
    private void SyncMdiType(object sender, int value)
    {
        _controls.MdiType.Value = value;

        if (Enum.TryParse(typeof(MeasInputTypes), value.ToString(), out var obj) && obj is MeasInputTypes mit)
        {
            // Everything is hidden and reset first, so switching types never leaves a control from
            // the previous type visible. AllConfiguredMdi therefore shows none of them.
            _controls.MdiEnumeration.Visible = false;
            _controls.MdiSerialNumber.Visible = false;
            _controls.DataReceiptButton.Visible = false;
            _controls.MdiInput.Visible = false;

            _observableValue.MDI = Array.Empty<MeasurementDataTag>();
            _observableValue.Input = "";

            switch (mit)
            {
                case MeasInputTypes.AllConfiguredMdi:
                    break;

                case MeasInputTypes.TextInput:
                    _controls.MdiInput.Visible = true;
                    break;

                case MeasInputTypes.Enumeration:
                    _controls.MdiEnumeration.Visible = true;
                    break;

                case MeasInputTypes.SerialNumber:
                    _controls.MdiSerialNumber.Visible = true;
                    // Only serial-number mode also shows the data receipt button.
                    _controls.DataReceiptButton.Visible = true;
                    break;
            };
        }
        else
        {
            throw new ArgumentException(Main.GetString("Error_NoItemsProvided") + " mdi");
        }
    }
    
    /// <summary>
    /// Both controls' Tag must already hold a MeasurementTagCategory, or the casts fail.
    /// ToDictionary throws if the incoming tags repeat a Symbol.
    /// </summary>
    private void SyncMdi(object sender, object value)
    {
        var tags = DatasPageHelper.GetObjectTags(value);
        var enumTags = ((MeasurementTagCategory)_controls.MdiEnumeration.Tag!).Tags;
        var snTags = ((MeasurementTagCategory)_controls.MdiSerialNumber.Tag!).Tags;
        var valueDict = tags.ToDictionary(val => val.Symbol);

        _controls.MdiEnumeration.Value = GetSelectedTags(enumTags, valueDict);
        _controls.MdiSerialNumber.Value = GetSelectedTags(snTags, valueDict);
        // The text box is refilled from the observable value, not from the argument.
        _controls.MdiInput.Value = _observableValue.Input;
    }

    private void SyncSerialNumbers(object sender, MeasurementTagCategory value)
    {
        // Removing the old control first keeps the index below correct. Insert(2) needs at least
        // two other children in the layout, or it throws.
        _primaryLayout.Children.Remove(_controls.MdiSerialNumber);

        _controls.MdiSerialNumber = Controls.CreateMdiSerialNumber(value);
        // The control stays disabled while the observable value holds no serial-number tags, and
        // hidden in AllConfiguredMdi mode.
        _controls.MdiSerialNumber.IsEnabled = _observableValue.SerialNumbers.Tags.Count > 0;
        _controls.MdiSerialNumber.ValueUpdated += _callbacks.MdiSerialNumber;
        _controls.MdiSerialNumber.Visible = _observableValue.MdiType != (int)MeasInputTypes.AllConfiguredMdi;

        _primaryLayout.Children.Insert(2, _controls.MdiSerialNumber);

        _controls.MdiSerialNumber.SetProperty<Width, double>(175d);
    }

    private void SyncInput(object sender, string value)
    {
        _controls.MdiInput.Value = value;
    }

    /// <summary>
    /// Sets Selected on every tag in the category: true if its Symbol appears in valueDict, false
    /// otherwise. It returns the selected ones in category order, and ToArray forces this to run.
    /// Example: category A, B, C with incoming C, A gives [A, C] and clears B.
    /// </summary>
    private MeasurementDataTag[] GetSelectedTags(ObservableCollection<MeasurementDataTag> tags, Dictionary<string, MeasurementDataTag> valueDict)
        => tags
            .Select(tag =>
            {
                tag.Selected = valueDict.ContainsKey(tag.Symbol);
                return tag;
            })
            .Where(tag => tag.Selected)
            .ToArray();
}
