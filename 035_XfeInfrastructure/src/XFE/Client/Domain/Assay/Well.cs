namespace XFE.Client.Domain.Assay
{
    /// <summary>A well of the assay's plate: its place in the grid and the group it belongs to (none when unassigned).</summary>
    public class Well
    {
        public Well(int RowIndex, int ColumnIndex)
        {
            this.RowIndex = RowIndex;
            this.ColumnIndex = ColumnIndex;
        }

        public int RowIndex { get; private set; }

        public int ColumnIndex { get; private set; }

        public WellGroup ParentGroup { get; set; }
    }
}
