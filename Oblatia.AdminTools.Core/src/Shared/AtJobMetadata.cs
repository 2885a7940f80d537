namespace Oblatia.AdminTools.Core.Shared;

/// <summary>
/// Base of the data that a kind of job keeps about its run (e.g. the devices of an exchange).
/// </summary>
public abstract class AtJobMetadata;
