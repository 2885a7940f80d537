using System.Collections.ObjectModel;
using AdminTools.Panels.DevicePages;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Oblatia.AdminTools.DataModel;

namespace Desktop.Tests;

public class PageViewTests
{
    /// <summary>
    /// A page's exchange fills its table rows and journal records on its own thread (CE805M meters
    /// list, journals reader): the page shows them, and the exchange does not fail.
    /// </summary>
    [AvaloniaFact]
    public async Task RowsAndRecordsFilledOffTheUiThreadShowInThePage()
    {
        var rows = new ObservableCollection<Parameter>();
        var table = new Page { Caption = "Meters", Data = new CommonPageData(new(), [new AtDataColumn { Caption = "Serial", ValueIndex = 0 }], rows) };
        var journal = new JournalDescription { Symbol = "J", Caption = "Access", Parameters = [new() { Symbol = "U", Caption = "User" }] };
        var journals = new Page { Caption = "Journals", Data = new JournalPageData { Journals = [journal] } };
        var window = new Window { Content = new StackPanel { Children = { new PageView(table), new PageView(journals) } } };
        window.Show();

        await Task.Run(() =>
        {
            rows.Add(new Parameter { Values = [new ParameterValue { Value = "0112345678" }] });
            journal.Data = [new JournalRecord { Fixed = DateTimeOffset.Now, Parameters = { ["U"] = new RecordValue { Value = "admin" } } }];
        });

        Assert.True(await DesktopHost.Until(() =>
        {
            window.UpdateLayout();
            var texts = window.GetVisualDescendants().OfType<TextBlock>().Select(x => x.Text).ToList();
            return texts.Contains("0112345678") && texts.Contains("admin");
        }, 5));
    }

    /// <summary>
    /// A configuration table's row that can be changed (CE805M accounting groups, channels) holds its
    /// editors: a value typed in goes to the row, and the row is marked for the write.
    /// </summary>
    [AvaloniaFact]
    public void AnEditableRowOfATableIsChangedInItsCell()
    {
        var row = new Parameter { Editable = true, Values = [new ParameterValue { Value = "1" }, new ParameterValue { Editor = Editor.CreateCommonTextEditor(), Editable = true, Value = "4" }] };
        var page = new Page { Caption = "Groups", Data = new CommonPageData(new(), [new AtDataColumn { Caption = "Group", ValueIndex = 0 }, new AtDataColumn { Caption = "Tariffs", ValueIndex = 1 }], [row]) };
        var other = new Button();
        var window = new Window { Content = new StackPanel { Children = { new PageView(page), other } } };
        window.Show();

        var box = Assert.Single(window.GetVisualDescendants().OfType<TextBox>());
        box.Focus();
        box.Text = "2";
        other.Focus();
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();

        Assert.Equal("2", row.Values[1].Value);
        Assert.Equal(ParameterState.Checked, row.State);
    }

    /// <summary>
    /// A command kept out of the palette (CE841 send, clear) runs from the page's own widgets: the
    /// page draws no button for it.
    /// </summary>
    [AvaloniaFact]
    public void ACommandKeptOutOfThePaletteDrawsNoButton()
    {
        var page = new Page { Caption = "Commands", Commands = [new AtCommand("Read") { Caption = "Read" }, new AtCommand("SendCommand") { ShowInCommandPalette = false }] };
        var window = new Window { Content = new PageView(page) };
        window.Show();

        Assert.Equal("Read", Assert.Single(window.GetVisualDescendants().OfType<Button>()).Content);
    }

    /// <summary>
    /// A group's own check of its rows (DLMS special days: duplicate or blank rows) shows its errors
    /// under the group, and they go when the rows are put right.
    /// </summary>
    [AvaloniaFact]
    public void AGroupsErrorsShowUnderItAndGoWhenPutRight()
    {
        var group = new Group { Parameters = [new Parameter { Symbol = "A" }] };
        var window = new Window { Content = new PageView(new Page { Caption = "Special days", Groups = [group] }) };
        window.Show();
        bool Shown() => window.GetVisualDescendants().OfType<TextBlock>().Any(x => x.IsEffectivelyVisible && x.Text == "Duplicate rows");

        group.SetErrors("Duplicate rows");
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        Assert.True(Shown());

        group.SetErrors();
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        Assert.False(Shown());
    }
}

