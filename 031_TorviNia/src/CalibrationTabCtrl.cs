/*
 * Holds the fields of CalibrationTabCtrl, a partial UserControl. Every field is private except the
 * two public bools _FillDone and _AbortVisible. A block of value fields holds flags, selection
 * indices, a position, a step counter, analyte names and an InstrumentDescriptor; each starts at
 * the language default (false, 0 or null) unless it has an initializer. The control fields
 * describe 96 cell panels named by row letter A to H and column 1 to 12, and 12 channel panels
 * built the same way. Each panel has a TextBox and a PowerPacks ShapeContainer holding
 * RectangleShapes. Settings text boxes, display radio buttons and combos, progress bars, buttons
 * and checkboxes complete the set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

using XFE.Infrastructure.Interfaces.Services;

namespace TorviNia
{
	public partial class CalibrationTabCtrl : UserControl
	{
		/// <summary>
		/// Reference field with no initializer, so it is null from construction until something
		/// assigns it; any member that dereferences it has to run after that assignment or it
		/// throws NullReferenceException.
		/// </summary>
		private InstrumentDescriptor _CurrentDescriptor;
        /// <summary>
        /// Both previous-selection fields have no access modifier, so they are private like the
        /// designer fields; as ints with no initializer they start at 0, so a stored 0 and a
        /// never-written value look the same.
        /// </summary>
        int _previousOffsetDisplaySelection;
        int _previousLEDDisplaySelection;

        /// <summary>
        /// The three _Doing flags get an explicit false, which is the value a bool field has
        /// anyway; the declarations do nothing to stop more than one of them being true at the same
        /// time.
        /// </summary>
        bool _DoingOffset = false;
        bool _DoingLED1 = false;
        bool _DoingLED2 = false;
        /// <summary>
        /// Both analyte strings start null rather than empty, so reading a member such as Length
        /// before they are assigned throws NullReferenceException, while comparing them with ==
        /// against a string simply yields false.
        /// </summary>
        string _currentOffsetAnalyte;
        string _currentLEDAnalyte;
        /// <summary>
        /// Unlike _DoingOffset, _DoingLED1, _DoingLED2 and _calibrating, these two flags,
        /// _ExtractBarodeInfo and the two _DoAuto flags have no initializer, yet they start false
        /// all the same because bool fields default to false.
        /// </summary>
        bool _WillDoOffset;
        bool _WillDoLED;
        /// <summary>
        /// _CalibPosition and _CalibrationStep are plain ints that start at 0; their declarations
        /// set no range, so any bound on them has to be kept by the code that assigns them, and int
        /// arithmetic on them wraps silently on overflow unless it runs in a checked context.
        /// </summary>
        int _CalibPosition;
        /// <summary>
        /// Starts false explicitly; C# identifiers are case-sensitive, so this lower-case name is
        /// distinct from the capitalised _Calibration and _Calib fields around it.
        /// </summary>
        bool _calibrating = false;
        int _CalibrationStep;
        bool _ExtractBarodeInfo;
        /// <summary>
        /// Declared without an initializer, so it is null, not an empty list, until assigned;
        /// calling Add, Count or foreach on it first throws NullReferenceException. Once created,
        /// List&lt;String&gt; accepts duplicate and null entries, so any uniqueness rule has to be
        /// kept by the code that fills it.
        /// </summary>
        List<String> _AnalytesToCalibrate;
        bool _DoAutoOffset;
        bool _DoAutoLED;

        /// <summary>
        /// Public fields, not properties: code outside the class can read and write them directly,
        /// with no validation and no change notification. Both start false.
        /// </summary>
        public bool _FillDone = false;
        public bool _AbortVisible = false;

       

        // the designer!
        private System.ComponentModel.IContainer components;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		/// <summary>
		/// A TextBox holds only text, so any numeric use of these settings values needs parsing
		/// that copes with empty, whitespace or non-numeric input and with numbers outside the
		/// expected range.
		/// </summary>
		private TextBox textO2Target;
		private Label label2;
		private TextBox textDarkOffset;
		private Label label1;
		private TextBox textTolerance;
		private Label label6;
		private TextBox textMaxLED;
		private Label label5;
		private TextBox textCO2Target;
		private Label labelCO2;
		private TextBox textPHTarget;
		private Label label3;
		/// <summary>
		/// Start of the cell grid, declared in reverse from H12 to A1: 8 rows by 12 columns, 96
		/// cells. Each cell is a Panel, a TextBox, a ShapeContainer and LED_n_ RectangleShapes that
		/// carry the same row letter and column number. RectangleShape is not a Control, so a shape
		/// appears only through the ShapeContainer whose Shapes collection holds it.
		/// </summary>
		private Panel panelH12;
		private TextBox textH12;
		private ShapeContainer shapeContainerH12;
		/// <summary>
		/// The LED_1_ and LED_2_ shapes of a cell are separate objects, so changing the fill or
		/// border of one has no effect on the other or on the matching shapes of any other cell.
		/// </summary>
		private RectangleShape LED_1_H12;
		private RectangleShape LED_2_H12;
		private Panel panelG12;
		private TextBox textG12;
		private ShapeContainer shapeContainerG12;
		private RectangleShape LED_1_G12;
		private RectangleShape LED_2_G12;
		private Panel panelF12;
		private TextBox textF12;
		private ShapeContainer shapeContainerF12;
		private RectangleShape LED_1_F12;
		private RectangleShape LED_2_F12;
		private Panel panelE12;
		private TextBox textE12;
		private ShapeContainer shapeContainerE12;
		private RectangleShape LED_1_E12;
		private RectangleShape LED_2_E12;
		private Panel panelD12;
		private TextBox textD12;
		private ShapeContainer shapeContainerD12;
		private RectangleShape LED_1_D12;
		private RectangleShape LED_2_D12;
		private Panel panelC12;
		private TextBox textC12;
		private ShapeContainer shapeContainerC12;
		private RectangleShape LED_1_C12;
		private RectangleShape LED_2_C12;
		private Panel panelB12;
		private TextBox textB12;
		private ShapeContainer shapeContainerB12;
		private RectangleShape LED_1_B12;
		private RectangleShape LED_2_B12;
		private Panel panelA12;
		private TextBox textA12;
		private ShapeContainer shapeContainerA12;
		private RectangleShape LED_1_A12;
		private RectangleShape LED_2_A12;
		private Panel panelH11;
		private TextBox textH11;
		private ShapeContainer shapeContainerH11;
		private RectangleShape LED_1_H11;
		private RectangleShape LED_2_H11;
		private Panel panelG11;
		private TextBox textG11;
		private ShapeContainer shapeContainerG11;
		private RectangleShape LED_1_G11;
		private RectangleShape LED_2_G11;
		private Panel panelF11;
		private TextBox textF11;
		private ShapeContainer shapeContainerF11;
		private RectangleShape LED_1_F11;
		private RectangleShape LED_2_F11;
		private Panel panelE11;
		private TextBox textE11;
		private ShapeContainer shapeContainerE11;
		private RectangleShape LED_1_E11;
		private RectangleShape LED_2_E11;
		private Panel panelD11;
		private TextBox textD11;
		private ShapeContainer shapeContainerD11;
		private RectangleShape LED_1_D11;
		private RectangleShape LED_2_D11;
		private Panel panelC11;
		private TextBox textC11;
		private ShapeContainer shapeContainerC11;
		private RectangleShape LED_1_C11;
		private RectangleShape LED_2_C11;
		private Panel panelB11;
		private TextBox textB11;
		private ShapeContainer shapeContainerB11;
		private RectangleShape LED_1_B11;
		private RectangleShape LED_2_B11;
		private Panel panelA11;
		private TextBox textA11;
		private ShapeContainer shapeContainerA11;
		private RectangleShape LED_1_A11;
		private RectangleShape LED_2_A11;
		private Panel panelH10;
		private TextBox textH10;
		private ShapeContainer shapeContainerH10;
		private RectangleShape LED_1_H10;
		private RectangleShape LED_2_H10;
		private Panel panelG10;
		private TextBox textG10;
		private ShapeContainer shapeContainerG10;
		private RectangleShape LED_1_G10;
		private RectangleShape LED_2_G10;
		private Panel panelF10;
		private TextBox textF10;
		private ShapeContainer shapeContainerF10;
		private RectangleShape LED_1_F10;
		private RectangleShape LED_2_F10;
		private Panel panelE10;
		private TextBox textE10;
		private ShapeContainer shapeContainerE10;
		private RectangleShape LED_1_E10;
		private RectangleShape LED_2_E10;
		private Panel panelD10;
		private TextBox textD10;
		private ShapeContainer shapeContainerD10;
		private RectangleShape LED_1_D10;
		private RectangleShape LED_2_D10;
		private Panel panelC10;
		private TextBox textC10;
		private ShapeContainer shapeContainerC10;
		private RectangleShape LED_1_C10;
		private RectangleShape LED_2_C10;
		private Panel panelB10;
		private TextBox textB10;
		private ShapeContainer shapeContainerB10;
		private RectangleShape LED_1_B10;
		private RectangleShape LED_2_B10;
		private Panel panelA10;
		private TextBox textA10;
		private ShapeContainer shapeContainerA10;
		private RectangleShape LED_1_A10;
		private RectangleShape LED_2_A10;
		private Panel panelH9;
		private TextBox textH9;
		private ShapeContainer shapeContainerH9;
		private RectangleShape LED_1_H9;
		private RectangleShape LED_2_H9;
		private Panel panelG9;
		private TextBox textG9;
		private ShapeContainer shapeContainerG9;
		private RectangleShape LED_1_G9;
		private RectangleShape LED_2_G9;
		private Panel panelF9;
		private TextBox textF9;
		private ShapeContainer shapeContainerF9;
		private RectangleShape LED_1_F9;
		private RectangleShape LED_2_F9;
		private Panel panelE9;
		private TextBox textE9;
		private ShapeContainer shapeContainerE9;
		private RectangleShape LED_1_E9;
		private RectangleShape LED_2_E9;
		private Panel panelD9;
		private TextBox textD9;
		private ShapeContainer shapeContainerD9;
		private RectangleShape LED_1_D9;
		private RectangleShape LED_2_D9;
		private Panel panelC9;
		private TextBox textC9;
		private ShapeContainer shapeContainerC9;
		private RectangleShape LED_1_C9;
		private RectangleShape LED_2_C9;
		private Panel panelB9;
		private TextBox textB9;
		private ShapeContainer shapeContainerB9;
		private RectangleShape LED_1_B9;
		private RectangleShape LED_2_B9;
		private Panel panelA9;
		private TextBox textA9;
		private ShapeContainer shapeContainerA9;
		private RectangleShape LED_1_A9;
		private RectangleShape LED_2_A9;
		private Panel panelH8;
		private TextBox textH8;
		private ShapeContainer shapeContainerH8;
		private RectangleShape LED_1_H8;
		private RectangleShape LED_2_H8;
		private Panel panelG8;
		private TextBox textG8;
		private ShapeContainer shapeContainerG8;
		private RectangleShape LED_1_G8;
		private RectangleShape LED_2_G8;
		private Panel panelF8;
		private TextBox textF8;
		private ShapeContainer shapeContainerF8;
		private RectangleShape LED_1_F8;
		private RectangleShape LED_2_F8;
		private Panel panelE8;
		private TextBox textE8;
		private ShapeContainer shapeContainerE8;
		private RectangleShape LED_1_E8;
		private RectangleShape LED_2_E8;
		private Panel panelD8;
		private TextBox textD8;
		private ShapeContainer shapeContainerD8;
		private RectangleShape LED_1_D8;
		private RectangleShape LED_2_D8;
		private Panel panelC8;
		private TextBox textC8;
		private ShapeContainer shapeContainerC8;
		private RectangleShape LED_1_C8;
		private RectangleShape LED_2_C8;
		private Panel panelB8;
		private TextBox textB8;
		private ShapeContainer shapeContainerB8;
		private RectangleShape LED_1_B8;
		private RectangleShape LED_2_B8;
		private Panel panelA8;
		private TextBox textA8;
		private ShapeContainer shapeContainerA8;
		private RectangleShape LED_1_A8;
		private RectangleShape LED_2_A8;
		private Panel panelH7;
		private TextBox textH7;
		private ShapeContainer shapeContainerH7;
		private RectangleShape LED_1_H7;
		private RectangleShape LED_2_H7;
		private Panel panelG7;
		private TextBox textG7;
		private ShapeContainer shapeContainerG7;
		private RectangleShape LED_1_G7;
		private RectangleShape LED_2_G7;
		private Panel panelF7;
		private TextBox textF7;
		private ShapeContainer shapeContainerF7;
		private RectangleShape LED_1_F7;
		private RectangleShape LED_2_F7;
		private Panel panelE7;
		private TextBox textE7;
		private ShapeContainer shapeContainerE7;
		private RectangleShape LED_1_E7;
		private RectangleShape LED_2_E7;
		private Panel panelD7;
		private TextBox textD7;
		private ShapeContainer shapeContainerD7;
		private RectangleShape LED_1_D7;
		private RectangleShape LED_2_D7;
		private Panel panelC7;
		private TextBox textC7;
		private ShapeContainer shapeContainerC7;
		private RectangleShape LED_1_C7;
		private RectangleShape LED_2_C7;
		private Panel panelB7;
		private TextBox textB7;
		private ShapeContainer shapeContainerB7;
		private RectangleShape LED_1_B7;
		private RectangleShape LED_2_B7;
		private Panel panelA7;
		private TextBox textA7;
		private ShapeContainer shapeContainerA7;
		private RectangleShape LED_1_A7;
		private RectangleShape LED_2_A7;
		private Panel panelH6;
		private TextBox textH6;
		private ShapeContainer shapeContainerH6;
		private RectangleShape LED_1_H6;
		private RectangleShape LED_2_H6;
		private Panel panelG6;
		private TextBox textG6;
		private ShapeContainer shapeContainerG6;
		private RectangleShape LED_1_G6;
		private RectangleShape LED_2_G6;
		private Panel panelF6;
		private TextBox textF6;
		private ShapeContainer shapeContainerF6;
		private RectangleShape LED_1_F6;
		private RectangleShape LED_2_F6;
		private Panel panelE6;
		private TextBox textE6;
		private ShapeContainer shapeContainerE6;
		private RectangleShape LED_1_E6;
		private RectangleShape LED_2_E6;
		private Panel panelD6;
		private TextBox textD6;
		private ShapeContainer shapeContainerD6;
		private RectangleShape LED_1_D6;
		private RectangleShape LED_2_D6;
		/// <summary>
		/// First cell with a third shape. LED_3_ exists only for rows A to D in columns 1 to 6,
		/// which is 24 of the 96 cells. The other 72 cells have only LED_1_ and LED_2_, so code
		/// that walks every cell and touches an LED_3_ shape must leave those 72 out. For example,
		/// D6 has LED_3_D6, but E6 and D7 have no third shape.
		/// </summary>
		private RectangleShape LED_3_D6;
		private Panel panelC6;
		private TextBox textC6;
		private ShapeContainer shapeContainerC6;
		private RectangleShape LED_1_C6;
		private RectangleShape LED_2_C6;
		private RectangleShape LED_3_C6;
		private Panel panelB6;
		private TextBox textB6;
		private ShapeContainer shapeContainerB6;
		private RectangleShape LED_1_B6;
		private RectangleShape LED_2_B6;
		private RectangleShape LED_3_B6;
		private Panel panelA6;
		private TextBox textA6;
		private ShapeContainer shapeContainerA6;
		private RectangleShape LED_1_A6;
		private RectangleShape LED_2_A6;
		private RectangleShape LED_3_A6;
		private Panel panelH5;
		private TextBox textH5;
		private ShapeContainer shapeContainerH5;
		private RectangleShape LED_1_H5;
		private RectangleShape LED_2_H5;
		private Panel panelG5;
		private TextBox textG5;
		private ShapeContainer shapeContainerG5;
		private RectangleShape LED_1_G5;
		private RectangleShape LED_2_G5;
		private Panel panelF5;
		private TextBox textF5;
		private ShapeContainer shapeContainerF5;
		private RectangleShape LED_1_F5;
		private RectangleShape LED_2_F5;
		private Panel panelE5;
		private TextBox textE5;
		private ShapeContainer shapeContainerE5;
		private RectangleShape LED_1_E5;
		private RectangleShape LED_2_E5;
		private Panel panelD5;
		private TextBox textD5;
		private ShapeContainer shapeContainerD5;
		private RectangleShape LED_1_D5;
		private RectangleShape LED_2_D5;
		private RectangleShape LED_3_D5;
		private Panel panelC5;
		private TextBox textC5;
		private ShapeContainer shapeContainerC5;
		private RectangleShape LED_1_C5;
		private RectangleShape LED_2_C5;
		private RectangleShape LED_3_C5;
		private Panel panelB5;
		private TextBox textB5;
		private ShapeContainer shapeContainerB5;
		private RectangleShape LED_1_B5;
		private RectangleShape LED_2_B5;
		private RectangleShape LED_3_B5;
		private Panel panelA5;
		private TextBox textA5;
		private ShapeContainer shapeContainerA5;
		private RectangleShape LED_1_A5;
		private RectangleShape LED_2_A5;
		private RectangleShape LED_3_A5;
		private Panel panelH4;
		private TextBox textH4;
		private ShapeContainer shapeContainerH4;
		private RectangleShape LED_1_H4;
		private RectangleShape LED_2_H4;
		private Panel panelG4;
		private TextBox textG4;
		private ShapeContainer shapeContainerG4;
		private RectangleShape LED_1_G4;
		private RectangleShape LED_2_G4;
		private Panel panelF4;
		private TextBox textF4;
		private ShapeContainer shapeContainerF4;
		private RectangleShape LED_1_F4;
		private RectangleShape LED_2_F4;
		private Panel panelE4;
		private TextBox textE4;
		private ShapeContainer shapeContainerE4;
		private RectangleShape LED_1_E4;
		private RectangleShape LED_2_E4;
		private Panel panelD4;
		private TextBox textD4;
		private ShapeContainer shapeContainerD4;
		private RectangleShape LED_1_D4;
		private RectangleShape LED_2_D4;
		private RectangleShape LED_3_D4;
		private Panel panelC4;
		private TextBox textC4;
		private ShapeContainer shapeContainerC4;
		private RectangleShape LED_1_C4;
		private RectangleShape LED_2_C4;
		private RectangleShape LED_3_C4;
		private Panel panelB4;
		private TextBox textB4;
		private ShapeContainer shapeContainerB4;
		private RectangleShape LED_1_B4;
		private RectangleShape LED_2_B4;
		private RectangleShape LED_3_B4;
		private Panel panelA4;
		private TextBox textA4;
		private ShapeContainer shapeContainerA4;
		private RectangleShape LED_1_A4;
		private RectangleShape LED_2_A4;
		private RectangleShape LED_3_A4;
		private Panel panelH3;
		private TextBox textH3;
		private ShapeContainer shapeContainerH3;
		private RectangleShape LED_1_H3;
		private RectangleShape LED_2_H3;
		private Panel panelG3;
		private TextBox textG3;
		private ShapeContainer shapeContainerG3;
		private RectangleShape LED_1_G3;
		private RectangleShape LED_2_G3;
		private Panel panelF3;
		private TextBox textF3;
		private ShapeContainer shapeContainerF3;
		private RectangleShape LED_1_F3;
		private RectangleShape LED_2_F3;
		private Panel panelE3;
		private TextBox textE3;
		private ShapeContainer shapeContainerE3;
		private RectangleShape LED_1_E3;
		private RectangleShape LED_2_E3;
		private Panel panelD3;
		private TextBox textD3;
		private ShapeContainer shapeContainerD3;
		private RectangleShape LED_1_D3;
		private RectangleShape LED_2_D3;
		private RectangleShape LED_3_D3;
		private Panel panelC3;
		private TextBox textC3;
		private ShapeContainer shapeContainerC3;
		private RectangleShape LED_1_C3;
		private RectangleShape LED_2_C3;
		private RectangleShape LED_3_C3;
		private Panel panelB3;
		private TextBox textB3;
		private ShapeContainer shapeContainerB3;
		private RectangleShape LED_1_B3;
		private RectangleShape LED_2_B3;
		private RectangleShape LED_3_B3;
		private Panel panelA3;
		private TextBox textA3;
		private ShapeContainer shapeContainerA3;
		private RectangleShape LED_1_A3;
		private RectangleShape LED_2_A3;
		private RectangleShape LED_3_A3;
		private Panel panelH2;
		private TextBox textH2;
		private ShapeContainer shapeContainerH2;
		private RectangleShape LED_1_H2;
		private RectangleShape LED_2_H2;
		private Panel panelG2;
		private TextBox textG2;
		private ShapeContainer shapeContainerG2;
		private RectangleShape LED_1_G2;
		private RectangleShape LED_2_G2;
		private Panel panelF2;
		private TextBox textF2;
		private ShapeContainer shapeContainerF2;
		private RectangleShape LED_1_F2;
		private RectangleShape LED_2_F2;
		private Panel panelE2;
		private TextBox textE2;
		private ShapeContainer shapeContainerE2;
		private RectangleShape LED_1_E2;
		private RectangleShape LED_2_E2;
		private Panel panelD2;
		private TextBox textD2;
		private ShapeContainer shapeContainerD2;
		private RectangleShape LED_1_D2;
		private RectangleShape LED_2_D2;
		private RectangleShape LED_3_D2;
		private Panel panelC2;
		private TextBox textC2;
		private ShapeContainer shapeContainerC2;
		private RectangleShape LED_1_C2;
		private RectangleShape LED_2_C2;
		private RectangleShape LED_3_C2;
		private Panel panelB2;
		private TextBox textB2;
		private ShapeContainer shapeContainerB2;
		private RectangleShape LED_1_B2;
		private RectangleShape LED_2_B2;
		private RectangleShape LED_3_B2;
		private Panel panelA2;
		private TextBox textA2;
		private ShapeContainer shapeContainerA2;
		private RectangleShape LED_1_A2;
		private RectangleShape LED_2_A2;
		private RectangleShape LED_3_A2;
		private Panel panelH1;
		private TextBox textH1;
		private ShapeContainer shapeContainerH1;
		private RectangleShape LED_1_H1;
		private RectangleShape LED_2_H1;
		private Panel panelG1;
		private TextBox textG1;
		private ShapeContainer shapeContainerG1;
		private RectangleShape LED_1_G1;
		private RectangleShape LED_2_G1;
		private Panel panelF1;
		private TextBox textF1;
		private ShapeContainer shapeContainerF1;
		private RectangleShape LED_1_F1;
		private RectangleShape LED_2_F1;
		private Panel panelE1;
		private TextBox textE1;
		private ShapeContainer shapeContainerE1;
		private RectangleShape LED_1_E1;
		private RectangleShape LED_2_E1;
		private Panel panelD1;
		private TextBox textD1;
		private ShapeContainer shapeContainerD1;
		private RectangleShape LED_1_D1;
		private RectangleShape LED_2_D1;
		private RectangleShape LED_3_D1;
		private Panel panelC1;
		private TextBox textC1;
		private ShapeContainer shapeContainerC1;
		private RectangleShape LED_1_C1;
		private RectangleShape LED_2_C1;
		private RectangleShape LED_3_C1;
		private Panel panelB1;
		private TextBox textB1;
		private ShapeContainer shapeContainerB1;
		private RectangleShape LED_1_B1;
		private RectangleShape LED_2_B1;
		private RectangleShape LED_3_B1;
		private Panel panelA1;
		private TextBox textA1;
		private ShapeContainer shapeContainerA1;
		private RectangleShape LED_1_A1;
		private RectangleShape LED_2_A1;
		private RectangleShape LED_3_A1;
		/// <summary>
		/// Radio buttons in the same container exclude one another automatically, so if each pair
		/// sits in its own GroupBox, at most one button per pair is checked. Checking one unchecks
		/// its partner and raises CheckedChanged on both buttons.
		/// </summary>
		private GroupBox groupBox3;
		private RadioButton radioLEDDisplayEmission;
		private RadioButton radioLEDDisplayLED;
		private GroupBox groupBox4;
		private RadioButton radioOffsetDisplayEmission;
		private RadioButton radioOffsetDisplayOffset;
		/// <summary>
		/// Twelve channel panels, declared from Ch12 down to Ch1 and built like the grid cells, but
		/// with shapes named ChN_k. Ch1 to Ch6 have a third shape and Ch7 to Ch12 only two. This is
		/// the same split by number 1 to 6 that the grid's LED_3_ shapes show for columns.
		/// </summary>
		private Panel panelOffsetCh12;
		private TextBox textOffsetCh12;
		private ShapeContainer shapeContainerCh12;
		private RectangleShape Ch12_1;
		private RectangleShape Ch12_2;
		private Panel panelOffsetCh11;
		private TextBox textOffsetCh11;
		private ShapeContainer shapeContainerCh11;
		private RectangleShape Ch11_1;
		private RectangleShape Ch11_2;
		private Panel panelOffsetCh10;
		private TextBox textOffsetCh10;
		private ShapeContainer shapeContainerCh10;
		private RectangleShape Ch10_1;
		private RectangleShape Ch10_2;
		private Panel panelOffsetCh9;
		private TextBox textOffsetCh9;
		private ShapeContainer shapeContainerCh9;
		private RectangleShape Ch9_1;
		private RectangleShape Ch9_2;
		private Panel panelOffsetCh8;
		private TextBox textOffsetCh8;
		private ShapeContainer shapeContainerCh8;
		private RectangleShape Ch8_1;
		private RectangleShape Ch8_2;
		private Panel panelOffsetCh7;
		private TextBox textOffsetCh7;
		private ShapeContainer shapeContainerCh7;
		private RectangleShape Ch7_1;
		private RectangleShape Ch7_2;
		private Panel panelOffsetCh6;
		private TextBox textOffsetCh6;
		private ShapeContainer shapeContainerCh6;
		private RectangleShape Ch6_1;
		private RectangleShape Ch6_2;
		/// <summary>
		/// Ch6 is the highest channel with a _3 shape; loops that include Ch6_3 through Ch1_3 must
		/// stop at 6.
		/// </summary>
		private RectangleShape Ch6_3;
		private Panel panelOffsetCh5;
		private TextBox textOffsetCh5;
		private ShapeContainer shapeContainerCh5;
		private RectangleShape Ch5_1;
		private RectangleShape Ch5_2;
		private RectangleShape Ch5_3;
		private Panel panelOffsetCh4;
		private TextBox textOffsetCh4;
		private ShapeContainer shapeContainerCh4;
		private RectangleShape Ch4_1;
		private RectangleShape Ch4_2;
		private RectangleShape Ch4_3;
		private Panel panelOffsetCh3;
		private TextBox textOffsetCh3;
		private ShapeContainer shapeContainerCh3;
		private RectangleShape Ch3_1;
		private RectangleShape Ch3_2;
		private RectangleShape Ch3_3;
		private Panel panelOffsetCh2;
		private TextBox textOffsetCh2;
		private ShapeContainer shapeContainerCh2;
		private RectangleShape Ch2_1;
		private RectangleShape Ch2_2;
		private RectangleShape Ch2_3;
		private Panel panelOffsetCh1;
		private TextBox textOffsetCh1;
		private ShapeContainer shapeContainerCh1;
		private RectangleShape Ch1_1;
		private RectangleShape Ch1_2;
		private RectangleShape Ch1_3;
		/// <summary>
		/// These combos share words with _previousOffsetDisplaySelection and
		/// _previousLEDDisplaySelection, but the declarations do not link them.
		/// ComboBox.SelectedIndex is -1 when nothing is selected, a value those int fields never
		/// hold until something writes it.
		/// </summary>
		private ComboBox comboLEDDisplaySelection;
		private Label label8;
		/// <summary>
		/// There are four progress bars: progressLEDCalibration1, progressOffsetCalibration,
		/// progressLEDCalibration2 and progressCalibration. Setting ProgressBar.Value below Minimum
		/// or above Maximum throws ArgumentOutOfRangeException, so values fed to any of them need
		/// to be kept within that range first.
		/// </summary>
		private ProgressBar progressLEDCalibration1;
		private ComboBox comboOffsetDisplaySelection;
		private Label label7;
		private ProgressBar progressOffsetCalibration;
		private Button buttonLoadCalib;
		private Button buttonSaveCalib;
		private GroupBox groupBox5;
		private ComboBox comboCalibrationSelection;
		private Button buttonCalibrate;
		private ProgressBar progressLEDCalibration2;
		private ProgressBar progressCalibration;
		/// <summary>
		/// Declared with the fully qualified System.Windows.Forms type names; these resolve to the
		/// same Button and CheckBox types that the shorter declarations reach through the using
		/// directive.
		/// </summary>
		private System.Windows.Forms.Button buttonAbort;
		private System.Windows.Forms.Button buttonDefault;
		/// <summary>
		/// Both checkboxes start unchecked. checkAutoLED and checkAutoOffset share words with the
		/// _DoAutoLED and _DoAutoOffset bools, but the declarations do not tie a box to a field, so
		/// keeping them in step is up to whatever code copies one to the other.
		/// </summary>
		private System.Windows.Forms.CheckBox checkAutoLED;
		private System.Windows.Forms.CheckBox checkAutoOffset;
		private GroupBox ComboThings;
		private ComboBox comboThingsSelection;
		private CheckBox checkDebugFile;
		private Button buttonPreCalibrate;
		/// <summary>
		/// Declaration order has no effect on layout or tab order. Those come from each control's
		/// Location, TabIndex and position in its parent's Controls collection, so moving these
		/// lines changes nothing on screen.
		/// </summary>
		private CheckBox checkUseNewCalibration;
		private Button buttonReset;
		private CheckBox checkDoPreCalib;
	}  // End of class CalibrationTabCtrl
} // End of namespace TorviNia
