/*
 * Holds an observable caption and value pair; the toolkit generates change-notifying properties,
 * and both start as empty strings.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.DataModel;

public partial class RecordValue : ObservableObject
{
    [ObservableProperty] 
    [NotNull] private string? _value = "";
    
    [ObservableProperty] 
    [NotNull] private string? _caption = "";
}