public class ReplacedEditorTests
{
    /// <summary>
    /// A page's read gives a combo another list of items, then an index in it (CE805M data types,
    /// hours to minutes): the row shows the item and the value stays.
    /// </summary>
    [AvaloniaFact]
    public void AComboGivenAnotherListShowsTheIndexSetInIt()
    {
        var value = new ParameterValue { Editor = Editor.CreateCommonComboBox("1"), Editable = true, Value = 0 };
        var group = new Group { Parameters = [new Parameter { Symbol = "P", Editable = true, Values = [value] }] };
        var window = new Window { Content = new PageView(new Page { Caption = "Data types", Groups = [group] }) };
        window.Show();

        value.Editor = Editor.CreateCommonComboBox("1", "2", "30");
        value.Value = 2;
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();

        Assert.Equal(2, value.Value);
        Assert.Equal("30", window.GetVisualDescendants().OfType<ComboBox>().Single().SelectedItem);
    }
}

public class GroupSelectAllTests
{
    /// <summary>
    /// A group without row check boxes (CE805M data types) is exchanged once its "select all" is
    /// ticked, by the user or by the page when a value changes.
    /// </summary>
    [AvaloniaFact]
    public void SelectAllTicksTheGroupsParametersForTheExchange()
    {
        var group = new Group { CheckBoxShow = false, Parameters = [new Parameter { Symbol = "A", Editable = true }, new Parameter { Symbol = "B", Editable = true }] };
        var restored = new Group { CheckAll = true, Parameters = [new Parameter { Symbol = "C" }] };
        var window = new Window { Content = new PageView(new Page { Caption = "Data types", Groups = [group, restored] }) };
        window.Show();
        Assert.Equal(ParameterState.Checked, restored.Parameters[0].State);

        window.GetVisualDescendants().OfType<CheckBox>().First().IsChecked = true;
        Assert.All(group.Parameters, x => Assert.Equal(ParameterState.Checked, x.State));
        group.CheckAll = false;
        Assert.All(group.Parameters, x => Assert.Equal(ParameterState.Unchecked, x.State));
        group.CheckAll = true;
        Assert.All(group.Parameters, x => Assert.Equal(ParameterState.Checked, x.State));
    }
}

public class ComboEditorTests
{
    /// <summary>
    /// A page's read sets a combo's index (an int, as the pages keep it): that is no input of the
    /// user; the user's choice reaches the page as an int index too (CE805M data types page).
    /// </summary>
    [AvaloniaFact]
    public void AReadIndexIsNoInputAndAChosenIndexReachesThePageAsAnInt()
    {
        var value = new ParameterValue { Editor = Editor.CreateCommonComboBox("Minutes", "Hours"), Editable = true };
        var parameter = new Parameter { Symbol = "P", Editable = true, Values = [value] };
        var heard = new List<object?>();
        value.ValueUpdated += (arg, v) => heard.Add(v.Value);
        var window = new Window { Content = ParameterEditors.Create(parameter, value) };
        window.Show();

        value.Value = 1;
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        Assert.Empty(heard);
        Assert.NotEqual(ParameterState.Checked, parameter.State);

        ((ComboBox)window.Content!).SelectedIndex = 0;
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        Assert.Equal([0], heard);
        Assert.Equal(ParameterState.Checked, parameter.State);
    }
}

public class NumberEditorTests
{
    /// <summary>
    /// A number typed outside the editor's limits (a DLMS meter's time zone, -12..12 h) is refused:
    /// the value stays, so a write sends nothing of it; one inside them is taken.
    /// </summary>
    [AvaloniaFact]
    public void ANumberOutsideTheEditorsLimitsIsRefused()
    {
        var value = new ParameterValue { Editor = Editor.CreateCommonNumberEditorIntValue(-12, 12), Editable = true, Value = 3 };
        var box = (TextBox)ParameterEditors.Create(new Parameter { Symbol = "P", Editable = true, Values = [value] }, value);
        var other = new Button();
        new Window { Content = new StackPanel { Children = { box, other } } }.Show();
        void Type(string text)
        {
            box.Focus();
            box.Text = text;
            other.Focus();
            Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        }

        Type("20");
        Assert.Equal("3", value.Value?.ToString());

        Type("-5");
        Assert.Equal(-5L, value.Value);
    }
}
