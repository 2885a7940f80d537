/*
 * View model for a GSM module's network settings, built on three ModulParameter objects (network
 * type, frequency range, network priority) and the combo box lists they are chosen from. The
 * constructor forwards any change inside those parameters as one notification. UpdateFromModel
 * finds the module's 0x45 parameter group, takes its localized title, fills the priority list and
 * value from entry 2, and splits entry 1's fixed values into type and range lists. It also unpacks
 * entry 1's byte into the two selections. ToggleSelection sets the send flag on all three
 * parameters together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;

public partial class Networking : ModulSettings
{
    /// <summary>
    /// Placeholder title, replaced by the model's localized title once UpdateFromModel finds the
    /// 0x45 group.
    /// </summary>
    [ObservableProperty]
    private string displayName = "Тип сети";

    private ObservableCollection<ComboBoxItem> networkTypes;
    /// <summary>
    /// Shares Header 0x45 and Index 1 with selectedFreqRange, because both values are unpacked from
    /// the same byte of entry 1.
    /// </summary>
    private ModulParameter selectedNetworkType = new ModulParameter
    {
        Header = 0x45,
        Index = 1,
        Value = 0,
        Name = "Выбор сети"
    };

    private ObservableCollection<ComboBoxItem> freqRanges;
    private ModulParameter selectedFreqRange = new ModulParameter
    {
        Header = 0x45,
        Index = 1,
        Value = 0,
        Name = "Частотный диапазон"
    };

    private ObservableCollection<ComboBoxItem> netPriorities;
    private ModulParameter selectedNetPriority = new ModulParameter
    {
        Header = 0x45,
        Index = 2,
        Value = 0,
        Name = "Приоритет сетей"
    };

    public ModulParameter SelectedNetworkType
    {
        get => selectedNetworkType;
        set => SetProperty(ref selectedNetworkType, value);
    }
    public ObservableCollection<ComboBoxItem> NetworkTypes
    {
        get => networkTypes;
        set => SetProperty(ref networkTypes, value);
    }

    public ModulParameter SelectedFreqRange
    {
        get => selectedFreqRange;
        set => SetProperty(ref selectedFreqRange, value);
    }
    public ObservableCollection<ComboBoxItem> FreqRanges
    {
        get => freqRanges;
        set => SetProperty(ref freqRanges, value);
    }

    public ModulParameter SelectedNetPriority
    {
        get => selectedNetPriority;
        set => SetProperty(ref selectedNetPriority, value);
    }
    public ObservableCollection<ComboBoxItem> NetPriorities
    {
        get => netPriorities;
        set => SetProperty(ref netPriorities, value);
    }

    public Networking()
    {
        SelectedNetworkType.PropertyChanged += PropChange;
        SelectedFreqRange.PropertyChanged += PropChange;
        SelectedNetPriority.PropertyChanged += PropChange;
    }
    private void PropChange(object sender, PropertyChangedEventArgs e)
    {
        // Every inner parameter change is raised under the single name "PropChange", so listeners
        // cannot tell which of the three parameters changed.
        OnPropertyChanged(nameof(PropChange));
    }

    public override void UpdateFromModel(GsmModel model, string locale)
    {
        // Called before the group lookup, so it runs even when the model has no 0x45 group.
        SelectedFreqRange.UpdateFromModel(model, locale);
        var a = model.GetParametrs().FirstOrDefault(x => x.Header == (uint)SelectedNetworkType.Header);
        // With no matching group, the lists, values and title keep whatever they held before.
        if (a is null)
            return;
        DisplayName = a.Title[locale];
        // The "as" cast yields null for an entry of another type, and then the priority list and
        // value are left unchanged.
        var netPriority = a.GsmValues.FirstOrDefault(x => x.ShowIndex == SelectedNetPriority.Index) as GsmValueFixed;
        if (netPriority is not null)
        {
            NetPriorities = new ObservableCollection<ComboBoxItem>(netPriority.GetComboBoxItemsByte(locale));
            SelectedNetPriority.Value = Convert.ToByte(((GsmValueUInt8)netPriority).Value);
        }

        #region FreqRanges,NetworkTypes
        var networkType = a.GsmValues.FirstOrDefault(x => x.ShowIndex == SelectedFreqRange.Index) as GsmValueFixed;

        if (networkType is not null && networkType.FixedValues.Count > 0)
        {
            List<ComboBoxItem> networkTypesS = [];
            List<ComboBoxItem> freqRangesS = [];

            // The first four fixed values become network types and the rest frequency ranges; six
            // values give four types and two ranges.
            int splitIndex = 4;

            for (int i = 0; i < networkType.FixedValues.Count; i++)
            {
                FixedValue item = networkType.FixedValues[i];
                if (i < splitIndex)
                {
                    networkTypesS.Add(new ComboBoxItem { Name = item.Name[locale], Key = Convert.ToInt32(item.Value) });
                }
                else
                {
                    freqRangesS.Add(new ComboBoxItem { Name = item.Name[locale], Key = Convert.ToInt32(item.Value) });
                }
            }

            NetworkTypes = new ObservableCollection<ComboBoxItem>(networkTypesS);
            FreqRanges = new ObservableCollection<ComboBoxItem>(freqRangesS);
        }

        #endregion

        // Decoding still runs when the entry exists but has no fixed values, even though the lists
        // were not rebuilt.
        if (networkType is null)
            return;

        byte bits = Convert.ToByte(((GsmValueUInt8)networkType).Value);
        // Only the low four bits are kept: 0x3B becomes 0x0B (1011), giving type 3 (low two bits)
        // and range 2 (bits 2–3).
        bits = Convert.ToByte(bits & 0x0F);
        var netType = (bits & 0x03);
        var freq = (bits >> 0x02);
        SelectedNetworkType.Value = netType;
        SelectedFreqRange.Value = freq;
    }
    public override void ToggleSelection(bool selected)
    {
        SelectedNetworkType.IsToSend = selected;
        SelectedFreqRange.IsToSend = selected;
        SelectedNetPriority.IsToSend = selected;
    }
}
