using System.Windows.Media;

namespace XFE.Infrastructure.Helpers
{
    /// <summary>Brushes from the colours the assay keeps as bytes (a group's colour).</summary>
    public static class ColorHelper
    {
        /// <summary>A brush of the colour {R, G, B} or {A, R, G, B}; gray when there is none.</summary>
        public static SolidColorBrush GetBrushFromRGB(byte[] color)
        {
            if (color == null || color.Length < 3)
                return new SolidColorBrush(Colors.Gray);
            return new SolidColorBrush(color.Length >= 4
                ? Color.FromArgb(color[0], color[1], color[2], color[3])
                : Color.FromRgb(color[0], color[1], color[2]));
        }
    }
}
