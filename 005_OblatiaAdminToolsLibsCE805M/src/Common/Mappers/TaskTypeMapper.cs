using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Common.Mappers;

/// <summary>
/// Converts the device's task codes into the tool's task list and back, throwing on any code it
/// does not know.
/// </summary>
public static class TaskTypeMapper
{
    /// <summary>
    /// The task list has one entry per profile kind, so a profile-reading task is resolved by its
    /// profile type as well as its task type.
    /// </summary>
    public static TaskTypesListEnum ToTaskTypeList(CEAR_TASKS_GR_ANSWER taskType)
    {
        // A null answer is rejected with ArgumentOutOfRangeException, not ArgumentNullException,
        // so callers catching one exception type see both cases.
        if (taskType is null)
        {
            throw new ArgumentOutOfRangeException(nameof(taskType));
        }
        
        // A task or profile type not listed here throws instead of falling back to None.
        return taskType.TaskType switch
        {
            TaskType.None => TaskTypesListEnum.None,
            TaskType.ReadingProfileData => taskType.ProfileCollectionDataType switch
            {
                ProfileType.ProfileCommercial => TaskTypesListEnum.CollectingValueEndOfTheMonth,
                ProfileType.ProfileTechnical => TaskTypesListEnum.CollectingValueEndOfTheDay,
                ProfileType.CumulativePower => TaskTypesListEnum.CollectingCurrentValuesCumulativeTotal,
                ProfileType.DataBank => TaskTypesListEnum.CollectingCommercialProfile,
                ProfileType.PowerMeter => TaskTypesListEnum.CollectionInstantaneousValuesNetworkParameters,
                ProfileType.ProfileMfr => TaskTypesListEnum.CollectionTechnicalProfile,
                ProfileType.PowerMaximum => TaskTypesListEnum.CollectingPowerMaxima,
                _ => throw new ArgumentOutOfRangeException(nameof(taskType)),
            },
            TaskType.ReadJournal => TaskTypesListEnum.CollectingLogs,
            TaskType.JournalEntry => TaskTypesListEnum.SynchronizationMetersTime,
            TaskType.Autotest => TaskTypesListEnum.SelfTest,
            TaskType.ReadTimeAndIndex => TaskTypesListEnum.DailyCollection,
            TaskType.ReadInputOutputStatus => TaskTypesListEnum.ReadingStatesDiscreteIO,
            _ => throw new ArgumentOutOfRangeException(nameof(taskType))
        };
    }

    /// <summary>
    /// Splits a numeric task code from 0 to 12 into a task type and profile type. Codes 1 to 7 are
    /// profile reads, for example 3 gives (ReadingProfileData, CumulativePower).
    /// </summary>
    public static (TaskType, ProfileType?) GetTaskTypes(int? taskParameters)
    {
        // A null code throws ArgumentOutOfRangeException.
        if (taskParameters == null)
        {
            throw new ArgumentOutOfRangeException(nameof(taskParameters));
        }
        
        // Non-profile tasks return ProfileType.Off rather than null, even though the tuple allows
        // null. Codes outside 0 to 12 throw.
        return taskParameters switch
        {
            0 => (TaskType.None, ProfileType.Off),
            1 => (TaskType.ReadingProfileData, ProfileType.ProfileCommercial),
            2 => (TaskType.ReadingProfileData, ProfileType.ProfileTechnical),
            3 => (TaskType.ReadingProfileData, ProfileType.CumulativePower),
            4 => (TaskType.ReadingProfileData, ProfileType.DataBank),
            5 => (TaskType.ReadingProfileData, ProfileType.PowerMeter),
            6 => (TaskType.ReadingProfileData, ProfileType.ProfileMfr),
            7 => (TaskType.ReadingProfileData, ProfileType.PowerMaximum),
            8 => (TaskType.ReadJournal, ProfileType.Off),
            9 => (TaskType.JournalEntry, ProfileType.Off),
            10 => (TaskType.Autotest, ProfileType.Off),
            11 => (TaskType.ReadTimeAndIndex, ProfileType.Off),
            12 => (TaskType.ReadInputOutputStatus, ProfileType.Off),
            _ => throw new ArgumentOutOfRangeException(nameof(taskParameters))
        };
    }
}
