namespace Oblatia.Cloud.Primitives.Exchange.Seal;

/// <summary>
/// Текущее состояние электронных пломб корпуса и крышки клеммника.
/// </summary>
public record SealsStateDTO(CaseSeal CaseSeal, TerminalCoverSeal TerminalCoverSeal);
