namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ProfTimePeriod;

/// <summary>
/// Единица измерения интервала профиля мощности
/// </summary>
public enum ProfTimePeriodUnit : byte
{
    /// <summary>
    /// Starts at 1, so 0 has no name. These codes differ from Tasks.TimeUnit, where Minute is 2.
    /// </summary>
    Minute = 1, 
    Hour = 2,  
    Day = 3,  
    Mounth = 4 
}
