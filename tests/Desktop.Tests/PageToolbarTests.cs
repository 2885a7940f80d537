using AdminTools.Panels.DevicePages;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.VisualTree;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;

namespace Desktop.Tests;

public class PageToolbarTests
{
    /// <summary>
    /// A data page's toolbar (CE841 commands, whitelist, topology) shows its buttons and values: a
    /// button asks the page for its command, a value takes what the user enters, and the ticked row
    /// is the one the command acts on.
    /// </summary>
    [AvaloniaFact]
    public void ToolbarButtonsAndValuesAndRowChecksReachThePage()
    {
        var clicked = false;
        var send = new AtPushButton { Caption = "Send" };
        send.Clicked += (_, _) => clicked = true;
        var address = new ParameterValueWithCaption { Caption = "Node address", Editor = Editor.CreateTextArea(), Editable = true };
        var toolbar = new CommonDataPageZone<IDrawableWidget>();
        toolbar.Values.Add(new AtStackPanel { Orientation = PanelOrientation.Horizontal, Children = [send, address] });
        var row = new Parameter { Values = [new ParameterValue { Value = "11" }] };
        var page = new Page { Caption = "Topology", Data = new CommonPageData(toolbar, [new AtDataColumn { Caption = "Address", ValueIndex = 0 }], [row], showCheckBox: true) };
        var window = new Window { Content = new PageView(page) };
        window.Show();

        var button = window.GetVisualDescendants().OfType<Button>().Single(x => x.Content is TextBlock { Text: "Send" });
        button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        var box = window.GetVisualDescendants().OfType<TextBox>().Single();
        box.Focus();
        box.Text = "000000000011";
        button.Focus();
        window.GetVisualDescendants().OfType<CheckBox>().Single().IsChecked = true;

        Assert.True(clicked);
        Assert.Equal("000000000011", address.Value);
        Assert.Equal(ParameterState.Checked, row.State);
    }

    /// <summary>
    /// A list in a page's toolbar that first shows a selection (CE805M accounting groups: all
    /// chosen) tells the page of it, so a read without a change of the selection reads those.
    /// </summary>
    [AvaloniaFact]
    public void AListTellsThePageTheSelectionItFirstShows()
    {
        object? heard = null;
        var groups = new ParameterValueWithCaption { Caption = "Groups", Editor = Editor.CreateCommonListBox(1, 2, 3), Value = new object[] { 0, 1, 2 } };
        groups.ValueUpdated += (_, v) => heard = v.Value;
        var toolbar = new CommonDataPageZone<IDrawableWidget>();
        toolbar.Values.Add(groups);
        new Window { Content = new PageView(new Page { Caption = "Groups", Data = new CommonPageData(toolbar, [], []) }) }.Show();
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();

        Assert.Equal(new object[] { 0, 1, 2 }, heard);
    }
}
