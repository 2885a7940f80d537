using System.Collections.Specialized;
using AdminTools.Common;
using AdminTools.Panels.DevicePages.Proprietary.Measurement;
using AdminTools.ViewModels.DevicePages;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Oblatia.AdminTools.DataModel;

namespace AdminTools.Panels.DevicePages;

/// <summary>
/// A device page: its commands, its groups of parameters (a row each: the check that marks it for
/// the exchange, the caption, the editors of its values, the state of its last exchange) and, for data
/// pages, the table of its data.
/// </summary>
public class PageView : UserControl
{
    public PageView(Page page, Action<AtCommand>? runCommand = null)
    {
        var commands = new ItemsControl
        {
            ItemsSource = page.Commands,
            ItemsPanel = new FuncTemplate<Panel?>(() => new WrapPanel()),
            ItemTemplate = new FuncDataTemplate<AtCommand>((command, _) =>
            {
                // A command kept out of the palette runs from the page's toolbar widgets: no button.
                if (command is { ShowInCommandPalette: false })
                    return new Panel();
                var button = new Button { Margin = new Thickness(0, 0, 4, 4), [!ContentProperty] = new Binding(nameof(AtCommand.Caption)) };
                button.Bind(IsEnabledProperty, new Binding(nameof(AtCommand.CanExecute)));
                button.Bind(IsVisibleProperty, new Binding(nameof(AtCommand.Visible)));
                button.Click += (_, _) => runCommand?.Invoke(command);
                return button;
            })
        };
        var groups = new ItemsControl
        {
            ItemsSource = page.Groups,
            ItemTemplate = new FuncDataTemplate<Group>((group, _) => GroupView(group, page))
        };
        var panel = new StackPanel { Spacing = 8, Margin = new Thickness(8), Children = { new TextBlock { Text = page is SettingsPage settings ? settings.Caption : page.Caption, FontSize = 16, FontWeight = FontWeight.Bold }, commands, groups } };
        if (page.Data is { } data && DataView(data) is { } dataView)
            panel.Children.Add(dataView);
        Content = new ScrollViewer { Content = panel, HorizontalScrollBarVisibility = Avalonia.Controls.Primitives.ScrollBarVisibility.Auto };
    }

