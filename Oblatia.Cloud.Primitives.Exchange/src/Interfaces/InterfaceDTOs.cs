using System.ComponentModel.DataAnnotations;

namespace Oblatia.Cloud.Primitives.Exchange.Interfaces;

/// <summary>
/// Профиль активного интерфейса для порта
/// </summary>
public record PortActiveComProfileDTO(
    /// <summary>
    /// Профиль активного интерфейса
    /// </summary>
    IEnumerable<PortActiveComProfile> PortActiveComProfile);

/// <summary>
/// Профиль активного интерфейса для порта
/// </summary>
public record PortActiveComProfile(
    /// <summary>
    /// Порт
    /// </summary>
    Port Port,
    /// <summary>
    /// Профиль активного интерфейса
    /// </summary>
    ActiveComProfile ActiveComProfile);

/// <summary>
/// Блокировка записи без нажатия кнопки ДСТП
/// </summary>
public record BlockWritingWithoutPressingDstpButtonDTO(
    /// <summary>
    /// Блокировка записи без нажатия кнопки ДСТП
    /// </summary>
    [Required]
    [property: StringFamilyProperty(StringFamily.Properties)]
    bool? Opto,
    /// <summary>
    /// Блокировка записи без нажатия кнопки ДСТП
    /// </summary>
    [Required]
    [property: StringFamilyProperty(StringFamily.Properties)]
    bool? Com1,
    /// <summary>
    /// Блокировка записи без нажатия кнопки ДСТП
    /// </summary>
    [Required]
    [property: StringFamilyProperty(StringFamily.Properties)]
    bool? Com2,
    /// <summary>
    /// Блокировка записи без нажатия кнопки ДСТП
    /// </summary>
    [Required]
    [property: StringFamilyProperty(StringFamily.Properties)]
    bool? Com3)
{
    public object this[int i] => i switch
    {
        0 => Opto,
        1 => Com1,
        2 => Com2,
        3 => Com3,
        _ => throw new IndexOutOfRangeException()
    };

    /// <summary>
    /// Gets value type interface permission from name port
    /// </summary>
    public bool? GetInterfacePermission(Port port) => port switch
    {
        Port.OPTO => Opto,
        Port.COM1 => Com1,
        Port.COM2 => Com2,
        Port.COM3 => Com3,
        _ => null
    };
}
