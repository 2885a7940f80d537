namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// A library that works through the host's runtime; the loader sets Runtime after creating it.
/// </summary>
public interface IRuntimeRequiredLibrary
{
    Runtime Runtime { get; set; }
}
