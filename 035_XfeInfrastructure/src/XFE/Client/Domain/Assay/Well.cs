using XFE.Client.Domain.Assay.Groups;

namespace XFE.Client.Domain.Assay
{
    /// <summary>A well of the plate, at its row and column (0-based), and the group it belongs to, if any.</summary>
    public class Well
    {
        public Well()
        {
        }

        public Well(int RowIndex, int ColumnIndex)
        {
            this.RowIndex = RowIndex;
            this.ColumnIndex = ColumnIndex;
        }

        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public WellGroup ParentGroup { get; set; }

        public bool IsBackground
        {
            get { return ParentGroup != null && ParentGroup.IsBackground; }
        }
    }
}
