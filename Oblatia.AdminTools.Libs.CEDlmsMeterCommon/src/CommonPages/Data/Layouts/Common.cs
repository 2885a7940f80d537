/*
 * Rebuilds the secondary panel of a measurement page as a horizontal row of selection boxes: one
 * for the physical types, then one per tag category in the order the categories enumerate.
 * CreateDefaultLayout wraps each box in a DefaultSecondaryLayout, which puts a grey caption label
 * to the left of the box and fixes the box width at 140. Configure changes the given page data in
 * place and returns the same instance.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Shared.Fluent;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Layouts
{
    public static class Common
    {
        public static MeasurementPageData Configure(ICEStringLocalizer localizer, MeasurementPageData data)
        {
            // Clearing first means a repeated Configure call replaces the row rather than
            // appending a second copy of every box.
            data.SecondaryLayout.Children.Clear();
            data.SecondaryLayout.Orientation = PanelOrientation.Horizontal;
            data.SecondaryLayout.SetProperty<HorizontalAlignment, HorizontalAlignmentType>(HorizontalAlignmentType.Stretch);

            // Добавляем PhysTypes
            data.SecondaryLayout.Children.Add((IDrawableWidget)CreateDefaultLayout(new MeasSelectBox(data.PhysTypes)
            {
                Caption = localizer["PhysType"],
                Tag = "PhysType"
            })
                .Do(x =>
                {
                    ((IDrawableWidget)x).SetProperty<Margin, Space>(new Space(4, 0));
                }));

            // Добавляем Tags
            foreach (var category in data.TagCategories)
            {
                // With no tag categories the row holds only the physical type box; each category
                // box is tagged with the category Symbol, while the first box uses the fixed tag
                // PhysType.
                data.SecondaryLayout.Children.Add((IDrawableWidget)CreateDefaultLayout(new MeasSelectBox(category.Tags)
                {
                    Caption = category.Caption,
                    Tag = category.Symbol
                })
                    .Do(x =>
                    {
                        ((IDrawableWidget)x).SetProperty<Margin, Space>(new Space(4, 0));
                    }));
            }

            return data;
        }

        internal static ILayout CreateDefaultLayout(ParameterValue value)
        {
            return new DefaultSecondaryLayout(value);
        }
    }

    /// <summary>
    /// Стандартный Layout для параметров считывания. <br/>
    /// Добавляет Caption в лейбл, макс. длину текста и отступы.
    /// </summary>
    public sealed class DefaultSecondaryLayout : AtStackPanel
    {
        /// <summary>
        /// Создает новый объект <see cref="DefaultSecondaryLayout"/>.
        /// </summary>
        /// <param name="value">Значение параметра.</param>
        public DefaultSecondaryLayout(ParameterValue value)
        {
            Orientation = PanelOrientation.Horizontal;

            // The caption is shown through a second ParameterValue with a label editor.
            var label = new ParameterValue
            {
                Value = value.Caption,
                Editor = Editor.CreateLabel()
            }.Do(x =>
            {
                x.SetProperty<ForegroundColor, Color>(new Color("#BABABA"));
                x.SetProperty<Margin, Space>(new Space(0, 0, 2, 0));
                x.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Center);
            });

            value.SetProperty<Width, double>(140);
            value.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Center);

            // The label is added before the value so it sits to the value's left in the horizontal
            // panel.
            Children.Add(label);
            Children.Add(value);

            SetProperty<Margin, Space>(new Space(4, 0));
        }
    }
}
