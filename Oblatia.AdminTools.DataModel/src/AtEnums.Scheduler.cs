using System.ComponentModel.DataAnnotations;


namespace Oblatia.AdminTools.DataModel
{
    /// <summary>
    /// Определяет состояние выполнения задания.
    /// </summary>
    public enum AtJobStatus
    {
        /// <summary>
        /// Операция не определена.
        /// </summary>
        [Display(Name = nameof(Properties.Resources.AtJobStatus_none), ResourceType = typeof(Properties.Resources))]
        none,
        /// <summary>
        /// Задача запланирована.
        /// </summary>
        [Display(Name = nameof(Properties.Resources.AtJobStatus_Scheduled), ResourceType = typeof(Properties.Resources))]
        Scheduled,
        /// <summary>
        /// Операция выполняется.
        /// </summary>
        [Display(Name = nameof(Properties.Resources.AtJobStatus_Running), ResourceType = typeof(Properties.Resources))]
        Running,
        /// <summary>
        /// Операция выполнена успешно.
        /// </summary>
        [Display(Name = nameof(Properties.Resources.AtJobStatus_Complete), ResourceType = typeof(Properties.Resources))]
        Complete,
        /// <summary>
        /// Операция отменена пользователем.
        /// </summary>
        [Display(Name = nameof(Properties.Resources.AtJobStatus_Cancelled), ResourceType = typeof(Properties.Resources))]
        Cancelled,
        /// <summary>
        /// Операция завершена с ошибкой.
        /// </summary>
        [Display(Name = nameof(Properties.Resources.AtJobStatus_Error), ResourceType = typeof(Properties.Resources))]
        Error
    };
}
