/*
 * Builds, in code, the control tree of a window template that has no system frame. A root grid
 * first holds eight transparent strips along the edges and corners. It then holds a shadowed grid
 * whose margin follows the templated control's Padding, so the strips can be reached only in that
 * padded band. Inside that grid are a bordered content root, a layer manager, a clipping border
 * and a content presenter that is bound to the control's content. Every named part is registered
 * in the given scope so it can be found by name once the template is applied.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Styles;

/// <summary>
///     Шаблон окна без системной рамки: полосы изменения размера по краям и углам,
///     содержимое в рамке с тенью и скруглёнными углами
/// </summary>
public static partial class WindowStyles
{
    /// <summary>
    /// This is the thickness of each resize strip. Corner strips are squares of this size, and edge
    /// strips are inset by it at both ends so that they do not overlap the corners.
    /// </summary>
    private const double ResizeBorderSize = 12d;
    private const string ResizeBorderClass = "resize_border";

    public static Control BuildWindowTemplate(INameScope scope)
    {
        var root = new Grid();

        // Corner strips get a fixed width and height and no margin. Edge strips stretch along one
        // axis: the top strip, for example, spans the full width less 12 on the left and 12 on the
        // right.
        root.Children.Add(CreateResizeBorder(scope, "PART_BorderTopLeft", WindowEdge.NorthWest, StandardCursorType.TopLeftCorner,
            HorizontalAlignment.Left, VerticalAlignment.Top, ResizeBorderSize, ResizeBorderSize, null));
        root.Children.Add(CreateResizeBorder(scope, "PART_BorderTop", WindowEdge.North, StandardCursorType.TopSide,
            HorizontalAlignment.Stretch, VerticalAlignment.Top, null, ResizeBorderSize, new Thickness(ResizeBorderSize, 0, ResizeBorderSize, 0)));
        root.Children.Add(CreateResizeBorder(scope, "PART_BorderTopRight", WindowEdge.NorthEast, StandardCursorType.TopRightCorner,
            HorizontalAlignment.Right, VerticalAlignment.Top, ResizeBorderSize, ResizeBorderSize, null));
        root.Children.Add(CreateResizeBorder(scope, "PART_BorderLeft", WindowEdge.West, StandardCursorType.LeftSide,
            HorizontalAlignment.Left, VerticalAlignment.Stretch, ResizeBorderSize, null, new Thickness(0, ResizeBorderSize, 0, ResizeBorderSize)));
        root.Children.Add(CreateResizeBorder(scope, "PART_BorderRight", WindowEdge.East, StandardCursorType.RightSide,
            HorizontalAlignment.Right, VerticalAlignment.Stretch, ResizeBorderSize, null, new Thickness(0, ResizeBorderSize, 0, ResizeBorderSize)));
        root.Children.Add(CreateResizeBorder(scope, "PART_BorderBottomLeft", WindowEdge.SouthWest, StandardCursorType.BottomLeftCorner,
            HorizontalAlignment.Left, VerticalAlignment.Bottom, ResizeBorderSize, ResizeBorderSize, null));
        root.Children.Add(CreateResizeBorder(scope, "PART_BorderBottom", WindowEdge.South, StandardCursorType.BottomSide,
            HorizontalAlignment.Stretch, VerticalAlignment.Bottom, null, ResizeBorderSize, new Thickness(ResizeBorderSize, 0, ResizeBorderSize, 0)));
        root.Children.Add(CreateResizeBorder(scope, "PART_BorderBottomRight", WindowEdge.SouthEast, StandardCursorType.BottomRightCorner,
            HorizontalAlignment.Right, VerticalAlignment.Bottom, ResizeBorderSize, ResizeBorderSize, null));

        // This grid is added after the strips, so it is drawn and hit-tested above them wherever
        // the two overlap.
        var shadowHost = new Grid
        {
            Effect = Effect.Parse("drop-shadow(0 0 12 #A0000000)")
        };
        // A Padding of 12 leaves a 12-unit band around the content. The shadow is drawn in that
        // band, and the strips beneath it can receive the pointer there.
        shadowHost.Bind(Layoutable.MarginProperty, new TemplateBinding(TemplatedControl.PaddingProperty));
        root.Children.Add(shadowHost);

        var contentRoot = new Border
        {
            Name = "PART_ContentRoot",
            BorderThickness = new Thickness(1)
        };
        scope.Register("PART_ContentRoot", contentRoot);
        // Resource observables keep these values in step with the resources, so a changed brush or
        // radius is picked up without rebuilding the template.
        contentRoot.Bind(Border.BackgroundProperty, contentRoot.GetResourceObservable("Brush.Window"));
        contentRoot.Bind(Border.BorderBrushProperty, contentRoot.GetResourceObservable("Brush.WindowBorder"));
        contentRoot.Bind(Border.CornerRadiusProperty, contentRoot.GetResourceObservable("Common.CornerRadius.Default"));
        shadowHost.Children.Add(contentRoot);

        // This border clips its child to its bounds. Its corner radius is bound to the same
        // resource as the content root's.
        var clipBorder = new Border
        {
            ClipToBounds = true
        };
        clipBorder.Bind(Border.CornerRadiusProperty, clipBorder.GetResourceObservable("Common.CornerRadius.Default"));

        // Provides the adorner and overlay layers for the content beneath it.
        var layerManager = new VisualLayerManager
        {
            Child = clipBorder
        };
        contentRoot.Child = layerManager;

        var contentPresenter = new ContentPresenter
        {
            Name = "PART_ContentPresenter"
        };
        scope.Register("PART_ContentPresenter", contentPresenter);
        // These template bindings forward the templated control's content, its content template
        // and its alignments to the presenter.
        contentPresenter.Bind(ContentPresenter.HorizontalContentAlignmentProperty, new TemplateBinding(ContentControl.HorizontalContentAlignmentProperty));
        contentPresenter.Bind(ContentPresenter.VerticalContentAlignmentProperty, new TemplateBinding(ContentControl.VerticalContentAlignmentProperty));
        contentPresenter.Bind(ContentPresenter.ContentProperty, new TemplateBinding(ContentControl.ContentProperty));
        contentPresenter.Bind(ContentPresenter.ContentTemplateProperty, new TemplateBinding(ContentControl.ContentTemplateProperty));
        clipBorder.Child = contentPresenter;

        return root;
    }

    /// <summary>
    /// Creates one resize strip. The strip carries its WindowEdge in Tag, has the resize_border
    /// class and shows the matching cursor. A null width, height or margin leaves that property at
    /// its default.
    /// </summary>
    private static Border CreateResizeBorder(INameScope scope, string name, WindowEdge edge, StandardCursorType cursor,
        HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment, double? width, double? height, Thickness? margin)
    {
        var border = new Border
        {
            Name = name,
            HorizontalAlignment = horizontalAlignment,
            VerticalAlignment = verticalAlignment,
            Background = new ImmutableSolidColorBrush(0x00FFFFFFu),
            Cursor = new Cursor(cursor),
            Tag = edge
        };
        if (width.HasValue)
            border.Width = width.Value;
        if (height.HasValue)
            border.Height = height.Value;
        if (margin.HasValue)
            border.Margin = margin.Value;
        border.Classes.Add(ResizeBorderClass);
        // The strip is registered under the same name that is assigned to its Name property.
        scope.Register(name, border);
        return border;
    }
}
