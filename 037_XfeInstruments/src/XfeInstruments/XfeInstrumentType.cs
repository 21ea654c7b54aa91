using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Interfaces;
using XfeInstrumentBase;

namespace XfeInstruments
{
    /// <summary>
    /// An instrument model on InstrumentBase: its settings are the configuration keys with the model's suffix, and a
    /// new assay gets the model's plate, its wells numbered row by row.
    /// </summary>
    public abstract class XfeInstrumentType : InstrumentBase
    {
        protected abstract int PlateRows { get; }

        protected abstract int PlateColumns { get; }

        public override int NumberOfWells => PlateRows * PlateColumns;

        public override IXfeAssay CreateAssay()
        {
            var assay = new XfeAssay();
            assay.Plate.RowCount = PlateRows;
            assay.Plate.ColumnCount = PlateColumns;
            for (int row = 0; row < PlateRows; row++)
                for (int column = 0; column < PlateColumns; column++)
                    assay.Plate.Wells.Add(new Well(row, column));
            return assay;
        }
    }
}
