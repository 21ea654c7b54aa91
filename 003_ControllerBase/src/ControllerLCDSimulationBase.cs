/*
 * Simulates a two-row, 16-character LCD in memory. Text written to a row is kept in per-row
 * strings, and a cursor (row Y, column X) decides which row the erase methods act on. LCDWrite is
 * the central path: the row properties, the progress bar and progress mode all move the cursor and
 * replace a row's string through it. Progress mode and the temperature flag share state. Starting
 * progress turns the temperature display off so row 2 can show the bar, and ending progress turns
 * it back on.
 */
using System.Windows.Forms;
using XFE.Infrastructure.Instrument.Controller;

namespace ControllerBase
{
    public abstract class ControllerLCDSimulationBase : IControllerLCD
    {
        /// <summary>
        /// While true, Row2Text reports a fixed placeholder instead of the stored row-2 text.
        /// </summary>
        private bool _LCDTemperatureDisplayStatus;
        private int _ProgressRange;
        private int _ProgressPosition;
        private bool _ProgressMode;
        private string _Row1Text;
        private string _Row2Text;
        private int _LCDCursorPositionY;
        private int _LCDCursorPositionX;
        private IControllerMonitoring _controllerMonitoring;

        public ControllerLCDSimulationBase()
        {
            _LCDTemperatureDisplayStatus = true;
            _Row1Text = "";
            _Row2Text = "";
            _LCDCursorPositionY = 0;
            _LCDCursorPositionX = 0;
        }

        public string Row1Text
        {
            get => _Row1Text;
            // Setting goes through LCDWrite, so the text is cut to 16 characters and the cursor
            // ends at row 0, column 0.
            set => LCDWrite(0, value);
        }

        public string Row2Text
        {
            get
            {
                // The stored row-2 text is still updated while the flag is on; it becomes visible
                // again only once the flag is cleared.
                if (_LCDTemperatureDisplayStatus)
                    return "SP:XX.X⁰C XX.X⁰C";
                else
                    return _Row2Text;
            }
            set => LCDWrite(1, value);
        }

        public int ProgressPosition
        {
            get => _ProgressPosition;
            set
            {
                int pos = 0;
                // Values above the range are ignored and the position stays as it was. Outside
                // progress mode the position is stored but nothing is drawn.
                if (value > _ProgressRange)
                    return;
                _ProgressPosition = value;
                if (!_ProgressMode)
                    return;
                if (_ProgressRange > 0)
                {
                    // Scales the position to 16 columns and draws that many asterisks on row 2.
                    // For example, range 200 and position 75 give (int)(75*16/200) = 6 asterisks.
                    // A range of 0 stores the position but skips drawing, which avoids dividing by
                    // zero.
                    pos = (int)(_ProgressPosition * 16.0d / _ProgressRange);
                    string s = "";
                    for (int i = 0, loopTo = pos - 1; i <= loopTo; i++)
                        s = s + "*";
                    LCDWrite(1, s);
                }
            }
        }

        public virtual bool LCDTemperatureDisplayStatus
        {
            get => _LCDTemperatureDisplayStatus;
            set
            {
                // Row 2 is cleared before the flag changes, and this write also moves the cursor
                // to row 1, column 0.
                if (!value)
                    Row2Text = "";
                _LCDTemperatureDisplayStatus = value;
            }
        }

        public virtual int LCDCursorPositionX
        {
            get => _LCDCursorPositionX;
            set
            {
                // Valid X values are 0 to 16.
                if (value < 0 || value > 16)
                    return;
                // Out-of-range values are ignored, so the previous column is kept.
                _LCDCursorPositionX = value;
            }
        }

        public virtual int LCDCursorPositionY
        {
            get => _LCDCursorPositionY;
            set
            {
                // Valid Y values are 0: Top Row or 1: Bottom Row.
                if (value < 0 || value > 1)
                    return;
                _LCDCursorPositionY = value;
            }
        }

