namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Действия - варианты кнопок в диалоге подтверждения действия
/// 
/// Возможные варианты кнопок:
/// Ok,
/// Cancel,
/// Ok_Cancel,
/// Yes,
/// No,
/// Yes_No, 
/// Yes_No_Cancel
/// </summary>
[Flags]
public enum DialogAction
{
    /// <summary>
    /// Each single button is a distinct bit, so combinations can be tested with HasFlag. Ok is 0x01
    /// and Cancel is 0x02, whatever the declaration order.
    /// </summary>
    none = 0,
    
    /// <summary>
    /// Кнопка "Cancel" обозначает отказ от подтверждения, в некоторых контекстах равносильно ответу "Нет"
    /// </summary>
    Cancel = 0x02, 
    
    /// <summary>
    /// Кнопка "OK"
    /// </summary>
    Ok = 0x01,

    /// <summary>
    /// Кнопка "Yes"
    /// </summary>
    Yes = 0x04, 
    
    /// <summary>
    /// Кнопка "No"
    /// </summary>
    No = 0x08,

    /// <summary>
    /// Кнопка "Information"
    /// </summary>
    Info = 0x10,

    /// <summary>
    /// Кнопка "Abort"
    /// </summary>
    Abort = 0x20,


    Ok_Cancel = Ok | Cancel, 
    Ok_Abort = Ok | Abort, 
    Ok_Cancel_Info = Ok | Cancel | Info, 
    Yes_No = Yes | No, 
    /// <summary>
    /// Yes_No_Cancel is 0x0E: Yes 0x04, No 0x08 and Cancel 0x02.
    /// </summary>
    Yes_No_Cancel = Yes_No | Cancel, 

}
