// Stand-in for Microsoft.VisualBasic.PowerPacks.Shape: a figure drawn by the ShapeContainer that holds it.
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.VisualBasic.PowerPacks
{
    public abstract class Shape : Component
    {
        private bool visible = true;
        private Color borderColor = SystemColors.WindowText;

        public string Name { get; set; }

        /// <summary>
        /// Only AddRange sets it here; PowerPacks lets callers set Parent publicly.
        /// </summary>
        public ShapeContainer Parent { get; internal set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        protected void Invalidate()
        {
            if (Parent != null && Parent.IsHandleCreated)
                Parent.Invalidate();
        }

        internal abstract void Draw(Graphics g);
    }
}
