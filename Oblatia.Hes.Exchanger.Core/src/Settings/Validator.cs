using System.Diagnostics.CodeAnalysis;

// In the namespace that encloses every driver's, so inside a driver it is found before a
// System.ComponentModel.DataAnnotations.Validator brought in by a using directive.
namespace Oblatia.Hes.Exchanger;

/// <summary>
/// Checks a setting value (the typed value or its text); on failure error says why.
/// </summary>
public delegate bool Validator(object? value, [NotNullWhen(false)] out string? error);
