// Stand-in for Microsoft.VisualBasic.PowerPacks.SimpleShape: a shape with a bounding box, a back colour and a fill.
using System.Drawing;

namespace Microsoft.VisualBasic.PowerPacks
{
    public abstract class SimpleShape : Shape
    {
        private Color backColor = SystemColors.Control;
        private Color fillColor = Color.Black;
        private FillStyle fillStyle = FillStyle.Transparent;
        private Point location;
        private Size size = new Size(75, 23);

        public Color BackColor { get { return backColor; } set { backColor = value; Invalidate(); } }
        public Color FillColor { get { return fillColor; } set { fillColor = value; Invalidate(); } }
        public FillStyle FillStyle { get { return fillStyle; } set { fillStyle = value; Invalidate(); } }
        public Point Location { get { return location; } set { location = value; Invalidate(); } }
        public Size Size { get { return size; } set { size = value; Invalidate(); } }
    }
}
