namespace Oblatia.AdminTools.Libs.CE805M.Common.Enums;

public enum InputTypes
{
    /// <summary>
    /// Ввод с клавиатуры.
    /// </summary>
    InputTextBox = 0,

    /// <summary>
    /// Selection from a fixed list.
    /// </summary>
    InputComboBox = 1,

    InputComboBoxWithButton = 2,

    /// <summary>
    /// Все измерения / все запрограммированные МДИ
    /// </summary>
    ReadAll = 3,
}
