namespace Oblatia.AdminTools.DataModel.LogicalUI
{
    /// <summary>
    /// Выравнивание по горизонтали
    /// </summary>
    public enum HorizontalAlignmentType : byte
    {
        None = 0,
        Left = 1,
        Center = 2,
        Right = 3,
        /// <summary>
        /// Stretch is 255 rather than 4, leaving room for more positions between Right and Stretch.
        /// </summary>
        Stretch = byte.MaxValue
    }

    /// <summary>
    /// Выравнивание по вертикали
    /// </summary>
    public enum VerticalAlignmentType : byte
    {
        None = 0,
        Top = 1,
        Center = 2,
        Bottom = 3,
        /// <summary>
        /// Same layout as the horizontal enum: 255 for Stretch, 1 to 3 for positions.
        /// </summary>
        Stretch = byte.MaxValue
    }
}
