/*
 * Stores a fixed row and column pair, built from two ints or copied from another point.
 */
namespace XfeInstrumentBase {
    using XFE.Infrastructure.Interfaces;
    public class XfePoint2D : IXfePoint2D {

        private int _Row;
        private int _Column;

        public int Row {
            get {
                return _Row;
            }
        }

        public int Column {
            get {
                return _Column;
            }
        }

        public XfePoint2D(int Row, int Column) {
            _Row = Row;
            _Column = Column;
        }

        public XfePoint2D(IXfePoint2D Point2D) {
            // A null source leaves the point at row 0, column 0 instead of throwing.
            if (Point2D != null) {
                _Row = Point2D.Row;
                _Column = Point2D.Column;
            }
        }
    }
}
