/*
 * Shows the controller's firmware revision, each EO board's revision and whether a firmware load
 * is running, and starts loading a chosen file onto a chosen board. Init fills the board list and
 * subscribes to FirmwareLoadEvent, and Cleanup unsubscribes, so the two pair up over the control's
 * life. Fill reads the controller and restores the board and file kept in _board and _file, which
 * SaveInfo writes. A load switches monitoring status off, and the progress handler switches it
 * back on when the load ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Domain;
using XFE.Infrastructure.Events;

namespace TorviNia
{
    /// <summary>
    /// "Loader": the firmware revisions of the boards and whether a load runs; loads a firmware file onto the chosen board
    /// through the controller and shows the load's steps. The board and file stay chosen while the user is on other tabs.
    /// </summary>
    public partial class LoaderTabCtrl : UserControl
    {
        /// <summary>
        /// The combo box is filled from this array in this order, so a selected index is also an
        /// index into it.
        /// </summary>
        private static readonly BoardAddress[] Boards =
        {
            BoardAddress.EOBoard1, BoardAddress.EOBoard2, BoardAddress.XF96, BoardAddress.XF, BoardAddress.MotorBoard, BoardAddress.Reporting,
            BoardAddress.TemperatureCard, BoardAddress.InjectorMotherBoard, BoardAddress.Loader, BoardAddress.BoardHPS
        };

        private string _file = "";
        /// <summary>
        /// Index into Boards; it stays 0, the first board, until SaveInfo stores another.
        /// </summary>
        private int _board;

        public LoaderTabCtrl()
        {
            InitializeComponent();
        }

        public void Init()
        {
            comboBoard.Items.Clear();
            foreach (BoardAddress board in Boards)
                comboBoard.Items.Add(board);
            comboBoard.SelectedIndex = 0;
            // With BackgroundThread, Prism calls the handler on a pool thread rather than the UI
            // thread.
            Program.mf.EventAggregator.GetEvent<FirmwareLoadEvent>().Subscribe(OnFirmwareLoad, ThreadOption.BackgroundThread);
        }

        public void Cleanup()
        {
            Program.mf.EventAggregator.GetEvent<FirmwareLoadEvent>().Unsubscribe(OnFirmwareLoad);
        }

        public void Fill()
        {
            var controller = Program.mf.GetController();
            // Monitoring is paused while the revisions are read and resumed before the text is
            // shown.
            Program.mf.PauseMonitoring(true);
            var lines = new List<string> { "Firmware revision: " + controller.ControllerCommunication.FirmwareRevision };
            for (int eo = 1; eo <= controller.ControllerEO.NumEOBoards; eo++)
                lines.Add("EO board " + eo + ": " + controller.ControllerCommunication.GetEOFirmwareRevision((BoardAddress)eo));
            lines.Add(controller.ControllerLoader.LoadingFirmware ? "A firmware load is running." : "No firmware load is running.");
            Program.mf.PauseMonitoring(false);
            Program.SetText(textFirmware, string.Join("\r\n", lines));
            // Init must fill the combo box first, because an index past its items would throw.
            comboBoard.SelectedIndex = _board;
            textFile.Text = _file;
        }

        public void SaveInfo()
        {
            _board = comboBoard.SelectedIndex;
            _file = textFile.Text;
        }

        public void EnableTab(bool Enable)
        {
            foreach (Control c in new Control[] { comboBoard, textFile, buttonBrowse, buttonLoad })
                Program.SetEnabled(c, Enable);
        }

        private void OnFirmwareLoad(LoadFirmwareChange change)
        {
            Program.SetText(labelProgress, change.Board + ": " + change.Type + " " + change.Info);
            // Only these four change types turn monitoring back on; any other type just updates
            // the label.
            if (change.Type == LoadFirmwareChangeType.FirmwareUpdated || change.Type == LoadFirmwareChangeType.FwLoadAborted || change.Type == LoadFirmwareChangeType.Error
                || change.Type == LoadFirmwareChangeType.FwLoadCancelled)
                Program.mf.SetMonitoringStatus(true, "Instrument is Busy");
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "Firmware files (*.s19;*.hex)|*.s19;*.hex|All files (*.*)|*.*" };
            if (dialog.ShowDialog() == DialogResult.OK)
                textFile.Text = dialog.FileName;
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            SaveInfo();
            // SaveInfo has already run, so the board and file are kept even when an empty file
            // stops the load here.
            if (_file.Length == 0)
                return;
            Program.SetText(labelProgress, "Loading " + _file);
            Program.mf.SetMonitoringStatus(false, "Loading firmware on " + Boards[_board]);
            Program.mf.GetController().DoLoadFirmwareOnBoard(Boards[_board], _file);
        }
    }
}
