namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Типы контролов для отображения и редактирования значения параметров.
/// </summary>
public enum EditorsTypes
{
    /// <summary>
    /// Values are implicit, from Group at 0 through DateTimeSelector at 13.
    /// </summary>
    Group,
    Label,
    TextBox,
    TextArea,
    PasswordBox,
    CheckBox,
    ComboBox,
    ListBox,
    Image,
    TariffSchedulesEditor,
    TimeSpan,
    FileSelector,
    DateSelector,
    DateTimeSelector,
    // Names callers use for the members above.
    Checkbox = CheckBox,
    Checker = ListBox, Physics = ListBox,
    Timespan = TimeSpan, TextSpin = TimeSpan
}