    private static Control GroupView(Group group, Page page)
    {
        var rows = new StackPanel { Spacing = 2 };
        void Fill()
        {
            rows.Children.Clear();
            if (group.ShowTable && group.ParValueCaptions is { Count: > 0 } captions)
                rows.Children.Add(Row(new TextBlock { Text = group.ParameterCaptionColumnName ?? "", FontWeight = FontWeight.SemiBold },
                    captions.Select(x => (Control)new TextBlock { Text = x, MinWidth = 140, FontWeight = FontWeight.SemiBold }), null, null));
            foreach (var parameter in group.Parameters)
                rows.Children.Add(ParameterRow(parameter, page, group));
        }
        Fill();
        // A read may refill the rows on the exchange thread: the view follows on the UI thread.
        group.Parameters.CollectionChanged += (_, _) => Avalonia.Threading.Dispatcher.UIThread.Post(Fill);
        var view = new StackPanel();
        if (group.ShowTitle)
            view.Children.Add(new TextBlock { FontWeight = FontWeight.SemiBold, Margin = new Thickness(0, 6, 0, 2), [!TextBlock.TextProperty] = new Binding(nameof(Group.Caption)) { Source = group } });
        // The group's own buttons (special days: add, delete rows).
        if (group.Toolbar is { } toolbar)
            view.Children.Add(Widgets([toolbar], Orientation.Horizontal));
        // The group's "select all" (CheckAll, which a page may set too) ticks all its parameters for the exchange.
        if (page is not SettingsPage)
            view.Children.Add(new CheckBox { Content = Strings.SelectAll, [!Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty] = new Binding(nameof(Group.CheckAll)) { Source = group, Mode = BindingMode.TwoWay } });
        void TickAll() { foreach (var p in group.Parameters) p.State = group.CheckAll ? ParameterState.Checked : ParameterState.Unchecked; }
        if (group.CheckAll) TickAll();
        // The group's own check of its rows (special days: duplicate or blank rows) shows its errors
        // in red under the rows until they are put right.
        var errors = new TextBlock { Foreground = Brushes.Red, TextWrapping = TextWrapping.Wrap };
        void ShowErrors() { errors.Text = string.Join(Environment.NewLine, group.Errors); errors.IsVisible = group.Errors.Count > 0; }
        ShowErrors();
        group.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(Group.CheckAll)) TickAll(); else if (e.PropertyName == nameof(Group.Errors)) Avalonia.Threading.Dispatcher.UIThread.Post(ShowErrors); };
        view.Children.Add(rows);
        view.Children.Add(errors);
        view.Bind(IsVisibleProperty, new Binding(nameof(Group.Visible)) { Source = group });
        return view;
    }

    private static Control ParameterRow(Parameter parameter, Page page, Group group)
    {
        CheckBox? check = null;
        if (group.CheckBoxShow && page is not SettingsPage)
        {
            check = new CheckBox { MinWidth = 0, [!Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty] = new Binding(nameof(Parameter.State)) { Converter = CheckedConverter, Mode = BindingMode.TwoWay } };
        }
        var values = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 4 };
        // A page may give a value another editor (another list of items): its control is made anew.
        void EditorChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) { if (e.PropertyName == nameof(ParameterValue.Editor)) Avalonia.Threading.Dispatcher.UIThread.Post(Fill); }
        void Fill()
        {
            values.Children.Clear();
            foreach (var value in parameter.Values)
            {
                // A device's page refuses an entry that the value's own checks refuse; the device form checks them on Save.
                values.Children.Add(ParameterEditors.Create(parameter, value, page is not SettingsPage));
                value.PropertyChanged -= EditorChanged;
                value.PropertyChanged += EditorChanged;
            }
        }
        Fill();
        parameter.Values.CollectionChanged += (_, _) => Fill();
        var state = new Border { Width = 12, Height = 12, CornerRadius = new CornerRadius(6), [!Border.BackgroundProperty] = new Binding(nameof(Parameter.ExecState)) { Converter = ParameterEditors.ExecStateBrush } };
        var row = Row(new TextBlock { [!TextBlock.TextProperty] = new Binding(nameof(Parameter.Caption)), VerticalAlignment = VerticalAlignment.Center, TextWrapping = TextWrapping.Wrap },
            [values], check, state);
        row.DataContext = parameter;
        row.Bind(IsVisibleProperty, new Binding(nameof(Parameter.Visible)));
        return row;
    }

    private static Grid Row(Control caption, IEnumerable<Control> values, Control? check, Control? state)
    {
        var grid = new Grid { ColumnDefinitions = new ColumnDefinitions("24,240,*,20") };
        caption.Margin = new Thickness(0, 0, 8, 0);
        var valuesPanel = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 4 };
        foreach (var v in values) valuesPanel.Children.Add(v);
        if (check is not null) grid.Children.Add(check);
        Grid.SetColumn(caption, 1);
        Grid.SetColumn(valuesPanel, 2);
        grid.Children.Add(caption);
        grid.Children.Add(valuesPanel);
        if (state is not null)
        {
            Grid.SetColumn(state, 3);
            grid.Children.Add(state);
        }
        return grid;
    }

    private static readonly Avalonia.Data.Converters.IValueConverter CheckedConverter =
        new Avalonia.Data.Converters.FuncValueConverter<ParameterState, bool?>(
            state => state == ParameterState.Checked,
            isChecked => isChecked == true ? ParameterState.Checked : ParameterState.Unchecked);

    /// <summary>
    /// The table of a data page: measurements by channel and time, the three tables of a tariff
    /// schedule, the records of the selected journals, the rows of a common data page.
    /// </summary>
    private static Control? DataView(PageDataBase data) => data switch
    {
        // A measurement page's own inputs (quantities, tags, meters, its buttons) and period stand above its table.
        MeasurementPageData measurement => new StackPanel { Spacing = 8, Children = { Widgets([measurement.PrimaryLayout, measurement.SecondaryLayout], Orientation.Vertical),
            Period(measurement), MeasurementTableBuilder.CreateView(measurement) } },
        TariffSchedulerPageData tariff => TariffSchedulerPageViewModel.CreateView(tariff),
        JournalPageData journal => new StackPanel { Spacing = 8, Children = { ReadRange(journal), JournalsView(journal) } },
        CommonPageData common => CommonDataView(common),
        _ => null
    };

    private static Control JournalsView(JournalPageData data)
    {
        var panel = new StackPanel { Spacing = 8 };
        foreach (var journal in data.Journals)
        {
            // A TextBlock, not the caption itself: a CheckBox takes a string's first "_" as its access key.
            var check = new CheckBox { Content = new TextBlock { Text = journal.Caption }, [!Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty] = new Binding(nameof(JournalDescription.IsSelected)) { Source = journal, Mode = BindingMode.TwoWay } };
            var table = new ContentControl();
            void Fill() => table.Content = journal.Data.Count == 0 ? null : SimpleTable.Create("", [Strings.Time, .. journal.Parameters.Select(x => x.Caption)],
                journal.Data.Select(r => new[] { r.Fixed?.LocalDateTime.ToString() ?? "" }.Concat(journal.Parameters.Select(p =>
                    r.Parameters.TryGetValue(p.Symbol, out var v) ? p.ValueConverter?.Invoke(v.Value) ?? (v.Caption is { Length: > 0 } ? v.Caption : v.Value) : "")).ToArray()));
            Fill();
            journal.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(JournalDescription.Data)) Avalonia.Threading.Dispatcher.UIThread.Post(Fill); };
            journal.Data.CollectionChanged += (_, _) => Avalonia.Threading.Dispatcher.UIThread.Post(Fill);
            panel.Children.Add(new StackPanel { Children = { check, table } });
        }
        return panel;
    }

    private static Control CommonDataView(CommonPageData data)
    {
        var table = new ContentControl();
        void Fill()
        {
            try
            {
                // Taken row by row: a copy made while the exchange clears and refills the rows would miss or blank some.
                var rows = data.DataSource.Where(x => x is not null).ToList();
                // A page that asks for row checks (CE841 topology echo test) acts on the rows ticked.
                table.Content = SimpleTable.Create("", data.Columns.Select(x => x.Caption).ToList(),
                    rows.Select(p => data.Columns.Select(c => p.Values.ElementAtOrDefault(c.ValueIndex)?.ConvertValueToString() ?? "").ToArray()),
                    rowChecks: data.ShowCheckBox ? rows.Select(p => (Control)new CheckBox { MinWidth = 0, DataContext = p,
                        [!Avalonia.Controls.Primitives.ToggleButton.IsCheckedProperty] = new Binding(nameof(Parameter.State)) { Converter = CheckedConverter, Mode = BindingMode.TwoWay } }).ToList() : null,
                    cellEditor: (r, c) => rows[r] is { Editable: true } row && row.Values.ElementAtOrDefault(data.Columns[c].ValueIndex) is { Editable: true, Editor: not null } value
                        ? ParameterEditors.Create(row, value) : null);
            }
            catch (InvalidOperationException) { } // the exchange changed the rows meanwhile: its change brings another fill
        }
        Fill();
        // The page's exchange fills its rows on its own thread: the table follows on the UI thread.
        data.DataSource.CollectionChanged += (_, _) => Avalonia.Threading.Dispatcher.UIThread.Post(Fill);
        return data.Toolbar?.Values is { Count: > 0 } widgets ? new StackPanel { Spacing = 8, Children = { Widgets(widgets, Orientation.Vertical), table } } : table;
    }

    /// <summary>
    /// The period of a measurement page that reads over one (all but the static ones): From and To
    /// as the user enters them are the page data's, which a Read uses and the page keeps.
    /// </summary>
    private static Control Period(MeasurementPageData data)
    {
        if (data.TimePeriodKind == MeasurementDateTimePeriodKind.Static)
            return new Panel();
        ParameterValueWithCaption Bound(string caption, string property, Func<DateTime?> get, Action<DateTime?> set)
        {
            var value = new ParameterValueWithCaption { Caption = caption, Editor = Editor.CreateCommonDateTimeSelector(), Value = get() };
            value.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(ParameterValue.Value)) set(value.Value as DateTime?); };
            data.PropertyChanged += (_, e) => { if (e.PropertyName == property) Avalonia.Threading.Dispatcher.UIThread.Post(() => value.Value = get()); };
            return value;
        }
        return Widgets([Bound(Strings.From, nameof(data.From), () => data.From, x => data.From = x), Bound(Strings.To, nameof(data.To), () => data.To, x => data.To = x)], Orientation.Horizontal);
    }

    /// <summary>
    /// How a journals page reads, as the data pages' From/To: the page data's strategy (all, a depth back
    /// from now: a count of periods of a kind, or the interval From/To) and the settings of the one chosen.
    /// </summary>
    private static Control ReadRange(JournalPageData data)
    {
        ReadDataStrategy[] strategies = [ReadDataStrategy.All, ReadDataStrategy.Depth, ReadDataStrategy.Interval];
        MeasurementDateTimePeriodKind[] kinds = [MeasurementDateTimePeriodKind.Minutes, MeasurementDateTimePeriodKind.Hours, MeasurementDateTimePeriodKind.Days,
            MeasurementDateTimePeriodKind.Weeks, MeasurementDateTimePeriodKind.Months, MeasurementDateTimePeriodKind.Years, MeasurementDateTimePeriodKind.Decades];
        string[] kindCaptions = [Strings.Minutes, Strings.Hours, Strings.Days, Strings.Weeks, Strings.Months, Strings.Years, Strings.Decades];
        var depth = (ReadDataStrategySettingDepth)data.ReadSettings[ReadDataStrategy.Depth];
        var interval = (ReadDataStrategySettingInterval)data.ReadSettings[ReadDataStrategy.Interval];
        ParameterValueWithCaption Bound(string caption, Editor editor, System.ComponentModel.INotifyPropertyChanged source, string property, Func<object?> get, Action<object?> set)
        {
            var value = new ParameterValueWithCaption { Caption = caption, Editor = editor, Value = get() };
            value.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(ParameterValue.Value)) set(value.Value); };
            source.PropertyChanged += (_, e) => { if (e.PropertyName == property) Avalonia.Threading.Dispatcher.UIThread.Post(() => value.Value = get()); };
            return value;
        }
        var strategy = Bound(Strings.Read, Editor.CreateCommonComboBox(Strings.ReadAll, Strings.Depth, Strings.Interval), data, nameof(data.ReadDataStrategy),
            () => Array.IndexOf(strategies, data.ReadDataStrategy), x => data.ReadDataStrategy = strategies[System.Convert.ToInt32(x)]);
        var count = Bound("", Editor.CreateCommonNumberEditorIntValue(1, uint.MaxValue), depth, nameof(depth.Depth), () => (long)depth.Depth, x => depth.Depth = System.Convert.ToUInt32(x));
        var kind = Bound("", Editor.CreateCommonComboBox(kindCaptions), depth, nameof(depth.SelectedPeriodType),
            () => Array.IndexOf(kinds, depth.SelectedPeriodType), x => depth.SelectedPeriodType = kinds[System.Convert.ToInt32(x)]);
        var from = Bound(Strings.From, Editor.CreateCommonDateTimeSelector(), interval, nameof(interval.From), () => interval.From, x => interval.From = x as DateTime?);
        var to = Bound(Strings.To, Editor.CreateCommonDateTimeSelector(), interval, nameof(interval.To), () => interval.To, x => interval.To = x as DateTime?);
        void Show()
        {
            count.Visible = kind.Visible = data.ReadDataStrategy == ReadDataStrategy.Depth;
            from.Visible = to.Visible = data.ReadDataStrategy == ReadDataStrategy.Interval;
        }
        Show();
        data.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(data.ReadDataStrategy)) Avalonia.Threading.Dispatcher.UIThread.Post(Show); };
        return Widgets([strategy, count, kind, from, to], Orientation.Horizontal);
    }

    /// <summary>
    /// The widgets a data page draws above its table (CE841 commands, whitelist, a measurement
    /// page's choices): panels of buttons that ask for the page's commands, and values (with their
    /// captions); a panel follows its children and a value its editor (a page may give it others).
    /// </summary>
    private static Control Widgets(IEnumerable<IDrawableWidget> widgets, Orientation orientation)
    {
        var panel = new StackPanel { Orientation = orientation, Spacing = 8 };
        foreach (var widget in widgets)
        {
            Control control = widget switch
            {
                // Taken one by one: a page's exchange may change the panel's children meanwhile (CE805M serial numbers).
                AtStackPanel stack => Remade(() => Widgets(stack.Children.Where(x => x is not null).ToList(), stack.Orientation == PanelOrientation.Horizontal ? Orientation.Horizontal : Orientation.Vertical),
                    changed => stack.Children.CollectionChanged += (_, _) => changed()),
                AtPushButton button => new Button { Content = new TextBlock { [!TextBlock.TextProperty] = new Binding(nameof(AtPushButton.Caption)) { Source = button } } },
                ParameterValueWithCaption value => new StackPanel
                {
                    Orientation = value.Orientation == PanelOrientation.Horizontal ? Orientation.Horizontal : Orientation.Vertical, Spacing = 4,
                    Children = { new TextBlock { VerticalAlignment = VerticalAlignment.Center, [!TextBlock.TextProperty] = new Binding(nameof(ParameterValue.Caption)) { Source = value } }, ValueEditor(value) }
                },
                ParameterValue value => ValueEditor(value),
                _ => new Panel()
            };
            if (control is Button pushed && widget is AtPushButton clicked)
                pushed.Click += (_, _) => clicked.Clicked?.Invoke(clicked, EventArgs.Empty);
            control.Bind(IsVisibleProperty, new Binding(nameof(IDrawableWidget.Visible)) { Source = widget });
            control.Bind(IsEnabledProperty, new Binding(nameof(IDrawableWidget.IsEnabled)) { Source = widget });
            panel.Children.Add(control);
        }
        return panel;
    }

    private static Control ValueEditor(ParameterValue value) => Remade(() =>
        {
            var control = value.Editor is null ? new Panel() : ParameterEditors.Create(new Parameter { Editable = true }, value);
            // The items a list shows chosen do not scroll the page to them.
            if (control is ListBox list)
                list.AutoScrollToSelectedItem = false;
            return control;
        },
        changed => value.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(ParameterValue.Editor)) changed(); });

    /// <summary>
    /// A control made anew, on the UI thread, each time its source tells of a change.
    /// </summary>
    private static Control Remade(Func<Control> make, Action<Action> subscribe)
    {
        var host = new ContentControl { Content = make() };
        subscribe(() => Avalonia.Threading.Dispatcher.UIThread.Post(() =>
        {
            try { host.Content = make(); }
            catch (InvalidOperationException) { } // the source changed meanwhile: its change brings another
        }));
        return host;
    }
}
