/*
 * Stands in for an LCD on this controller by doing nothing. Every display operation inherited from
 * ControllerLCDBase is overridden with an empty body. Each property getter reports a fixed value
 * and each setter discards its input. Code that drives the display through the base type therefore
 * runs here with no output from this class. It reads back false for the temperature display and
 * position 0,0 for the cursor.
 */
using ControllerBase;
using XFE.Infrastructure.Instrument.Controller;

namespace Controller.XFe_8
{
    //----------------------------------------------------------------------------
    public class ControllerLCDXFe_8 : ControllerLCDBase
    {
        //----------------------------------------------------------------------------
        public ControllerLCDXFe_8(IControllerMonitoring InstrMon)
            : base(InstrMon)
        {
        }

        //----------------------------------------------------------------------------
        public override bool LCDTemperatureDisplayStatus
        {
            get
            {
                // Always reports the temperature display as off, whatever was last assigned.
                return false;
            }
            // Assignments are dropped, so a following read still returns false.
            set
            {
                //Blank
            }
        }

        //----------------------------------------------------------------------------
        public override int LCDCursorPositionX
        {
            // Cursor reads are fixed at zero, because writes to either axis are not kept.
            get
            {
                //Blank
                return 0;
            }
            // Discarded, so moving the cursor never changes what the getter returns.
            set
            {
                //Blank
            }
        }

        //----------------------------------------------------------------------------
        public override int LCDCursorPositionY
        {
            // Same fixed zero as the X axis, so the cursor always reads back at the origin.
            get
            {
                //Blank
                return 0;
            }
            // Dropped like the X setter, so no sequence of writes moves the reported cursor.
            set
            {
                //Blank
            }
        }

        //----------------------------------------------------------------------------
        public override void LCDEraseToEnd()
        {
            // Blank
        }

        //----------------------------------------------------------------------------
        public override void LCDEraseToStart()
        {
            // Blank
        }

        //----------------------------------------------------------------------------
        public override void LCDWrite(int Row, string Text, bool EraseFirst = true)
        {
            // Blank
        }

        //----------------------------------------------------------------------------
        public override void LCDClear()
        {
            // Blank
        }

        //----------------------------------------------------------------------------
        public override void LCDEraseRow(int Row)
        {
            // Blank
        }

        //----------------------------------------------------------------------------
        public override void StartProgressMode(string Action, int Range)
        {
            // Blank
        }

        //----------------------------------------------------------------------------
        public override void EndProgressMode()
        {
            // Blank
        }

        //----------------------------------------------------------------------------
    }
}
