/*
 * Checks and commits the values typed into this user control's text boxes. TextChanged handlers
 * pass the edited box to a Program validation helper as the user types, and Leave handlers commit
 * the value once focus moves away. Grid cells are named by a row letter from A to H and a column
 * number from 1 to 12, and they become zero-based (row, column) pairs for SaveCurrentLEDValue. The
 * twelve offset boxes become zero-based indices for SaveOffset. Most commits run between
 * PauseMonitoring(true) and PauseMonitoring(false) on the shared Program.mf instance, while the
 * gain and drift boxes write to properties of the ControllerEO object that
 * Program.mf.GetController() returns.
 */
using System;

using System.Windows.Forms;

namespace TorviNia
{
    public partial class LEDTabCtrl : UserControl
    {
        /// <summary>
        /// Runs on every text change of the G8 cell, before any Leave, so the text is checked while
        /// the user types. The value is saved later by textG8_Leave as the pair (6, 7). Every
        /// integer check in this file passes false as the second argument except the drift box,
        /// which passes true; what the flag does is decided inside Program.ValidateInteger.
        /// </summary>
        private void textG8_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG8, false);
        }

        /// <summary>
        /// The G validators differ only in the box they pass. Each one pairs with a Leave handler
        /// whose column index is one less than the box number, so G9 is saved as (6, 8).
        /// </summary>
        private void textG9_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG9, false);
        }

        private void textG10_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG10, false);
        }

        private void textG11_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG11, false);
        }

        /// <summary>
        /// G12 is the last column of row G, and the validators continue with row H from column 1.
        /// </summary>
        private void textG12_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG12, false);
        }

        /// <summary>
        /// Row H validators have the same shape. Each H box is later saved with row index 7 and a
        /// column index equal to its number minus one; for example, textH3 is saved as (7, 2).
        /// </summary>
        private void textH1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH1, false);
        }

        private void textH2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH2, false);
        }

        private void textH3_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH3, false);
        }

        private void textH4_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH4, false);
        }

        private void textH5_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH5, false);
        }

        /// <summary>
        /// The value of textH6 is later saved by textH6_Leave as (7, 5).
        /// </summary>
        private void textH6_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH6, false);
        }

        private void textH7_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH7, false);
        }

        private void textH8_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH8, false);
        }

        private void textH9_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH9, false);
        }

        private void textH10_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH10, false);
        }

        private void textH11_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH11, false);
        }

        /// <summary>
        /// Last H validator; the matching Leave handler for H12 writes (7, 11).
        /// </summary>
        private void textH12_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH12, false);
        }
        /// <summary>
        /// The read interval box is checked with the same integer helper and false flag used for
        /// the grid cells.
        /// </summary>
        private void textReadInterval_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textReadInterval, false);
        }

        /// <summary>
        /// Offset validators mirror the cell validators. Each value is committed separately by the
        /// matching textOffsetN_Leave handler, which passes N minus one to SaveOffset.
        /// </summary>
        private void textOffset1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset1, false);
        }

        private void textOffset2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset2, false);
        }

        private void textOffset3_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset3, false);
        }

        private void textOffset4_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset4, false);
        }

        private void textOffset5_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset5, false);
        }

        /// <summary>
        /// textOffset6 is later saved with SaveOffset(5).
        /// </summary>
        private void textOffset6_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset6, false);
        }

        private void textOffset7_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset7, false);
        }

        private void textOffset8_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset8, false);
        }

        private void textOffset9_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset9, false);
        }

        private void textOffset10_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset10, false);
        }

        private void textOffset11_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset11, false);
        }

        /// <summary>
        /// Last offset validator; the matching Leave handler passes index 11.
        /// </summary>
        private void textOffset12_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffset12, false);
        }

        /// <summary>
        /// Leave handlers commit a cell once focus moves off it. The row letter becomes a
        /// zero-based row index (A is 0 through H is 7) and the column number becomes a zero-based
        /// column index (1 is 0 through 12 is 11), so textA1 saves (0, 0). A new cell handler must
        /// use the same mapping, or its value goes into a different slot.
        /// </summary>
        private void textA1_Leave(object sender, EventArgs e)
        {
            // PauseMonitoring is called with true before the save and with false after it, so
            // whatever the true call sets up stays in place for the whole SaveCurrentLEDValue
            // call. Keep the two calls paired: removing the second one leaves the state from the
            // first call in place after the handler ends.
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 0);
            // The resume call runs only after SaveCurrentLEDValue returns, because both calls run
            // in sequence in the same Leave event on the UI thread.
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// Same pattern as textA1_Leave. Only the column argument changes, here 1 for box A2.
        /// </summary>
        private void textA2_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 1);
            Program.mf.PauseMonitoring(false);
        }

        private void textA3_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 2);
            Program.mf.PauseMonitoring(false);
        }

        private void textA4_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 3);
            Program.mf.PauseMonitoring(false);
        }

        private void textA5_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 4);
            Program.mf.PauseMonitoring(false);
        }

        private void textA6_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 5);
            Program.mf.PauseMonitoring(false);
        }

        private void textA7_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 6);
            Program.mf.PauseMonitoring(false);
        }

        private void textA8_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 7);
            Program.mf.PauseMonitoring(false);
        }

        private void textA9_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 8);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// Two-digit column numbers follow the same rule, so A10 maps to column index 9.
        /// </summary>
        private void textA10_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 9);
            Program.mf.PauseMonitoring(false);
        }

        private void textA11_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 10);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// Last column of row A. Column 12 maps to index 11, the top of the column range every row
        /// uses.
        /// </summary>
        private void textA12_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(0, 11);
            Program.mf.PauseMonitoring(false);
        }

        //Row B
        private void textB1_Leave(object sender, EventArgs e)
        {
            // Row B is row index 1, so textB1 saves (1, 0) and textB12 saves (1, 11). The order of
            // pause, save and resume is the same as in row A.
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 0);
            Program.mf.PauseMonitoring(false);
        }

        private void textB2_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 1);
            Program.mf.PauseMonitoring(false);
        }

        private void textB3_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 2);
            Program.mf.PauseMonitoring(false);
        }

        private void textB4_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 3);
            Program.mf.PauseMonitoring(false);
        }

        private void textB5_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 4);
            Program.mf.PauseMonitoring(false);
        }

        private void textB6_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 5);
            Program.mf.PauseMonitoring(false);
        }

        private void textB7_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 6);
            Program.mf.PauseMonitoring(false);
        }

        private void textB8_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 7);
            Program.mf.PauseMonitoring(false);
        }

        private void textB9_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 8);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// textB10 saves (1, 9).
        /// </summary>
        private void textB10_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 9);
            Program.mf.PauseMonitoring(false);
        }

        private void textB11_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 10);
            Program.mf.PauseMonitoring(false);
        }

        private void textB12_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(1, 11);
            Program.mf.PauseMonitoring(false);
        }

        //Row C
        private void textC1_Leave(object sender, EventArgs e)
        {
            // Row C is row index 2; for example, textC5 saves (2, 4).
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 0);
            Program.mf.PauseMonitoring(false);
        }

        private void textC2_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 1);
            Program.mf.PauseMonitoring(false);
        }

        private void textC3_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 2);
            Program.mf.PauseMonitoring(false);
        }

        private void textC4_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 3);
            Program.mf.PauseMonitoring(false);
        }

        private void textC5_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 4);
            Program.mf.PauseMonitoring(false);
        }

        private void textC6_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 5);
            Program.mf.PauseMonitoring(false);
        }

        private void textC7_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 6);
            Program.mf.PauseMonitoring(false);
        }

        private void textC8_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 7);
            Program.mf.PauseMonitoring(false);
        }

        private void textC9_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 8);
            Program.mf.PauseMonitoring(false);
        }

        private void textC10_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 9);
            Program.mf.PauseMonitoring(false);
        }

        private void textC11_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 10);
            Program.mf.PauseMonitoring(false);
        }

        private void textC12_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(2, 11);
            Program.mf.PauseMonitoring(false);
        }
        //Row D
        private void textD1_Leave(object sender, EventArgs e)
        {
            // Row D is row index 3; for example, textD10 saves (3, 9).
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 0);
            Program.mf.PauseMonitoring(false);
        }

        private void textD2_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 1);
            Program.mf.PauseMonitoring(false);
        }

        private void textD3_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 2);
            Program.mf.PauseMonitoring(false);
        }

        private void textD4_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 3);
            Program.mf.PauseMonitoring(false);
        }

        private void textD5_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 4);
            Program.mf.PauseMonitoring(false);
        }

        private void textD6_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 5);
            Program.mf.PauseMonitoring(false);
        }

        private void textD7_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 6);
            Program.mf.PauseMonitoring(false);
        }

        private void textD8_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 7);
            Program.mf.PauseMonitoring(false);
        }

        private void textD9_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 8);
            Program.mf.PauseMonitoring(false);
        }

        private void textD10_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 9);
            Program.mf.PauseMonitoring(false);
        }

        private void textD11_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 10);
            Program.mf.PauseMonitoring(false);
        }

        private void textD12_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(3, 11);
            Program.mf.PauseMonitoring(false);
        }

        //Row E
        private void textE1_Leave(object sender, EventArgs e)
        {
            // Row E is row index 4; for example, textE7 saves (4, 6).
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 0);
            Program.mf.PauseMonitoring(false);
        }

        private void textE2_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 1);
            Program.mf.PauseMonitoring(false);
        }

        private void textE3_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 2);
            Program.mf.PauseMonitoring(false);
        }

        private void textE4_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 3);
            Program.mf.PauseMonitoring(false);
        }

        private void textE5_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 4);
            Program.mf.PauseMonitoring(false);
        }

        private void textE6_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 5);
            Program.mf.PauseMonitoring(false);
        }

        private void textE7_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 6);
            Program.mf.PauseMonitoring(false);
        }

        private void textE8_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 7);
            Program.mf.PauseMonitoring(false);
        }

        private void textE9_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 8);
            Program.mf.PauseMonitoring(false);
        }

        private void textE10_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 9);
            Program.mf.PauseMonitoring(false);
        }

        private void textE11_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 10);
            Program.mf.PauseMonitoring(false);
        }

        private void textE12_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(4, 11);
            Program.mf.PauseMonitoring(false);
        }

        //Row F
        private void textF1_Leave(object sender, EventArgs e)
        {
            // Row F is row index 5; for example, textF12 saves (5, 11).
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 0);
            Program.mf.PauseMonitoring(false);
        }

        private void textF2_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 1);
            Program.mf.PauseMonitoring(false);
        }

        private void textF3_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 2);
            Program.mf.PauseMonitoring(false);
        }

        private void textF4_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 3);
            Program.mf.PauseMonitoring(false);
        }

        private void textF5_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 4);
            Program.mf.PauseMonitoring(false);
        }

        private void textF6_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 5);
            Program.mf.PauseMonitoring(false);
        }

        private void textF7_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 6);
            Program.mf.PauseMonitoring(false);
        }

        private void textF8_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 7);
            Program.mf.PauseMonitoring(false);
        }

        private void textF9_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 8);
            Program.mf.PauseMonitoring(false);
        }

        private void textF10_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 9);
            Program.mf.PauseMonitoring(false);
        }

        private void textF11_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 10);
            Program.mf.PauseMonitoring(false);
        }

        private void textF12_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(5, 11);
            Program.mf.PauseMonitoring(false);
        }

        //Row G
        private void textG1_Leave(object sender, EventArgs e)
        {
            // Row G is row index 6, so textG1 saves (6, 0).
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 0);
            Program.mf.PauseMonitoring(false);
        }

        private void textG2_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 1);
            Program.mf.PauseMonitoring(false);
        }

        private void textG3_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 2);
            Program.mf.PauseMonitoring(false);
        }

        private void textG4_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 3);
            Program.mf.PauseMonitoring(false);
        }

        private void textG5_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 4);
            Program.mf.PauseMonitoring(false);
        }

        private void textG6_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 5);
            Program.mf.PauseMonitoring(false);
        }

        private void textG7_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 6);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// In the order of this file, G8 is the first cell that also has a TextChanged validator.
        /// Its text is checked by textG8_TextChanged while typing and saved here as (6, 7) when
        /// focus leaves.
        /// </summary>
        private void textG8_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 7);
            Program.mf.PauseMonitoring(false);
        }

        private void textG9_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 8);
            Program.mf.PauseMonitoring(false);
        }

        private void textG10_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 9);
            Program.mf.PauseMonitoring(false);
        }

        private void textG11_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 10);
            Program.mf.PauseMonitoring(false);
        }

        private void textG12_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(6, 11);
            Program.mf.PauseMonitoring(false);
        }

        //Row H
        private void textH1_Leave(object sender, EventArgs e)
        {
            // Row H is row index 7, the highest row index used, so textH1 saves (7, 0).
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 0);
            Program.mf.PauseMonitoring(false);
        }

        private void textH2_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 1);
            Program.mf.PauseMonitoring(false);
        }

        private void textH3_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 2);
            Program.mf.PauseMonitoring(false);
        }

        private void textH4_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 3);
            Program.mf.PauseMonitoring(false);
        }

        private void textH5_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 4);
            Program.mf.PauseMonitoring(false);
        }

        private void textH6_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 5);
            Program.mf.PauseMonitoring(false);
        }

        private void textH7_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 6);
            Program.mf.PauseMonitoring(false);
        }

        private void textH8_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 7);
            Program.mf.PauseMonitoring(false);
        }

        private void textH9_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 8);
            Program.mf.PauseMonitoring(false);
        }

        private void textH10_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 9);
            Program.mf.PauseMonitoring(false);
        }

        private void textH11_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 10);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// textH12 saves (7, 11), the last cell of the 8 by 12 grid.
        /// </summary>
        private void textH12_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(7, 11);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// Offset boxes are committed on Leave with a zero-based index equal to the box number
        /// minus one, so textOffset1 saves index 0 and textOffset7 saves index 6. SaveOffset
        /// receives only the index, and no value is passed to it.
        /// </summary>
        private void textOffset1_Leave(object sender, EventArgs e)
        {
            // The offset save uses the same pause and resume bracket as the grid cells, with the
            // resume call placed after SaveOffset.
            Program.mf.PauseMonitoring(true);
            SaveOffset(0);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// textOffset2 saves index 1.
        /// </summary>
        private void textOffset2_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveOffset(1);
            Program.mf.PauseMonitoring(false);
        }

        private void textOffset3_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveOffset(2);
            Program.mf.PauseMonitoring(false);
        }

        private void textOffset4_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveOffset(3);
            Program.mf.PauseMonitoring(false);
        }

        private void textOffset5_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveOffset(4);
            Program.mf.PauseMonitoring(false);
        }

        private void textOffset6_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveOffset(5);
            Program.mf.PauseMonitoring(false);
        }

        private void textOffset7_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveOffset(6);
            Program.mf.PauseMonitoring(false);
        }

        private void textOffset8_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveOffset(7);
            Program.mf.PauseMonitoring(false);
        }

        private void textOffset9_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveOffset(8);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// Two-digit offset boxes use the same rule, so textOffset10 saves index 9.
        /// </summary>
        private void textOffset10_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveOffset(9);
            Program.mf.PauseMonitoring(false);
        }

        private void textOffset11_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveOffset(10);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// textOffset12 saves index 11, the highest offset index.
        /// </summary>
        private void textOffset12_Leave(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            SaveOffset(11);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// The gain box is checked with ValidateDouble rather than ValidateInteger, so its text is
        /// treated as a double rather than an integer.
        /// </summary>
        private void textArtificialGain_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateDouble(textArtificialGain, false);
        }

        /// <summary>
        /// Unlike the cell and offset handlers, this handler reads the box's value itself and
        /// assigns it to a controller property instead of calling a save helper.
        /// </summary>
        private void textArtificialGain_Leave(object sender, EventArgs e)
        {
            // The text is converted before monitoring is paused, so the pause covers only the
            // property assignment. This handler does not range-check the converted value before
            // assigning it.
            double dTemp = Program.GetDoubleFromTextBox(textArtificialGain);

            Program.mf.PauseMonitoring(true);
            // GetController() is called at the moment of the write, so the gain goes to whichever
            // controller Program.mf returns then, not one captured earlier.
            Program.mf.GetController().ControllerEO.ArtificialGain = dTemp;
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// This is the only integer validator in this file that passes true as the second argument;
        /// all the others pass false.
        /// </summary>
        private void textDriftSimulator_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textDriftSimulator, true);
        }

        /// <summary>
        /// Commits the drift increment when focus leaves the drift box.
        /// </summary>
        private void textDriftSimulator_Leave(object sender, EventArgs e)
        {
            // The drift value is read as a long through GetLongFromTextBox, while the gain box is
            // read as a double.
            long lTemp = Program.GetLongFromTextBox(textDriftSimulator);

            // This assignment is not placed between PauseMonitoring calls, unlike the gain and
            // cell handlers.
            Program.mf.GetController().ControllerEO.SimulationDriftIncrement = lTemp;
        }

        /// <summary>
        /// Button handler that reads no text box. It calls ResetSimulationDrift on the current
        /// controller's ControllerEO object and does not change the drift box text itself.
        /// </summary>
        private void buttonResetDrift_Click(object sender, EventArgs e)
        {
            Program.mf.GetController().ControllerEO.ResetSimulationDrift();
        }

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components in the container are disposed only when disposing is true and the
            // container exists. When disposing is false they are left alone, and a null container
            // is skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs on both paths, so the UserControl always gets to release its own
            // window handle and resources.
            base.Dispose(disposing);
        }
    }
}
