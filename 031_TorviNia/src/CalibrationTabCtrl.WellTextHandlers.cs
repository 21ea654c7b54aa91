/*
 * Wires up the calibration tab's grid and channel text boxes to the device setters. As a grid
 * box's text changes, its TextChanged handler runs Program.ValidateInteger on it. Sending the
 * value is a separate step that runs only when focus leaves the box. Offset boxes pass
 * Program.GetLongFromTextBox's result to SetChannelOffset with a channel index counted from 0. LED
 * boxes pass it to SetManualLEDVAlue with a row and column counted from 0. Each send is gated by a
 * check box and a radio button read at the moment of leaving; no handler keeps state of its own,
 * so everything they use lives in the controls.
 */
using System;
using System.Windows.Forms;

namespace TorviNia
{
    public partial class CalibrationTabCtrl : UserControl
    {
        #region Private methods
        /// <summary>
        /// Each grid box re-checks its text on every edit. The matching Leave handler reads that
        /// same text later, when focus moves away. So this check has already run on the last edit
        /// before a value is sent.
        /// </summary>
        private void textB12_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textB12, false); }
        /// <summary>
        /// Row C's validation handlers match B12's: each hands its own box, not its text, to
        /// ValidateInteger with false as the second argument. Every validation handler here passes
        /// the same false, so changing it for one box makes that box behave unlike its neighbours.
        /// </summary>
        private void textC1_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC1, false); }
        /// <summary>
        /// The sender argument is ignored and the box is named directly. A copied handler that
        /// still names the old box validates that box instead of the one the user is typing in.
        /// </summary>
        private void textC2_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC2, false); }
        private void textC3_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC3, false); }
        private void textC4_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC4, false); }
        /// <summary>
        /// C5 also has a Leave handler below that sends LED row 2, column 4. The validation and the
        /// send are two handlers on the same control, so renaming the box means updating both.
        /// </summary>
        private void textC5_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC5, false); }
        private void textC6_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC6, false); }
        private void textC7_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC7, false); }
        private void textC8_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC8, false); }
        /// <summary>
        /// TextChanged is raised by WinForms for any change to Text, including an assignment made
        /// in code, so filling these boxes programmatically also runs the validation.
        /// </summary>
        private void textC9_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC9, false); }
        private void textC10_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC10, false); }
        private void textC11_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC11, false); }
        private void textC12_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textC12, false); }
        /// <summary>
        /// Row D is validated here and sent below with row index 3. D1's Leave handler passes (3,
        /// 0) for the same box.
        /// </summary>
        private void textD1_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD1, false); }
        private void textD2_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD2, false); }
        private void textD3_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD3, false); }
        private void textD4_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD4, false); }
        private void textD5_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD5, false); }
        /// <summary>
        /// The handler does nothing after ValidateInteger returns, so any effect of the check on
        /// the box comes from that call alone.
        /// </summary>
        private void textD6_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD6, false); }
        private void textD7_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD7, false); }
        private void textD8_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD8, false); }
        private void textD9_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD9, false); }
        private void textD10_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD10, false); }
        private void textD11_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD11, false); }
        private void textD12_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textD12, false); }
        /// <summary>
        /// Typing 250 into E1 raises this handler three times, for the texts 2, 25 and 250. Only
        /// the final text is what textE1_Leave later reads and sends as row 4, column 0.
        /// </summary>
        private void textE1_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE1, false); }
        private void textE2_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE2, false); }
        private void textE3_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE3, false); }
        private void textE4_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE4, false); }
        private void textE5_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE5, false); }
        private void textE6_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE6, false); }
        /// <summary>
        /// Deleting the text raises the handler again, so ValidateInteger also sees an empty box
        /// whenever the user clears E7 before typing.
        /// </summary>
        private void textE7_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE7, false); }
        private void textE8_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE8, false); }
        private void textE9_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE9, false); }
        private void textE10_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE10, false); }
        private void textE11_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE11, false); }
        private void textE12_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textE12, false); }
        /// <summary>
        /// Row F boxes map to LED row index 5 when their Leave handlers run below.
        /// </summary>
        private void textF1_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF1, false); }
        private void textF2_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF2, false); }
        private void textF3_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF3, false); }
        private void textF4_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF4, false); }
        private void textF5_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF5, false); }
        private void textF6_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF6, false); }
        /// <summary>
        /// Pasting a whole value raises TextChanged once for the pasted text rather than once per
        /// character.
        /// </summary>
        private void textF7_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF7, false); }
        private void textF8_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF8, false); }
        private void textF9_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF9, false); }
        private void textF10_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF10, false); }
        private void textF11_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF11, false); }
        private void textF12_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textF12, false); }
        /// <summary>
        /// Row G boxes are validated here and also sent below, G1 through G8 mapping to row index 6
        /// and column indices 0 through 7.
        /// </summary>
        private void textG1_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG1, false); }
        private void textG2_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG2, false); }
        private void textG3_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG3, false); }
        private void textG4_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG4, false); }
        private void textG5_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG5, false); }
        private void textG6_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG6, false); }
        private void textG7_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG7, false); }
        /// <summary>
        /// G8 is the last row G box with a Leave handler below. G9 to G12 are validated by their
        /// TextChanged handlers, but no handler below passes their values on.
        /// </summary>
        private void textG8_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG8, false); }
        private void textG9_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG9, false); }
        private void textG10_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG10, false); }
        private void textG11_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG11, false); }
        private void textG12_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textG12, false); }
        /// <summary>
        /// Row H boxes go through the same validation call. No Leave handler below names a row H
        /// box, so editing one runs only this check.
        /// </summary>
        private void textH1_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH1, false); }
        private void textH2_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH2, false); }
        private void textH3_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH3, false); }
        private void textH4_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH4, false); }
        private void textH5_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH5, false); }
        private void textH6_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH6, false); }
        private void textH7_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH7, false); }
        private void textH8_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH8, false); }
        private void textH9_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH9, false); }
        private void textH10_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH10, false); }
        private void textH11_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH11, false); }
        /// <summary>
        /// H12 closes the validation handlers. They run from B12 through H12, each a one-line call
        /// with its box hard-coded.
        /// </summary>
        private void textH12_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textH12, false); }
        #endregion

        #region Aperture Adjust
        /// <summary>
        /// Channel boxes are numbered from 1, but SetChannelOffset gets an index counted from 0:
        /// Ch1 sends 0 and Ch12 sends 11. The value goes out when focus leaves the box, not on each
        /// keystroke. Leaving a box without editing it sends its current value again.
        /// </summary>
        private void textOffsetCh1_Leave(object sender, EventArgs e)
        {
            // Both conditions must hold. With automatic offset checked, or with any other display
            // option selected, leaving the box sends nothing and the text stays on screen only.
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                // Only this channel's offset is sent; the other channels keep whatever the device
                // already holds.
                SetChannelOffset(0, Program.GetLongFromTextBox(textOffsetCh1));
            }
        }
        /// <summary>
        /// Ch2 sends index 1. Each handler writes its index as a literal rather than deriving it
        /// from the box name, so the number must be kept one below the channel number by hand.
        /// </summary>
        private void textOffsetCh2_Leave(object sender, EventArgs e)
        {
            // The check box and radio button are read fresh on every Leave. A value typed while
            // automatic offset was off is not sent if the check box is on by the time focus
            // leaves.
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                // GetLongFromTextBox reads the box's text at leave time. By then every TextChanged
                // validation for that text has already run.
                SetChannelOffset(1, Program.GetLongFromTextBox(textOffsetCh2));
            }
        }
        /// <summary>
        /// Ch3 sends index 2. Focus must actually move to another control for Leave to fire, so a
        /// value that is typed but never left is not sent.
        /// </summary>
        private void textOffsetCh3_Leave(object sender, EventArgs e)
        {
            // Selecting a display option other than radioOffsetDisplayOffset turns these boxes
            // into view-only fields, because leaving them then sends nothing.
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                SetChannelOffset(2, Program.GetLongFromTextBox(textOffsetCh3));
            }
        }
        /// <summary>
        /// Ch4 sends index 3, following the rule that the index is the channel number minus one.
        /// </summary>
        private void textOffsetCh4_Leave(object sender, EventArgs e)
        {
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                // No exception is caught around the read or the send, so a failure in either
                // propagates out of the Leave event.
                SetChannelOffset(3, Program.GetLongFromTextBox(textOffsetCh4));
            }
        }
        /// <summary>
        /// Ch5 sends index 4. Leaving the box again later with the same text sends the same value a
        /// second time, since nothing here compares it with what was sent before.
        /// </summary>
        private void textOffsetCh5_Leave(object sender, EventArgs e)
        {
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                SetChannelOffset(4, Program.GetLongFromTextBox(textOffsetCh5));
            }
        }
        /// <summary>
        /// Ch6 sends index 5.
        /// </summary>
        private void textOffsetCh6_Leave(object sender, EventArgs e)
        {
            // The guard is the same as in every offset handler. Changing the condition for one
            // channel alone makes that channel's box behave unlike the others under the same
            // settings.
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                SetChannelOffset(5, Program.GetLongFromTextBox(textOffsetCh6));
            }
        }
        /// <summary>
        /// Ch7 sends index 6. For example, text 40 in textOffsetCh7 becomes SetChannelOffset(6, 40)
        /// when focus leaves, provided automatic offset is off and the offset display is selected.
        /// </summary>
        private void textOffsetCh7_Leave(object sender, EventArgs e)
        {
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                SetChannelOffset(6, Program.GetLongFromTextBox(textOffsetCh7));
            }
        }
        /// <summary>
        /// Ch8 sends index 7.
        /// </summary>
        private void textOffsetCh8_Leave(object sender, EventArgs e)
        {
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                // The value is read from textOffsetCh8 itself. Pointing this call at another box
                // would send that box's number under channel index 7.
                SetChannelOffset(7, Program.GetLongFromTextBox(textOffsetCh8));
            }
        }
        /// <summary>
        /// Ch9 sends index 8.
        /// </summary>
        private void textOffsetCh9_Leave(object sender, EventArgs e)
        {
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                // The call runs synchronously on the UI thread inside the Leave event, so the
                // focus change completes only after SetChannelOffset returns.
                SetChannelOffset(8, Program.GetLongFromTextBox(textOffsetCh9));
            }
        }
        /// <summary>
        /// Ch10 sends index 9; channels 10 to 12 have two-digit names but single-step indices like
        /// the rest.
        /// </summary>
        private void textOffsetCh10_Leave(object sender, EventArgs e)
        {
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                // Ch10 maps to 9, not 10. Passing the channel number unchanged would write to the
                // next channel's offset.
                SetChannelOffset(9, Program.GetLongFromTextBox(textOffsetCh10));
            }
        }
        /// <summary>
        /// Ch11 sends index 10.
        /// </summary>
        private void textOffsetCh11_Leave(object sender, EventArgs e)
        {
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                // Ch11 uses index 10, leaving 11 for Ch12, which closes the range of indices 0
                // through 11.
                SetChannelOffset(10, Program.GetLongFromTextBox(textOffsetCh11));
            }
        }
        private void textOffsetCh12_Leave(object sender, EventArgs e)
        {
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
                // Ch12 is the last channel and maps to index 11.
                SetChannelOffset(11, Program.GetLongFromTextBox(textOffsetCh12));
            }
        }
        #endregion

        #region LED Adjust 
        /// <summary>
        /// Box names are a row letter plus a column number counted from 1, but SetManualLEDVAlue
        /// takes a row and a column both counted from 0, with the row first. So A1 maps to (0, 0),
        /// C5 to (2, 4) and G8 to (6, 7). If a box is moved or renamed, both numbers in its call
        /// must change with it.
        /// </summary>
        private void textA1_Leave(object sender, EventArgs e)
        {
            // Same rule as the offset boxes, but driven by checkAutoLED and radioLEDDisplayLED.
            // The offset check box and radio buttons have no effect on whether LED values are
            // sent.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0, 0, Program.GetLongFromTextBox(textA1));
        }
        /// <summary>
        /// Row A is row index 0 throughout, and only the column argument changes: A2 sends column
        /// 1.
        /// </summary>
        private void textA2_Leave(object sender, EventArgs e)
        {
            // These handlers put the guard and the call on one line, but the order is the same as
            // for offsets: the check box and radio are read first, then the text is read and sent.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0, 1, Program.GetLongFromTextBox(textA2));
        }
        private void textA3_Leave(object sender, EventArgs e)
        {
            // A3 sends (0, 2). The row argument comes before the column in every SetManualLEDVAlue
            // call.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0, 2, Program.GetLongFromTextBox(textA3));
        }
        private void textA4_Leave(object sender, EventArgs e)
        {
            // A4 sends (0, 3).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0, 3, Program.GetLongFromTextBox(textA4));
        }
        private void textA5_Leave(object sender, EventArgs e)
        {
            // A5 sends (0, 4). Swapping the two arguments would write row 4, column 0 instead.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0, 4, Program.GetLongFromTextBox(textA5));
        }
        private void textA6_Leave(object sender, EventArgs e)
        {
            // A6 sends (0, 5).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0, 5, Program.GetLongFromTextBox(textA6));
        }
        private void textA7_Leave(object sender, EventArgs e)
        {
            // A7 sends (0, 6).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0, 6, Program.GetLongFromTextBox(textA7));
        }
        private void textA8_Leave(object sender, EventArgs e)
        {
            // A8 sends (0, 7).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0, 7, Program.GetLongFromTextBox(textA8));
        }
        private void textA9_Leave(object sender, EventArgs e)
        {
            // A9 sends (0, 8). The number is read from textA9 only at the moment focus leaves it.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0, 8, Program.GetLongFromTextBox(textA9));
        }
        private void textA10_Leave(object sender, EventArgs e)
        {
            // A10 sends (0, 9), one below the box's column number 10.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0, 9, Program.GetLongFromTextBox(textA10));
        }
        private void textA11_Leave(object sender, EventArgs e)
        {
            // A11 sends (0, 10).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0, 10, Program.GetLongFromTextBox(textA11));
        }
        private void textA12_Leave(object sender, EventArgs e)
        {
            // Column 12 of each row maps to index 11, and the next row starts again at column
            // index 0.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(0,11, Program.GetLongFromTextBox(textA12));
        }
        /// <summary>
        /// Row B uses row index 1. Every row covers column indices 0 through 11.
        /// </summary>
        private void textB1_Leave(object sender, EventArgs e)
        {
            // B1 sends (1, 0). Moving to row B increases the row argument by one and starts the
            // column over at 0.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 0, Program.GetLongFromTextBox(textB1));
        }
        private void textB2_Leave(object sender, EventArgs e)
        {
            // B2 sends (1, 1).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 1, Program.GetLongFromTextBox(textB2));
        }
        private void textB3_Leave(object sender, EventArgs e)
        {
            // B3 sends (1, 2).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 2, Program.GetLongFromTextBox(textB3));
        }
        private void textB4_Leave(object sender, EventArgs e)
        {
            // B4 sends (1, 3).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 3, Program.GetLongFromTextBox(textB4));
        }
        private void textB5_Leave(object sender, EventArgs e)
        {
            // B5 sends (1, 4).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 4, Program.GetLongFromTextBox(textB5));
        }
        private void textB6_Leave(object sender, EventArgs e)
        {
            // B6 sends (1, 5). With automatic LED checked, leaving this box sends nothing whatever
            // its text.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 5, Program.GetLongFromTextBox(textB6));
        }
        private void textB7_Leave(object sender, EventArgs e)
        {
            // B7 sends (1, 6).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 6, Program.GetLongFromTextBox(textB7));
        }
        private void textB8_Leave(object sender, EventArgs e)
        {
            // B8 sends (1, 7).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 7, Program.GetLongFromTextBox(textB8));
        }
        private void textB9_Leave(object sender, EventArgs e)
        {
            // B9 sends (1, 8).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 8, Program.GetLongFromTextBox(textB9));
        }
        private void textB10_Leave(object sender, EventArgs e)
        {
            // B10 sends (1, 9).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 9, Program.GetLongFromTextBox(textB10));
        }
        private void textB11_Leave(object sender, EventArgs e)
        {
            // B11 sends (1, 10).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 10, Program.GetLongFromTextBox(textB11));
        }
        private void textB12_Leave(object sender, EventArgs e)
        {
            // B12 sends (1, 11). B12 is the first box that also has a TextChanged handler above,
            // so its text has been through ValidateInteger before this reads it.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(1, 11, Program.GetLongFromTextBox(textB12));
        }
        /// <summary>
        /// Row C uses row index 2.
        /// </summary>
        private void textC1_Leave(object sender, EventArgs e)
        {
            // C1 sends (2, 0). From here on, each send handler's box is also validated on every
            // edit by its TextChanged handler above.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 0, Program.GetLongFromTextBox(textC1));
        }
        private void textC2_Leave(object sender, EventArgs e)
        {
            // C2 sends (2, 1).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 1, Program.GetLongFromTextBox(textC2));
        }
        private void textC3_Leave(object sender, EventArgs e)
        {
            // C3 sends (2, 2).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 2, Program.GetLongFromTextBox(textC3));
        }
        private void textC4_Leave(object sender, EventArgs e)
        {
            // C4 sends (2, 3).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 3, Program.GetLongFromTextBox(textC4));
        }
        private void textC5_Leave(object sender, EventArgs e)
        {
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 4, Program.GetLongFromTextBox(textC5));
        }
        private void textC6_Leave(object sender, EventArgs e)
        {
            // C6 sends (2, 5).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 5, Program.GetLongFromTextBox(textC6));
        }
        private void textC7_Leave(object sender, EventArgs e)
        {
            // C7 sends (2, 6).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 6, Program.GetLongFromTextBox(textC7));
        }
        private void textC8_Leave(object sender, EventArgs e)
        {
            // C8 sends (2, 7).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 7, Program.GetLongFromTextBox(textC8));
        }
        private void textC9_Leave(object sender, EventArgs e)
        {
            // C9 sends (2, 8).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 8, Program.GetLongFromTextBox(textC9));
        }
        private void textC10_Leave(object sender, EventArgs e)
        {
            // C10 sends (2, 9). For example, text 180 in textC10 becomes SetManualLEDVAlue(2, 9,
            // 180) when focus leaves with manual LED display active.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 9, Program.GetLongFromTextBox(textC10));
        }
        private void textC11_Leave(object sender, EventArgs e)
        {
            // C11 sends (2, 10).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 10, Program.GetLongFromTextBox(textC11));
        }
        private void textC12_Leave(object sender, EventArgs e)
        {
            // C12 sends (2, 11), the last column of row C.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(2, 11, Program.GetLongFromTextBox(textC12));
        }
        /// <summary>
        /// Row D uses row index 3.
        /// </summary>
        private void textD1_Leave(object sender, EventArgs e)
        {
            // D1 sends (3, 0).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 0, Program.GetLongFromTextBox(textD1));
        }
        private void textD2_Leave(object sender, EventArgs e)
        {
            // D2 sends (3, 1).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 1, Program.GetLongFromTextBox(textD2));
        }
        private void textD3_Leave(object sender, EventArgs e)
        {
            // D3 sends (3, 2).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 2, Program.GetLongFromTextBox(textD3));
        }
        private void textD4_Leave(object sender, EventArgs e)
        {
            // D4 sends (3, 3). Only this one LED is written; the other grid values are not
            // re-sent.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 3, Program.GetLongFromTextBox(textD4));
        }
        private void textD5_Leave(object sender, EventArgs e)
        {
            // D5 sends (3, 4).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 4, Program.GetLongFromTextBox(textD5));
        }
        private void textD6_Leave(object sender, EventArgs e)
        {
            // D6 sends (3, 5).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 5, Program.GetLongFromTextBox(textD6));
        }
        private void textD7_Leave(object sender, EventArgs e)
        {
            // D7 sends (3, 6).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 6, Program.GetLongFromTextBox(textD7));
        }
        private void textD8_Leave(object sender, EventArgs e)
        {
            // D8 sends (3, 7).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 7, Program.GetLongFromTextBox(textD8));
        }
        private void textD9_Leave(object sender, EventArgs e)
        {
            // D9 sends (3, 8).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 8, Program.GetLongFromTextBox(textD9));
        }
        private void textD10_Leave(object sender, EventArgs e)
        {
            // D10 sends (3, 9).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 9, Program.GetLongFromTextBox(textD10));
        }
        private void textD11_Leave(object sender, EventArgs e)
        {
            // D11 sends (3, 10).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 10, Program.GetLongFromTextBox(textD11));
        }
        private void textD12_Leave(object sender, EventArgs e)
        {
            // D12 sends (3, 11), the last column of row D.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(3, 11, Program.GetLongFromTextBox(textD12));
        }
        /// <summary>
        /// Row E uses row index 4.
        /// </summary>
        private void textE1_Leave(object sender, EventArgs e)
        {
            // E1 sends (4, 0). Row E is the fifth letter and so takes row index 4.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 0, Program.GetLongFromTextBox(textE1));
        }
        private void textE2_Leave(object sender, EventArgs e)
        {
            // E2 sends (4, 1).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 1, Program.GetLongFromTextBox(textE2));
        }
        private void textE3_Leave(object sender, EventArgs e)
        {
            // E3 sends (4, 2).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 2, Program.GetLongFromTextBox(textE3));
        }
        private void textE4_Leave(object sender, EventArgs e)
        {
            // E4 sends (4, 3).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 3, Program.GetLongFromTextBox(textE4));
        }
        private void textE5_Leave(object sender, EventArgs e)
        {
            // E5 sends (4, 4), the one box in row E where row and column indices are equal.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 4, Program.GetLongFromTextBox(textE5));
        }
        private void textE6_Leave(object sender, EventArgs e)
        {
            // E6 sends (4, 5).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 5, Program.GetLongFromTextBox(textE6));
        }
        private void textE7_Leave(object sender, EventArgs e)
        {
            // E7 sends (4, 6).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 6, Program.GetLongFromTextBox(textE7));
        }
        private void textE8_Leave(object sender, EventArgs e)
        {
            // E8 sends (4, 7).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 7, Program.GetLongFromTextBox(textE8));
        }
        private void textE9_Leave(object sender, EventArgs e)
        {
            // E9 sends (4, 8).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 8, Program.GetLongFromTextBox(textE9));
        }
        private void textE10_Leave(object sender, EventArgs e)
        {
            // E10 sends (4, 9).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 9, Program.GetLongFromTextBox(textE10));
        }
        private void textE11_Leave(object sender, EventArgs e)
        {
            // E11 sends (4, 10).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 10, Program.GetLongFromTextBox(textE11));
        }
        private void textE12_Leave(object sender, EventArgs e)
        {
            // E12 sends (4, 11), the last column of row E.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(4, 11, Program.GetLongFromTextBox(textE12));
        }
        /// <summary>
        /// Row F uses row index 5.
        /// </summary>
        private void textF1_Leave(object sender, EventArgs e)
        {
            // F1 sends (5, 0).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 0, Program.GetLongFromTextBox(textF1));
        }
        private void textF2_Leave(object sender, EventArgs e)
        {
            // F2 sends (5, 1).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 1, Program.GetLongFromTextBox(textF2));
        }
        private void textF3_Leave(object sender, EventArgs e)
        {
            // F3 sends (5, 2).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 2, Program.GetLongFromTextBox(textF3));
        }
        private void textF4_Leave(object sender, EventArgs e)
        {
            // F4 sends (5, 3).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 3, Program.GetLongFromTextBox(textF4));
        }
        private void textF5_Leave(object sender, EventArgs e)
        {
            // F5 sends (5, 4).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 4, Program.GetLongFromTextBox(textF5));
        }
        private void textF6_Leave(object sender, EventArgs e)
        {
            // F6 sends (5, 5). The radio button must be radioLEDDisplayLED; any other LED display
            // choice leaves the box view-only.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 5, Program.GetLongFromTextBox(textF6));
        }
        private void textF7_Leave(object sender, EventArgs e)
        {
            // F7 sends (5, 6).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 6, Program.GetLongFromTextBox(textF7));
        }
        private void textF8_Leave(object sender, EventArgs e)
        {
            // F8 sends (5, 7).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 7, Program.GetLongFromTextBox(textF8));
        }
        private void textF9_Leave(object sender, EventArgs e)
        {
            // F9 sends (5, 8).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 8, Program.GetLongFromTextBox(textF9));
        }
        private void textF10_Leave(object sender, EventArgs e)
        {
            // F10 sends (5, 9).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 9, Program.GetLongFromTextBox(textF10));
        }
        private void textF11_Leave(object sender, EventArgs e)
        {
            // F11 sends (5, 10).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 10, Program.GetLongFromTextBox(textF11));
        }
        private void textF12_Leave(object sender, EventArgs e)
        {
            // F12 sends (5, 11), the last column of row F and the last full row of send handlers.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(5, 11, Program.GetLongFromTextBox(textF12));
        }
        /// <summary>
        /// Row G uses row index 6.
        /// </summary>
        private void textG1_Leave(object sender, EventArgs e)
        {
            // G1 sends (6, 0). Row G is the seventh letter and so takes row index 6.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(6, 0, Program.GetLongFromTextBox(textG1));
        }
        private void textG2_Leave(object sender, EventArgs e)
        {
            // G2 sends (6, 1).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(6, 1, Program.GetLongFromTextBox(textG2));
        }
        private void textG3_Leave(object sender, EventArgs e)
        {
            // G3 sends (6, 2).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(6, 2, Program.GetLongFromTextBox(textG3));
        }
        private void textG4_Leave(object sender, EventArgs e)
        {
            // G4 sends (6, 3).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(6, 3, Program.GetLongFromTextBox(textG4));
        }
        private void textG5_Leave(object sender, EventArgs e)
        {
            // G5 sends (6, 4).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(6, 4, Program.GetLongFromTextBox(textG5));
        }
        private void textG6_Leave(object sender, EventArgs e)
        {
            // G6 sends (6, 5).
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(6, 5, Program.GetLongFromTextBox(textG6));
        }
        private void textG7_Leave(object sender, EventArgs e)
        {
            // G7 sends (6, 6). Like every LED send, it runs only when focus leaves and both LED
            // controls allow it.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(6, 6, Program.GetLongFromTextBox(textG7));
        }
        private void textG8_Leave(object sender, EventArgs e)
        {
            // G8 maps to (6, 7). The column index is always one less than the number in the box
            // name.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(6, 7, Program.GetLongFromTextBox(textG8));
        }
        #endregion
    }
}
