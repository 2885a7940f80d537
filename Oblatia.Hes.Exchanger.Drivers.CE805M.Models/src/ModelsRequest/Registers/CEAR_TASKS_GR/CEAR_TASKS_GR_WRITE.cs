/*
 * Describes one task for register 210 and serializes it into a fixed 14-byte body with no register
 * id byte. The constructor checks the profile arguments only for profile-collection tasks and
 * otherwise stores its arguments as given. ToBytes writes the fields in a set order and splits the
 * two 16-bit profile fields into low byte then high byte.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_TASKS_GR;

public class CEAR_TASKS_GR_WRITE : RegisterAbstract
{
    public TaskType TaskType { get; }
    
    public byte TaskPriority { get; }
    
    public ProfileType ProfileCollectionDataType { get; }
    
    public ushort ProfileCollectionDepth { get; }
    
    public TaskValueCollectionFlags Units { get; }
    
    public TimeUnit PeriodUnit { get; }
    
    public byte Period { get; }
    
    public TimeUnit StartDelayUnit { get; }
    
    public byte StartPause { get; }
    
    public TimeUnit ExecutionLimitUnit { get; }
    
    public byte ExecutionLimit { get; }

    public AccountingGroupFlags AccountingGroups { get; }
    
    /// <summary>
    /// The profile arguments default to the default ProfileType and 0. For profile-collection
    /// tasks, the check throws only when a caller passes null explicitly; for any task type, null
    /// is then replaced by those same defaults.
    /// </summary>
    public CEAR_TASKS_GR_WRITE(TaskType taskType,
                               byte taskPriority,
                               TaskValueCollectionFlags units,
                               TimeUnit periodUnit,
                               byte period,
                               TimeUnit startPauseUnit,
                               byte startDelay,
                               TimeUnit executionLimitUnit,
                               byte executionLimit,
                               AccountingGroupFlags accountingGroups,
                               ProfileType? profileCollectionDataType = default(ProfileType), 
                               ushort? profileCollectionDepth = 0)
    {
        RegisterId = 210;
        if (taskType == TaskType.ProfileCollection)
        {
            if (!profileCollectionDataType.HasValue || !profileCollectionDepth.HasValue)
            {
                throw new ArgumentException("profileCollectionDataType and profileCollectionDepth must be set");
            }
        }
        
        TaskType = taskType;
        TaskPriority = taskPriority;
        ProfileCollectionDataType = profileCollectionDataType ?? default;
        ProfileCollectionDepth = profileCollectionDepth ?? 0;
        
        Units = units;
        PeriodUnit = periodUnit;
        Period = period;
        // Period, start pause and execution limit each go out as a unit byte followed by a
        // one-byte count.
        StartDelayUnit = startPauseUnit;
        StartPause = startDelay;
        ExecutionLimitUnit = executionLimitUnit;
        ExecutionLimit = executionLimit;
        AccountingGroups = accountingGroups;
    }

    /// <summary>
    /// Получить байты тела
    /// </summary>
    /// <returns></returns>
    public override Memory<byte> ToBytes()
    {
        // Byte order comes from explicit shifts, not from host order: a depth of 300 (0x012C) is
        // sent as 0x2C, then 0x01. Units and AccountingGroups are cast to byte, so only their low
        // 8 bits are sent.
        var result = new byte[]
        {
            (byte)TaskType,
            TaskPriority,
            
            (byte)ProfileCollectionDataType,
            (byte)((ushort)ProfileCollectionDataType >> 8),
            
            (byte)ProfileCollectionDepth,
            (byte)(ProfileCollectionDepth >> 8),
            
            (byte)Units,
            (byte)PeriodUnit,
            Period,        
            (byte)StartDelayUnit,        
            StartPause,        
            (byte)ExecutionLimitUnit,   
            ExecutionLimit,    
            
            (byte)AccountingGroups
        };
        return result;
    }
}
