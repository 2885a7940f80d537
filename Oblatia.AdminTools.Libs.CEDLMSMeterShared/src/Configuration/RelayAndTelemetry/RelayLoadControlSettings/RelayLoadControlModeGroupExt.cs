/*
 * Adds a relay-mode diagram and a legend under the base relay control-mode group, and keeps the
 * diagram in step with the selected mode. The constructor builds a footer with the diagram on the
 * left and the legend on the right. It then subscribes to changes of the parameter's first value
 * and draws the diagram once for the current value. Each later change of that value's Value
 * property calls SyncDiagram again, which maps the mode name to an embedded SVG image. The two
 * static factories build the legend rows, and each row pairs a small icon with a localized label.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.SharedResources.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

using System.ComponentModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.RelayAndTelemetry.RelayLoadControlSettings
{
    /// <summary>
    /// Расширение группы управления режимом реле.
    /// Добавляет легенду и вывод SVG-схемы, соответствующей
    /// текущему значению параметра управления реле.
    /// </summary>
    public sealed class RelayLoadControlModeGroupExt : RelayLoadControlModeGroup
    {
        /// <summary>
        /// One size is shared by three things: each legend icon is 16 by 16, each label is spaced
        /// 16 from its icon, and the empty spacer row adds 16 to separate the relay-state rows from
        /// the operation rows.
        /// </summary>
        private const int _size = 16;
        private readonly Margin _marginSeparator;

        private readonly SVGImageWidget _diagram;
        private readonly AtStackPanel _legend;

        /// <summary>
        /// Kept so that SyncDiagram can read the current mode on each change. In the code shown, it
        /// is set only in the constructor.
        /// </summary>
        private RelayControlModeParameter _parameter;

        /// <summary>
        /// The steps run in a fixed order: the base constructor runs first, then the widgets are
        /// built and the parameter is stored. SyncDiagram runs last because it reads _parameter and
        /// writes _diagram.
        /// </summary>
        public RelayLoadControlModeGroupExt(
            Runtime runtime,
            ICEStringLocalizer localizer,
            DeviceVersion version,
            RelayControlModeParameter SPODES_EVENT_CONTROL_MODE)
            : base(runtime, localizer, version, SPODES_EVENT_CONTROL_MODE)
        {
            _marginSeparator = new Margin { Value = new Space(_size, 0, 0, 0) };

            _diagram = new SVGImageWidget() { Height = 250, Width = 450, Visible = true };

            var spacer = new AtStackPanel() { Orientation = PanelOrientation.Horizontal };
            // The spacer row has no children, so its margin alone makes the gap in the legend. It
            // is also skipped by the label-indent loop below.
            spacer.SetProperty(new Margin { Value = new Space(0, 0, 0, _size) });

            _legend = new AtStackPanel
            {
                Orientation = PanelOrientation.Vertical,
                Visible = true,
                Children =
                [
                    new AtStackPanel
                    {
                        Orientation = PanelOrientation.Horizontal,
                        Children =
                        [
                            CEDigitalOutStateImageFactory(Resources.DIAG_LEGEND_RELAY_STATE_1),
                            CEDigitalOutStateLabelFactory("DIAGRAM_LEGEND_RELAY_STATE_CONNECTED", localizer["DIAGRAM_LEGEND_RELAY_STATE_CONNECTED"])
                        ]
                    },
                    new AtStackPanel
                    {
                        Orientation = PanelOrientation.Horizontal,
                        Children =
                        [
                            CEDigitalOutStateImageFactory(Resources.DIAG_LEGEND_RELAY_STATE_0),
                            CEDigitalOutStateLabelFactory("DIAGRAM_LEGEND_RELAY_STATE_DISCONNECTED", localizer["DIAGRAM_LEGEND_RELAY_STATE_DISCONNECTED"])
                        ]
                    },
                    new AtStackPanel
                    {
                        Orientation = PanelOrientation.Horizontal,
                        Children =
                        [
                            CEDigitalOutStateImageFactory(Resources.DIAG_LEGEND_RELAY_STATE_2),
                            CEDigitalOutStateLabelFactory("DIAGRAM_LEGEND_RELAY_STATE_ALLOW_CONNECTING", localizer["DIAGRAM_LEGEND_RELAY_STATE_ALLOW_CONNECTING"])
                        ]
                    },
                    spacer,
                    new AtStackPanel
                    {
                        Orientation = PanelOrientation.Horizontal,
                        Children =
                        [
                            CEDigitalOutStateImageFactory(Resources.DIAG_LEGEND_OPERATION_LOCAL),
                            CEDigitalOutStateLabelFactory("DIAGRAM_LEGEND_OPERATION_LOCAL", localizer["DIAGRAM_LEGEND_OPERATION_LOCAL"])
                        ]
                    },
                    new AtStackPanel
                    {
                        Orientation = PanelOrientation.Horizontal,
                        Children =
                        [
                            CEDigitalOutStateImageFactory(Resources.DIAG_LEGEND_OPERATION_MANUAL),
                            CEDigitalOutStateLabelFactory("DIAGRAM_LEGEND_OPERATION_MANUAL", localizer["DIAGRAM_LEGEND_OPERATION_MANUAL"])
                        ]
                    },
                    new AtStackPanel
                    {
                        Orientation = PanelOrientation.Horizontal,
                        Children =
                        [
                            CEDigitalOutStateImageFactory(Resources.DIAG_LEGEND_OPERATION_REMOTE),
                            CEDigitalOutStateLabelFactory("DIAGRAM_LEGEND_OPERATION_REMOTE", localizer["DIAGRAM_LEGEND_OPERATION_REMOTE"])
                        ]
                    },
                ]
            };

            // Margin of 48 in the second slot of Space, with zeros elsewhere, which offsets the
            // whole legend from the diagram beside it.
            _legend.SetProperty(new Margin { Value = new Space(0, 48, 0, 0) });

            _parameter = SPODES_EVENT_CONTROL_MODE;
            // If element 0 is null, nothing is subscribed. The diagram then shows only the value
            // read once at the end of this constructor.
            _parameter[0]?.PropertyChanged += RelayLoadControlModeGroupExt_PropertyChanged;

            // Собираем Footer: диаграмма слева, легенда справа.
            Footer = new AtStackPanel
            {
                Orientation = PanelOrientation.Horizontal,
                Children = [_diagram, _legend]
            };

            // Отступ у второго элемента каждой строки легенды
            foreach (var child in _legend.Children)
            {
                // Only rows with exactly two children, an icon and a label, get the separator on
                // their label. For example, the spacer row has 0 children and is left unchanged.
                if (child is AtStackPanel panel && panel.Children.Count == 2)
                    panel.Children[1].SetProperty(_marginSeparator);
            }

            // Отобразим диаграмму для текущего значения параметра
            SyncDiagram();
        }

        private void RelayLoadControlModeGroupExt_PropertyChanged(
            object? sender, PropertyChangedEventArgs e)
        {
            // Other property notifications from the same value, such as visibility, are ignored,
            // so the diagram is redrawn only when the mode itself changes.
            if (e.PropertyName == nameof(ParameterValue.Value))
                SyncDiagram();
        }

        private void SyncDiagram()
        {
            var value = _parameter.GetValue();

            // The current value is matched by its mode name. For example, "Mode130" selects the
            // Mode 130 diagram. Any value not listed, including null or an unknown mode, falls to
            // the combined ALL diagram, so _diagram always receives an image.
            byte[] img = value switch
            {
                "None" => Resources.DIAG_RELAY_MODE_NONE,
                "Mode1" => Resources.DIAG_RELAY_MODE_1,
                "Mode2" => Resources.DIAG_RELAY_MODE_2,
                "Mode3" => Resources.DIAG_RELAY_MODE_3,
                "Mode4" => Resources.DIAG_RELAY_MODE_4,
                "Mode5" => Resources.DIAG_RELAY_MODE_5,
                "Mode6" => Resources.DIAG_RELAY_MODE_6,
                "Mode129" => Resources.DIAG_RELAY_MODE_129,
                "Mode130" => Resources.DIAG_RELAY_MODE_130,
                "Mode131" => Resources.DIAG_RELAY_MODE_131,
                "Mode132" => Resources.DIAG_RELAY_MODE_132,
                "Mode133" => Resources.DIAG_RELAY_MODE_133,
                "Mode134" => Resources.DIAG_RELAY_MODE_134,
                _ => Resources.DIAG_RELAY_MODE_ALL,
            };

            _diagram.SVGImageContent = img;
            // Visibility is set again on every sync, so the diagram is shown even if something hid
            // it after construction.
            _diagram.Visible = true;
        }

        /// <summary>
        /// Builds a read-only legend label: the symbol is the localization key, and the value is
        /// the already localized text shown to the user.
        /// </summary>
        internal static ParameterValue CEDigitalOutStateLabelFactory(
            string symbol, object value)
            => new ParameterValue()
            {
                Symbol = symbol,
                Value = value,
                Visible = true,
                Editor = Editor.CreateLabel()
            };

        /// <summary>
        /// Builds a legend icon at the shared 16 by 16 size from raw SVG bytes.
        /// </summary>
        internal static SVGImageWidget CEDigitalOutStateImageFactory(byte[] img)
            => new SVGImageWidget()
            {
                SVGImageContent = img,
                Height = _size,
                Width = _size
            };
    }
}