        public virtual void LCDEraseToEnd()
        {
            // Truncates the cursor's row at column X and keeps the characters before it, so "READY
            // NOW" with X=5 becomes "READY". Min keeps Substring in range when X is past the end
            // of the row.
            if (LCDCursorPositionY == 0)
                _Row1Text = _Row1Text.Substring(0, System.Math.Min(LCDCursorPositionX, _Row1Text.Length));
            if (LCDCursorPositionY == 1)
                _Row2Text = _Row2Text.Substring(0, System.Math.Min(LCDCursorPositionX, _Row2Text.Length));
        }

        public virtual void LCDEraseToStart()
        {
            int texlen;
            if (LCDCursorPositionY == 0)
            {
                // Removes the characters up to and including column X, then left-pads back to the
                // original length so the remaining text keeps its place: "ABCDEF" with X=2 becomes
                // "   DEF". When X is at or past the last character the row is emptied, and this
                // also covers an empty row.
                if (LCDCursorPositionX >= _Row1Text.Length - 1)
                    _Row1Text = "";
                else
                {
                    texlen = _Row1Text.Length;
                    _Row1Text = _Row1Text.Substring(LCDCursorPositionX + 1, texlen - LCDCursorPositionX - 1);
                    _Row1Text = _Row1Text.PadLeft(texlen);
                }
            }

            if (LCDCursorPositionY == 1)
            {
                if (LCDCursorPositionX >= _Row2Text.Length - 1)
                    _Row2Text = "";
                else
                {
                    texlen = _Row2Text.Length;
                    _Row2Text = _Row2Text.Substring(LCDCursorPositionX + 1, texlen - LCDCursorPositionX - 1);
                    _Row2Text = _Row2Text.PadLeft(texlen);
                }
            }
        }

        /// <summary>
        /// Writes Text to the LCD at the specified row, starting from the left.
        /// </summary>
        /// <param name="Row"> Specified Row: 0 or 1.</param>
        /// <param name="Text">Text to display.</param>
        /// <param name="EraseFirst">Erase the row before writing starting from the left.</param>
        public virtual void LCDWrite(int Row, string Text, bool EraseFirst = true)
        {
            string sText;
            // Check the value of Row; it must be between 0 and 1.
            if (Row < 0 || Row > 1)
                return;

            // As a side effect, writing moves the cursor to the start of the given row. Text must
            // not be null, since its length is read, and text longer than 16 characters is cut to
            // its first 16.
            LCDCursorPositionY = Row;
            LCDCursorPositionX = 0;
            if (EraseFirst == true)
                LCDEraseToEnd();

            sText = Text;
            if (Text.Length > 16)
                sText = Text.Substring(0, 16);

            if (Row == 0)
            {
                if (Text.Length > 16)
                    _Row1Text = sText;
                else
                    _Row1Text = Text;
            }

            if (Row == 1)
            {
                if (Text.Length > 16)
                    _Row2Text = sText;
                else
                    _Row2Text = Text;
            }
        }

        public virtual void LCDClear()
        {
            for (int i = 0; i <= 2; i++)
                LCDEraseRow(i);
        }

        public virtual void LCDEraseRow(int Row)
        {
            // The Y setter ignores values other than 0 and 1, so for such a Row the erase applies
            // to whichever row the cursor was already on.
            LCDCursorPositionY = Row;
            LCDCursorPositionX = 0;
            LCDEraseToEnd();
        }

        public virtual void StartProgressMode(string Action, int Range)
        {
            // The action text always goes to row 1. A negative Range stops here and leaves
            // progress mode and the temperature display unchanged.
            LCDWrite(0, Action);
            // Range = -1 means this is a Generator Spin, Syringe Mix or Waste Atempt.
            if (Range >= 0)
            {
                LCDTemperatureDisplayStatus = false;
                LCDEraseRow(1);
                _ProgressMode = true;
                _ProgressRange = Range;
                // The field is set directly rather than through ProgressPosition, so nothing is
                // drawn until the first position update.
                _ProgressPosition = 0;
            }
        }

        public virtual void EndProgressMode()
        {
            // Turning the flag back on makes Row2Text report the placeholder again instead of the
            // progress bar.
            LCDTemperatureDisplayStatus = true;
            LCDWrite(0, "Ready");
            _ProgressMode = false;
            _ProgressRange = 0;
            _ProgressPosition = 0;
        }
    }
}
