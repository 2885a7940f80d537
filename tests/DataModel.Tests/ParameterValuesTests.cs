/*
 * Round-trips Parameter.SerializeValues into DeserializeValues and checks ParameterValue's display
 * conversions. Make builds a Parameter whose values pair an editor with a value. Each target is
 * made with the same editors and placeholder values, so deserialising has to restore every value
 * by position, in its editor's type. Further cases cover long values, a DateTimeOffset's offset,
 * text in number editors, an undecodable payload and a throwing ValueUpdated handler.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;

namespace DataModel.Tests;

public class ParameterValuesTests
{
    /// <summary>
    /// Values keep the given order, which the tests rely on when they index target[i].
    /// </summary>
    static Parameter Make(params (Editor Editor, object? Value)[] values) => new()
    {
        Symbol = "P",
        Values = new ObservableCollection<ParameterValue>(values.Select(x => new ParameterValue { Editor = x.Editor, Value = x.Value }))
    };

    [Fact]
    public void Serialized_values_come_back_by_position_for_every_editor_kind()
    {
        var at = new DateTime(2024, 5, 17, 13, 45, 10);
        var source = Make(
            (Editor.CreateCommonTextEditor(), "Счётчик 1"),
            (Editor.CreateCommonNumberEditorIntValue(0, 255), 42),
            (Editor.CreateCommonNumberEditorDoubleValue(), 2.5),
            (Editor.CreateCheckbox(), true),
            (Editor.CreateCommonComboBox("A", "B", "C"), 2),
            (Editor.CreateCommonListBox("x", "y"), new object[] { 1, "y" }),
            (Editor.CreateCommonDateTimeSelector(), at),
            (Editor.CreateCommonTextEditor(), null));

        // Every slot starts as "old", so each assertion shows the slot was overwritten, including
        // the null in slot 7.
        var target = Make(source.Values.Select(x => (x.Editor!, (object?)"old")).ToArray());
        target.DeserializeValues(source.SerializeValues());

        // The combo value comes back as the index 2, not as the item text.
        Assert.Equal(["Счётчик 1", 42, 2.5, true, 2], target.Values.Take(5).Select(x => x.Value));
        Assert.Equal(new object[] { 1, "y" }, (object[])target[5].Value!);
        Assert.Equal(at, target[6].Value);
        Assert.Null(target[7].Value);
    }

    [Fact]
    public void Values_longer_than_2048_bytes_come_back()
    {
        // The second value checks that the position after a value of 3000 bytes is still right.
        var source = Make((Editor.CreateCommonTextEditor(), new string('A', 3000)), (Editor.CreateCommonTextEditor(), "B"));
        var target = Make((Editor.CreateCommonTextEditor(), "old"), (Editor.CreateCommonTextEditor(), "old"));

        target.DeserializeValues(source.SerializeValues());

        Assert.Equal([new string('A', 3000), "B"], target.Values.Select(x => x.Value));
    }

    [Fact]
    public void A_date_with_a_negative_offset_comes_back_with_its_offset()
    {
        var at = new DateTimeOffset(2024, 5, 17, 13, 45, 10, TimeSpan.FromHours(-5));
        var target = Make((Editor.CreateCommonDateTimeSelector(), "old"));

        target.DeserializeValues(Make((Editor.CreateCommonDateTimeSelector(), at)).SerializeValues());

        // The offset is checked on its own because DateTimeOffset equality compares only the
        // instant.
        Assert.Equal(at.Offset, Assert.IsType<DateTimeOffset>(target[0].Value).Offset);
        Assert.Equal(at, target[0].Value);
    }

    [Fact]
    public void Text_in_a_number_editor_is_parsed_and_a_bad_payload_leaves_values_as_they_were()
    {
        // The text "17" comes back as 17, and the unparsable "x" comes back as 0.
        var source = Make((Editor.CreateCommonNumberEditorIntValue(), "17"), (Editor.CreateCommonNumberEditorIntValue(), "x"));
        var target = Make((Editor.CreateCommonNumberEditorIntValue(), 1), (Editor.CreateCommonNumberEditorIntValue(), 1));

        target.DeserializeValues(source.SerializeValues());
        Assert.Equal([17, 0], target.Values.Select(x => x.Value));

        // A payload that cannot be decoded changes nothing, so the values stay 17 and 0.
        target.DeserializeValues("not base64!");
        Assert.Equal([17, 0], target.Values.Select(x => x.Value));
    }

    [Fact]
    public void A_failing_value_handler_leaves_the_following_values_in_their_places()
    {
        var source = Make((Editor.CreateCommonNumberEditorIntValue(), 5), (Editor.CreateCommonTextEditor(), "B"));
        var target = Make((Editor.CreateCommonNumberEditorIntValue(), 1), (Editor.CreateCommonTextEditor(), "old"));
        // The throwing handler must neither stop value 0 from taking 5 nor shift "B" out of slot
        // 1.
        target[0].ValueUpdated = (_, _) => throw new InvalidOperationException();

        target.DeserializeValues(source.SerializeValues());

        Assert.Equal([5, "B"], target.Values.Select(x => x.Value));
    }

    [Fact]
    public void Combo_and_list_indexes_show_as_their_items()
    {
        // The long value 1 still selects "On", item 1 of ("Off", "On").
        var combo = new ParameterValue { Editor = Editor.CreateCommonComboBox("Off", "On"), Value = 1L };
        // Indexes 0 and 2 show as their items joined by ", ".
        var list = new ParameterValue { Editor = Editor.CreateCommonListBox("T1", "T2", "T3"), Value = new object[] { 0, 2 } };
        // A separate but equal item is still found at index 1, so matching is not by reference.
        var items = new ParameterValue
        {
            Editor = Editor.CreateCommonComboBoxObjectValue(new ParameterItem("A", "1", "Auto"), new ParameterItem("M", "2", "Manual")),
            Value = new ParameterItem("M", "2", "Manual")
        };

        Assert.Equal("On", combo.ConvertValueToString());
        Assert.Equal(1, combo.SelectedIndex);
        Assert.Equal("T1, T3", list.ConvertValueToString());
        Assert.Equal(1, items.SelectedIndex);
        Assert.Equal("Manual", items.ConvertValueToString());
        // The lookup goes by the item's second constructor argument, "2".
        Assert.Equal("Manual", items.Editor!.GetComboBoxParameterItemByValue("2")!.ToString());
    }
}
