using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.RegisterMonitor;

/// <summary>
/// The byte values 0 and 1 are explicit. JSON stores the names.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
[SuppressMessage("Style", "IDE1006:Стили именования", Justification = "<Ожидание>")]
public enum MonitorEvent : byte
{
    /// <summary>
    /// Открытие крышки клеммной колодки
    /// </summary>
    TerminalBlockCoverOpening = 0x00,

    /// <summary>
    /// Открытие крышки корпуса прибора
    /// </summary>
    CaseCoverOpening = 0x01,
    // names the relay page uses
    HighButtonCover = TerminalBlockCoverOpening,
    CaseCover = CaseCoverOpening,
    // names the CE308 relay page uses
    BlockOpen = TerminalBlockCoverOpening,
    CaseOpen = CaseCoverOpening,
}
