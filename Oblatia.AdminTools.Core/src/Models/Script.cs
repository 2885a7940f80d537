using System;
using System.Collections.Generic;

using Oblatia.AdminTools.Core.Extensions;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
/// This class represents a script which
/// is to be included in the automation
/// scenarios.
/// </summary>
public class Script
{
    private string _content = string.Empty;

    /// <summary>
    /// Unique identifier for the script.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// Name of the script.
    /// </summary>
    public required string Name { get; set; }

    /// <summary>
    /// Description of the script.
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Hash of the script.
    /// </summary>
    public string HashContent { get; set; } = string.Empty;

    /// <summary>
    /// Source code script.
    /// </summary>
    public required string Content
    {
        get => _content;
        set
        {
            _content = value;
            // Every assignment to Content recomputes HashContent, so a HashContent set earlier,
            // even in the same object initializer, is overwritten.
            HashContent = _content.ToSha256Hash();
        }
    }

    /// <summary>
    /// Timestamp of the creation of the script.
    /// </summary>
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// Timestamp of the last update of the script.
    /// </summary>
    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;

    public virtual ICollection<ScriptInScenario> ScriptInScenarios { get; set; } = [];
}
