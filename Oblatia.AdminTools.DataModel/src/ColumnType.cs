namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Описание типов вида столбцов таблиц.
/// </summary>
public enum ColumnType
{
    /// <summary>
    /// Содержит текст без форматирования.
    /// </summary>
    Text,

    /// <summary>
    /// Содержит элемент, который может находиться в двух логических состояниях.
    /// </summary>
    CheckBox,

    /// <summary>
    /// В ячейке для выбора значения будет использоваться элемент управления "выпадающий список".
    /// </summary>
    ComboBox,
    // Names callers use for the members above.
    Common = Text, Int = Text, Rectangle = Text
}
