// Stand-in for Microsoft.VisualBasic.PowerPacks.ShapeContainer: the control on which the designer's shapes are
// drawn, in the order of its Shapes collection.
using System.Collections;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    public class ShapeContainer : UserControl
    {
        public ShapeContainer()
        {
            Shapes = new ShapeCollection(this);
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public ShapeCollection Shapes { get; private set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Shape shape in Shapes)
                if (shape.Visible)
                    shape.Draw(e.Graphics);
        }
    }

    /// <summary>
    /// Only AddRange adds here; PowerPacks' ShapeCollection also has Add, Remove and Clear.
    /// </summary>
    public class ShapeCollection : IEnumerable
    {
        private readonly ArrayList list = new ArrayList();
        private readonly ShapeContainer owner;

        internal ShapeCollection(ShapeContainer owner)
        {
            this.owner = owner;
        }

        public object this[int index] { get { return list[index]; } }

        public int Count { get { return list.Count; } }

        public void AddRange(Shape[] shapes)
        {
            foreach (var shape in shapes)
            {
                shape.Parent = owner;
                list.Add(shape);
            }
            owner.Invalidate();
        }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }
}
