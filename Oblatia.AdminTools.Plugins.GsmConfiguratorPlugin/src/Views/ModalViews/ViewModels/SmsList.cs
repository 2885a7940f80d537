/*
 * Holds a bindable list of SMS items plus a first-list flag and firmware version text; the toolkit
 * generates change-notifying properties from these fields.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;

public partial class SmsList : ObservableObject
{
    [ObservableProperty] private bool isFirstList;
    /// <summary>
    /// Starts as an empty collection rather than null, so bindings see no items until one is added
    /// or the collection is replaced.
    /// </summary>
    [ObservableProperty] private ObservableCollection<SmsItem> _smsItems = new ObservableCollection<SmsItem>();
    [ObservableProperty] private string _firmwareVersion = "";
}
