using System.Collections;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input.Platform;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// The phone numbers of the modules to exchange with: added or edited in a small modal, pasted,
    /// copied, imported from and exported to a text file (one number a line).
    /// </summary>
    public partial class SubscribersViewModel : ObservableObject
    {
        /// <summary>
        /// Allows an optional + and 3 to 15 digits, with no spaces, dashes or brackets. For
        /// example, "+79001234567" passes and "8 900 123" does not.
        /// </summary>
        private static readonly Regex PhoneNumber = new(@"^\+?\d{3,15}$");

        [ObservableProperty] private ObservableCollection<Subscriber> subscribers = [];
        [ObservableProperty] private IList selectedSubscribers = new ObservableCollection<object>();
        [ObservableProperty] private int waitingTime = 60;
        [ObservableProperty] private bool isListFocused;
        [ObservableProperty] private bool isModalVisible;
        [ObservableProperty] private string modalNumber = "";
        [ObservableProperty] private string modalError = "";
        [ObservableProperty] private Subscriber modalSubscriber;
        [ObservableProperty] private bool isEdit;

        public bool IsFocused => IsListFocused || Subscribers.Any(x => x.IsFocused);

        partial void OnIsListFocusedChanged(bool value) => OnPropertyChanged(nameof(IsFocused));

        public void ShowModal()
        {
            ModalError = "";
            IsModalVisible = true;
        }

        [RelayCommand]
        public void AddNew()
        {
            ModalSubscriber = null;
            ModalNumber = "";
            IsEdit = false;
            ShowModal();
        }

        [RelayCommand]
        public void ApplyModal()
        {
            var number = ModalNumber?.Trim() ?? "";
            if (!PhoneNumber.IsMatch(number))
            {
                ModalError = Main.GetString("Lang_ValidatePhoneNumber", ResourceSource.UsbGsmTools);
                return;
            }
            // An edit changes the number in place. Adding skips a number already in the list, and
            // the modal closes either way.
            if (IsEdit && ModalSubscriber != null)
                ModalSubscriber.PhoneNumber = number;
            else if (Subscribers.All(x => x.PhoneNumber != number))
                Subscribers.Add(new Subscriber { PhoneNumber = number });
            IsModalVisible = false;
        }

        [RelayCommand]
        public void CloseModal() => IsModalVisible = false;

        [RelayCommand]
        public void Delete()
        {
            // The selection is copied first, because removing items changes the selection being
            // enumerated.
            foreach (var item in SelectedSubscribers.OfType<Subscriber>().ToList())
                Subscribers.Remove(item);
        }

        /// <summary>Adds every valid number of the lines that is not in the list yet.</summary>
        public void Import(List<string> lines)
        {
            // Trimming also drops the \r of Windows line ends in pasted text.
            foreach (var number in lines.Select(x => x.Trim()).Where(x => PhoneNumber.IsMatch(x)))
            {
                if (Subscribers.All(x => x.PhoneNumber != number))
                    Subscribers.Add(new Subscriber { PhoneNumber = number });
            }
        }

        public string[] Export() => Subscribers.Select(x => x.PhoneNumber).ToArray();

        [RelayCommand]
        public async Task Paste()
        {
            var text = await Clipboard()?.GetTextAsync()!;
            if (text != null)
                Import(text.Split('\n').ToList());
        }

        [RelayCommand]
        public async Task Copy()
        {
            var selected = SelectedSubscribers.OfType<Subscriber>().Select(x => x.PhoneNumber).ToArray();
            var clipboard = Clipboard();
            if (clipboard != null)
                await clipboard.SetTextAsync(string.Join("\n", selected.Length > 0 ? selected : Export()));
        }

        private static IClipboard Clipboard() =>
            (Avalonia.Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow?.Clipboard;
    }
}
