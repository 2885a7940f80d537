namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Widget that shows an SVG image given as its file bytes.
/// </summary>
public class SVGImageWidget : DrawableWidgetBase
{
    private byte[]? _svgImageContent;
    private double _width;
    private double _height;

    public byte[]? SVGImageContent
    {
        get => _svgImageContent;
        set => SetAndNotify(ref _svgImageContent, value);
    }

    public double Width
    {
        get => _width;
        set => SetAndNotify(ref _width, value);
    }

    public double Height
    {
        get => _height;
        set => SetAndNotify(ref _height, value);
    }
}
