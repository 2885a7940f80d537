namespace Oblatia.Cloud.Primitives.Flasher;

/// <summary>
/// Firmware package for flashing one or more device models.
/// Describes binary image, allowed upgrade path, authorship and integrity information.
/// </summary>
/// <remarks>
/// This model is a pure data transfer object (DTO): it contains only data and has no behavior or validation logic.
///
/// The binary representation of the firmware image uses <see cref="ReadOnlyMemory{Byte}"/>. The underlying
/// buffer may be backed by managed memory or an unmanaged allocation (for example, 
/// <see cref="System.Runtime.InteropServices.NativeMemory.Alloc(nuint)"/> or the unsafe cast of the array in unmanaged memory),
/// and is therefore under the control of the communication layer.
/// </remarks>
public sealed class FirmwareContainer
{
    /// <summary>
    /// Unique identifier of the firmware container.
    /// </summary>
    public Guid ContainerId { get; set; } = Guid.NewGuid();

    /// <summary>
    /// Identifier (complex) of the rights owner (company, department, etc.) that created this firmware container.
    /// </summary>
    public Guid AuthorId { get; set; } = Guid.Empty;

    /// <summary>
    /// Device model identifier for which firmware is intended.
    /// </summary>
    public string DeviceType { get; set; } = string.Empty;

    /// <summary>
    /// Human-readable version string of the firmware image.
    /// </summary>
    public string FirmwareVersion { get; set; } = string.Empty;

    /// <summary>
    /// Optional human-readable description of the firmware.
    /// </summary>
    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// File name of the firmware image.
    /// </summary>
    public string FileName { get; set; } = string.Empty;

    /// <summary>
    /// Minimal firmware version from which direct update to this version is allowed.
    /// </summary>
    public string? AllowedFromVersion { get; set; }

    /// <summary>
    /// Optional SHA-256 hash of the original source firmware image.
    /// </summary>
    public ReadOnlyMemory<byte>? SourceHash { get; set; }

    /// <summary>
    /// Timestamp when this firmware container was created.
    /// Expected to be represented with UTC offset if available.
    /// </summary>
    public DateTimeOffset CreationDate { get; set; }

    /// <summary>
    /// Binary firmware image. The actual memory ownership is controlled externally
    /// (native or pinned managed buffer, etc.).
    /// </summary>
    public ReadOnlyMemory<byte> FirmwareBytesMemory { get; set; }
}
