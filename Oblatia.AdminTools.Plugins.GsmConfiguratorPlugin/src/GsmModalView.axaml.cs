/*
 * Builds parts of the modal window's layout in code: a list of SMS entries headed by
 * firmware-version text, a view for each entry, and a module-name label. Every control binds to
 * properties of the data context it inherits, such as FirmwareVersion, IsFirstList and SmsItems.
 * Font sizes and spacing come from named resources through BindResource. Visible labels join a
 * localized string with a bound value through AddLocalized and a MultiBinding.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Interactivity;
using Avalonia.Media;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Shared.i18n;
using System;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class GsmModalView : Window
    {
        /// <summary>
        /// Resource key shared by both version texts and by both controls of each SMS entry, so
        /// changing that one resource resizes all of them.
        /// </summary>
        private const string SmallFontSizeKey = "Common.Font.Size.Small";

        private static IValueConverter CreateStringEqualityConverter()
        {
            return new StringEqualityConverter();
        }

        private static IValueConverter CreateStringNotEqualAnyConverter()
        {
            return new StringNotEqualAnyConverter();
        }

        private static IValueConverter CreateStringContainsAnyConverter()
        {
            return new StringContainsAnyConverter();
        }

        private static Control CreateSmsListView()
        {
            var root = new StackPanel();

            var versionPanel = new StackPanel();
            root.Children.Add(versionPanel);
            // Visibility follows StringNotEqualAnyConverter applied to FirmwareVersion with
            // parameter "0.0". A hidden panel also hides the before-version text nested in it,
            // whatever IsFirstList is.
            versionPanel.Bind(Visual.IsVisibleProperty, new Binding("FirmwareVersion")
            {
                Converter = CreateStringNotEqualAnyConverter(),
                ConverterParameter = "0.0"
            });
            versionPanel.Children.Add(CreateVersionText("IsFirstList", "LangSmsVersionBefore"));

            // The "!" prefix negates the bound boolean, so this text shows for the opposite
            // IsFirstList value to the nested one. It sits directly under root, outside the
            // version panel.
            root.Children.Add(CreateVersionText("!IsFirstList", "LangSmsVersionFrom"));

            var smsList = new ItemsControl();
            root.Children.Add(smsList);
            smsList.Bind(ItemsControl.ItemsSourceProperty, new Binding("SmsItems"));
            // The template ignores its arguments; each generated view resolves Index and Text
            // against its list item as data context.
            smsList.ItemTemplate = new FuncDataTemplate<object>((_, _) => CreateSmsItemView());

            return root;
        }

        private static TextBlock CreateVersionText(string visibilityPath, string localizationKey)
        {
            var text = new TextBlock();
            text.Bind(Visual.IsVisibleProperty, new Binding(visibilityPath));
            text.Margin = new Thickness(0, 5, 0, 0);
            BindResource(text, TextBlock.FontSizeProperty, SmallFontSizeKey);

            // With a localized text of "Version" and a FirmwareVersion of "2.1", this yields
            // "Version 2.1".
            var textBinding = new MultiBinding { StringFormat = "{0} {1}" };
            AddLocalized(textBinding, localizationKey);
            textBinding.Bindings.Add(new Binding("FirmwareVersion"));
            text.Bind(TextBlock.TextProperty, textBinding);

            return text;
        }

        private static Control CreateSmsItemView()
        {
            var panel = new StackPanel();
            BindResource(panel, StackPanel.SpacingProperty, "Common.Margin.Default");

            var number = new TextBlock();
            panel.Children.Add(number);
            BindResource(number, TextBlock.FontSizeProperty, SmallFontSizeKey);
            // No separator: a localized label followed by Index 3 renders as the label immediately
            // followed by 3.
            var numberBinding = new MultiBinding { StringFormat = "{0}{1}" };
            AddLocalized(numberBinding, "Lang_SmsNumber");
            numberBinding.Bindings.Add(new Binding("Index"));
            number.Bind(TextBlock.TextProperty, numberBinding);

            var smsText = new TextBox();
            panel.Children.Add(smsText);
            BindResource(smsText, TextBox.FontSizeProperty, SmallFontSizeKey);
            smsText.Bind(TextBox.TextProperty, new Binding("Text"));
            smsText.TextWrapping = TextWrapping.Wrap;

            return panel;
        }

        private static Control CreateModuleNameView()
        {
            var text = new TextBlock();
            text.Bind(TextBlock.TextProperty, new Binding("ModulNameShow"));
            return text;
        }

        private static void BindResource(Control control, AvaloniaProperty property, string key)
        {
            // GetResourceObservable tracks the key through the control's resource lookup, so the
            // property updates when the resource becomes available or is replaced.
            control.Bind(property, control.GetResourceObservable(key));
        }

        private static void AddLocalized(MultiBinding multiBinding, string key)
        {
            var localize = new LocalizeExtension();
            localize.Key = key;
            // ProvideValue receives no service provider; a result that is not an IBinding adds
            // nothing, leaving that placeholder without a value.
            if (localize.ProvideValue(null) is IBinding binding)
            {
                multiBinding.Bindings.Add(binding);
            }
        }
    }
}
