/*
 * Code-behind for a subscriber list view that works through the SettingsViewModel found in its
 * DataContext. Double-tapping a list entry loads that subscriber and its phone number into the
 * Subscribers view model, turns on edit mode and shows the modal. The open and save buttons use
 * the top-level StorageProvider pickers for plain-text files. Opening imports the file's lines
 * into that same Subscribers view model, and saving writes out its exported strings.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;


namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class CustomersView : UserControl
{
    public CustomersView()
    {
        InitializeComponent();
    }

    private void ListBoxItem_DoubleTapped(object sender, global::Avalonia.Input.TappedEventArgs e)
    {
        var subscribersViewModel = (this.DataContext! as SettingsViewModel)?.Subscribers;
        if (subscribersViewModel is null)
            return;

        // The sender must be a DockPanel whose DataContext is a Subscriber. A tap from any other
        // element is ignored.
        if ((sender as DockPanel)?.DataContext is not Subscriber subscriber)
            return;

        // The modal's subscriber and number fields are filled in before edit mode is set and
        // ShowModal is called.
        subscribersViewModel.ModalSubscriber = subscriber;
        subscribersViewModel.ModalNumber = subscriber.PhoneNumber;
        subscribersViewModel.IsEdit = true;
        subscribersViewModel.ShowModal();


    }
    private async void OpenFileButton_Clicked(object sender, RoutedEventArgs args)
    {
        var topLevel = TopLevel.GetTopLevel(this);
        var files = await topLevel.StorageProvider.OpenFilePickerAsync(new FilePickerOpenOptions
        {
            Title = GsmUsbModemTools.Properties.Resources.Lang_OpenCustomerFile,
            AllowMultiple = false,
            FileTypeFilter = [FilePickerFileTypes.TextPlain]
        });

        // Because AllowMultiple is false, at most one file is returned. An empty list means the
        // picker was cancelled.
        if (files.Count >= 1)
        {
            await using var stream = await files[0].OpenReadAsync();
            using var streamReader = new StreamReader(stream);
            // Splitting on "\n" alone leaves a trailing "\r" on each line of a CRLF file. A file
            // that ends with a newline also gives an empty last entry, and Import receives all of
            // these unchanged.
            List<string> fileContent = (await streamReader.ReadToEndAsync()).Split("\n").ToList();

            var settingsViewModel = this.DataContext as SettingsViewModel;
            if (settingsViewModel is not null)
            {
                settingsViewModel.Subscribers.Import(fileContent);
            }
        }
    }

    private async void SaveFileButton_Clicked(object sender, RoutedEventArgs args)
    {
        var topLevel = TopLevel.GetTopLevel(this);
        var file = await topLevel.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = GsmUsbModemTools.Properties.Resources.Lang_SaveCustomerFile,
            SuggestedFileName = "PhoneNumbersList",
            FileTypeChoices = [FilePickerFileTypes.TextPlain]
        });

        // A null result means the save dialog was cancelled.
        if (file is not null)
        {
            // Open writing stream from the file.
            await using var stream = await file.OpenWriteAsync();
            using var streamWriter = new StreamWriter(stream);
            {
                var settingsViewModel = this.DataContext as SettingsViewModel;
                if (settingsViewModel is not null)
                {
                    var exportSubscribersArray = settingsViewModel.Subscribers.Export();
                    foreach (var item in exportSubscribersArray)
                    {
                        // Each exported string is written as its own line, using the writer's
                        // newline.
                        await streamWriter.WriteLineAsync(item);
                    }
                }
            }
        }
    }
}
