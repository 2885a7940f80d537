using AdminTools.Common;
using AdminTools.Panels.DevicePages;
using AdminTools.ViewModels;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Oblatia.AdminTools.DataModel;

namespace AdminTools.Panels.NetTree;

/// <summary>
/// The forms of the net shown in the overlay: an object's caption, a device's form.
/// </summary>
public static class NetForms
{
    public static Control ObjectForm(NetTreeViewModel net, AtNetObject? netObject)
    {
        var caption = new TextBox { Text = netObject?.Caption ?? Strings.NewObject };
        // Focus is posted so it runs once the box is in the tree. Selecting all makes typing
        // replace the default caption.
        caption.AttachedToVisualTree += (_, _) => Avalonia.Threading.Dispatcher.UIThread.Post(() => { caption.Focus(); caption.SelectAll(); });
        var ok = new Button { Content = Strings.Save, IsDefault = true };
        ok.Click += async (_, _) =>
        {
            // A null object means a new one is added. Otherwise the given object is renamed. Empty
            // text is passed as "".
            if (netObject is null) await net.AddObject(caption.Text ?? "");
            else await net.RenameObject(netObject, caption.Text ?? "");
            net.CloseForm();
        };
        return Form(netObject is null ? Strings.AddObject : Strings.Edit, net.CloseForm, ok, Field(Strings.Name, caption));
    }

    public static Control DeviceForm(DeviceFormViewModel form)
    {
        var ok = new Button { Content = Strings.Save, IsDefault = true };
        // Cancel closes the form first, then lets the form undo its changes.
        var view = Form(form.IsNew ? Strings.AddDevice : Strings.Edit, async () => { form.Net.CloseForm(); await form.Cancel(); }, ok,
            Field(Strings.Name, new TextBox { [!TextBox.TextProperty] = new Binding(nameof(form.Caption)) { Mode = BindingMode.TwoWay } }),
            Field(Strings.SerialNumber, new TextBox { [!TextBox.TextProperty] = new Binding(nameof(form.SerialNumber)) { Mode = BindingMode.TwoWay } }),
            Field(Strings.DeviceLibrary, Combo(nameof(form.Libraries), nameof(form.SelectedLibrary), form.IsNew,
                new FuncDataTemplate<Oblatia.AdminTools.DataModel.Common.UILib.AtLibraryUI>((x, _) => new TextBlock { Text = $"{x?.Name} ({x?.Symbol})" }))),
            Field(Strings.DeviceVersion, Combo(nameof(form.Versions), nameof(form.SelectedVersion), form.IsNew)),
            Session(Strings.Address, nameof(form.SessionAddress)),
            Session(Strings.UserName, nameof(form.SessionUserName)),
            Session(Strings.Password, nameof(form.SessionPassword), '*'),
            Session(Strings.Timeout, nameof(form.SessionTimeout)),
            Field(Strings.Channel, Combo(nameof(form.ChannelLibraries), nameof(form.SelectedChannelLibrary), true)),
            Pages(form.ChannelPages),
            Field(Strings.Protocol, Combo(nameof(form.ProtocolLibraries), nameof(form.SelectedProtocolLibrary), true)),
            Pages(form.ProtocolPages));
        // When Save returns false the form stays open with what was entered.
        ok.Click += async (_, _) => { if (await form.Save()) form.Net.CloseForm(); };
        // Set after the controls are built. Their bindings resolve by property name against the
        // form.
        view.DataContext = form;
        return view;
    }

    /// <summary>
    /// The default char '\0' shows the text as typed. Only the password passes '*'.
    /// </summary>
    private static Control Session(string label, string property, char passwordChar = default)
        => Field(label, new TextBox { PasswordChar = passwordChar, [!TextBox.TextProperty] = new Binding(property) { Mode = BindingMode.TwoWay } });

    private static ComboBox Combo(string items, string selected, bool enabled, IDataTemplate? template = null) => new()
    {
        MinWidth = 240,
        IsEnabled = enabled,
        ItemTemplate = template,
        [!ItemsControl.ItemsSourceProperty] = new Binding(items),
        [!Avalonia.Controls.Primitives.SelectingItemsControl.SelectedItemProperty] = new Binding(selected) { Mode = BindingMode.TwoWay }
    };

    private static Control Pages(IEnumerable<SettingsPage> pages) => new ItemsControl
    {
        ItemsSource = pages,
        Margin = new Thickness(16, 0, 0, 0),
        ItemTemplate = new FuncDataTemplate<SettingsPage>((page, _) => page is null ? null : new PageView(page))
    };

    private static Control Field(string label, Control editor)
    {
        // Labels take a fixed 160-pixel column, and the editor takes the rest.
        var grid = new Grid { ColumnDefinitions = new ColumnDefinitions("160,*") };
        var text = new TextBlock { Text = label, VerticalAlignment = VerticalAlignment.Center };
        Grid.SetColumn(editor, 1);
        grid.Children.Add(text);
        grid.Children.Add(editor);
        return grid;
    }

    private static Control Form(string title, Action cancelled, Button ok, params Control[] fields)
    {
        // IsCancel lets Escape press Cancel, as IsDefault lets Enter press Save.
        var cancel = new Button { Content = Strings.Cancel, IsCancel = true };
        var panel = new StackPanel { Spacing = 6, MinWidth = 480 };
        panel.Children.Add(new TextBlock { Text = title, FontSize = 16, FontWeight = FontWeight.Bold });
        foreach (var f in fields) panel.Children.Add(f);
        panel.Children.Add(new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8, HorizontalAlignment = HorizontalAlignment.Right, Children = { ok, cancel } });
        cancel.Click += (_, _) => cancelled();
        // Past 640 pixels the form scrolls instead of growing.
        return new ScrollViewer { Content = panel, MaxHeight = 640 };
    }
}
