/*
 * Converts between the driver's task description and the local task list. ToTaskTypeList flattens
 * a task answer into one TaskTypesListEnum value, consulting the profile data type only for
 * profile-collection tasks. GetTaskTypes goes the other way, from a numeric code to the driver's
 * task and profile pair. Unmapped input throws ArgumentOutOfRangeException in both directions.
 */
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Common.Mappers;

public static class TaskTypeMapper
{
    /// <summary>
    /// Returns the local task kind for a task answer. For example, a ProfileCollection task with
    /// ProfileType.PowerMaximums yields CollectingPowerMaxima, while a TimeSync task yields
    /// SynchronizationMetersTime whatever its profile field holds.
    /// </summary>
    public static TaskTypesListEnum ToTaskTypeList(CEAR_TASKS_GR_ANSWER taskType)
    {
        // A null answer is reported with ArgumentOutOfRangeException, the same exception type as
        // an unknown task or profile.
        if (taskType is null)
        {
            throw new ArgumentOutOfRangeException(nameof(taskType));
        }
        
        // Profile collection is the only task type split further by ProfileCollectionDataType; an
        // unknown profile type throws just as an unknown task type does.
        return taskType.TaskType switch
        {
            TaskType.Absent => TaskTypesListEnum.None,
            TaskType.ProfileCollection => taskType.ProfileCollectionDataType switch
            {
                ProfileType.TotalEndOfMonth => TaskTypesListEnum.CollectingValueEndOfTheMonth,
                ProfileType.TotalEndOfDay => TaskTypesListEnum.CollectingValueEndOfTheDay,
                ProfileType.TotalCurrentValues => TaskTypesListEnum.CollectingCurrentValuesCumulativeTotal,
                ProfileType.CommercialProfile => TaskTypesListEnum.CollectingCommercialProfile,
                ProfileType.CircuitParameters => TaskTypesListEnum.CollectionInstantaneousValuesNetworkParameters,
                ProfileType.TechnicalProfile => TaskTypesListEnum.CollectionTechnicalProfile,
                ProfileType.PowerMaximums => TaskTypesListEnum.CollectingPowerMaxima,
                _ => throw new ArgumentOutOfRangeException(nameof(taskType)),
            },
            TaskType.JournalsCollection => TaskTypesListEnum.CollectingLogs,
            TaskType.TimeSync => TaskTypesListEnum.SynchronizationMetersTime,
            TaskType.SelfTest => TaskTypesListEnum.SelfTest,
            TaskType.DailyDataCollection => TaskTypesListEnum.DailyCollection,
            TaskType.IDCSState => TaskTypesListEnum.ReadingStatesDiscreteIO,
            _ => throw new ArgumentOutOfRangeException(nameof(taskType))
        };
    }

    /// <summary>
    /// Maps a numeric task code to the driver's task and profile types. Codes 1 to 7 select the
    /// profile collection kinds in order, so 5 gives (ProfileCollection, CircuitParameters).
    /// </summary>
    public static (TaskType, ProfileType?) GetTaskTypes(int? taskParameters)
    {
        // A null code throws the same exception as an out-of-range one.
        if (taskParameters == null)
        {
            throw new ArgumentOutOfRangeException(nameof(taskParameters));
        }
        
        // Non-profile tasks return default(ProfileType) rather than null, even though the tuple allows
        // null. Codes outside 0 to 12 throw.
        return taskParameters switch
        {
            0 => (TaskType.Absent, default(ProfileType)),
            1 => (TaskType.ProfileCollection, ProfileType.TotalEndOfMonth),
            2 => (TaskType.ProfileCollection, ProfileType.TotalEndOfDay),
            3 => (TaskType.ProfileCollection, ProfileType.TotalCurrentValues),
            4 => (TaskType.ProfileCollection, ProfileType.CommercialProfile),
            5 => (TaskType.ProfileCollection, ProfileType.CircuitParameters),
            6 => (TaskType.ProfileCollection, ProfileType.TechnicalProfile),
            7 => (TaskType.ProfileCollection, ProfileType.PowerMaximums),
            8 => (TaskType.JournalsCollection, default(ProfileType)),
            9 => (TaskType.TimeSync, default(ProfileType)),
            10 => (TaskType.SelfTest, default(ProfileType)),
            11 => (TaskType.DailyDataCollection, default(ProfileType)),
            12 => (TaskType.IDCSState, default(ProfileType)),
            _ => throw new ArgumentOutOfRangeException(nameof(taskParameters))
        };
    }
}
