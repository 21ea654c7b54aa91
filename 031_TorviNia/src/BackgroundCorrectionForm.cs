/*
 * Lets the user edit the assay's background wells as well names (such as "A1, H12") and choose
 * whether background correction is on. The constructor turns the current background wells into
 * names, and OK parses the names back into zero-based well indices. OK then detaches the old
 * background wells, makes a new background group and sets the main form's correction flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using XFE.Client.Domain.Assay;

namespace TorviNia
{
    /// <summary>
    /// The assay's background wells (a background group) and whether the data are corrected with them; OK stores the
    /// group and the choice the data views and exports read (MainWindow.doBackgroundCorrection).
    /// </summary>
    public partial class BackgroundCorrectionForm : Form
    {
        private readonly XfeAssay _assay;

        public BackgroundCorrectionForm(XfeAssay assay, bool doBackgroundCorrection)
        {
            InitializeComponent();
            _assay = assay;
            checkDoCorrection.Checked = doBackgroundCorrection;
            // Background wells are listed as names separated by ", ", so OK can parse the same
            // text back unchanged.
            textWells.Text = string.Join(", ", AssayHelper.GetBackgroundWells(assay).Select(w => WellName(w)));
        }

        private string WellName(int index)
        {
            // Row-major index to name: with 12 columns, index 13 gives row 13 / 12 = 1 ("B") and
            // column 13 % 12 + 1 = 2, so the name is "B2".
            return ((char)('A' + index / _assay.Plate.ColumnCount)).ToString() + (index % _assay.Plate.ColumnCount + 1);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            var wells = new List<int>();
            foreach (string name in textWells.Text.Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int column;
                int row = char.ToUpperInvariant(name[0]) - 'A';
                // The first character is the row letter, in either case, and the rest is a 1-based
                // column. One bad name stops OK before anything changes: "Z1" fails the row check
                // and "A0" fails the column check.
                if (!int.TryParse(name.Substring(1), out column) || row < 0 || row >= _assay.Plate.RowCount || column < 1 || column > _assay.Plate.ColumnCount)
                {
                    MessageBox.Show("Not a well of this plate: " + name, "Background Correction");
                    return;
                }
                wells.Add(row * _assay.Plate.ColumnCount + column - 1);
            }
            // Every current background well loses its group before the new group is made. An empty
            // box therefore leaves the assay with no background group, and a repeated name is
            // added to the new group twice.
            foreach (Well well in _assay.Plate.Wells.Where(w => w.IsBackground))
                well.ParentGroup = null;
            if (wells.Count > 0)
                AssayHelper.AddGroup(_assay, "Background", null, null, null, null, wells).IsBackground = true;
            Program.mf.doBackgroundCorrection = checkDoCorrection.Checked;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
