/*
 * Job lifecycle states, each shown through a localized resource name.
 */
using Oblatia.AdminTools.SharedResources.Properties;
using System.ComponentModel.DataAnnotations;

namespace Oblatia.AdminTools.Core.Models;

public enum AtJobStatus
{
    /// <summary>
    /// none is member zero, so a status holds it before anything assigns one.
    /// </summary>
    [Display(ResourceType = typeof(Resources), Name = nameof(Resources.AtJobStatus_none))]
    none,
    /// <summary>
    /// Each Name uses nameof, so renaming a resource property fails compilation instead of breaking
    /// the display text at runtime.
    /// </summary>
    [Display(ResourceType = typeof(Resources), Name = nameof(Resources.AtJobStatus_Scheduled))]
    Scheduled,
    [Display(ResourceType = typeof(Resources), Name = nameof(Resources.AtJobStatus_Running))]
    Running,
    [Display(ResourceType = typeof(Resources), Name = nameof(Resources.AtJobStatus_Complete))]
    Complete,
    [Display(ResourceType = typeof(Resources), Name = nameof(Resources.AtJobStatus_Cancelled))]
    Cancelled,
    [Display(ResourceType = typeof(Resources), Name = nameof(Resources.AtJobStatus_Error))]
    Error
}
