// Stand-in for Microsoft.VisualBasic.PowerPacks.RectangleShape: a rectangle, filled with FillColor when its
// FillStyle is Solid, outlined in BorderColor.
using System.Drawing;

namespace Microsoft.VisualBasic.PowerPacks
{
    public class RectangleShape : SimpleShape
    {
        internal override void Draw(Graphics g)
        {
            var r = new Rectangle(Location, Size);
            if (FillStyle == FillStyle.Solid)
                using (var b = new SolidBrush(FillColor))
                    g.FillRectangle(b, r);
            using (var p = new Pen(BorderColor))
                g.DrawRectangle(p, r);
        }
    }
}
