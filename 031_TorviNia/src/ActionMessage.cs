/*
 * Shows a top-most fixed dialog with a message, OK and Cancel buttons, and an optional prompt to
 * keep the tray open. The user's choice goes back to the controller reached through Program.mf.
 * The public setters can be called from any thread, because each goes through a private helper
 * that moves the UI change onto the form's thread with Invoke. Both button handlers may first home
 * the X axis with monitoring paused. They then hide the form, call ContinueAction and re-enable
 * the main tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorviNia
{
    public class ActionMessage : Form
    {
        /// <summary>
        /// These hold the designer positions (OK at 310, Cancel at 406), which ShowCancelButton
        /// uses to move OK.
        /// </summary>
        private int OKLeftPos;
        private int CancelLeftPos;

        /// <summary>
        /// Callers set this flag. When it is true, OK homes the X axis before continuing, and both
        /// homing paths clear it afterwards.
        /// </summary>
        public bool DoHomeTray = false;

        private System.ComponentModel.IContainer components = null;
        private Label labelMainMessage;
        private Label labelKeepOpen;
        private Button buttonKeepOpen;
        private Button buttonCancel;
        private Button buttonOK;

        private delegate void SetButtonLeft(Button myButton, int left);
        private delegate void SetHideCallback();
        private delegate void SetTextCallback(Label textBox, string text);
        private delegate void SetVisibleCallback(System.Windows.Forms.Control myObj, bool Visible);

        public ActionMessage()
        {
            InitializeComponent();

            // This must run after InitializeComponent, because the buttons only exist once it has
            // run.
            OKLeftPos = buttonOK.Left;
            CancelLeftPos = buttonCancel.Left;

            DoHomeTray = false;
        }

        public void Init()
        {
        }

        public void SetMessage(string Message)
        {
            SetText(labelMainMessage, Message);
        }

        public void ShowCancelButton(bool Show)
        {
            SetVisible(buttonCancel, Show);
            // With Cancel hidden, OK moves to Cancel's left edge (406), so the single button sits
            // on the right. Showing Cancel again puts OK back at 310.
            if (Show == false)
            {
                SetLeft(buttonOK, CancelLeftPos);
            }
            else
            {
                SetLeft(buttonOK, OKLeftPos);
            }

        }

        public void ShowOKButton(bool Show)
        {
            SetVisible(buttonOK, Show);
        }

        public void HideMessage()
        {
            HideWindow();
            Program.mf.EnableMainTab(true);
        }

        public void ShowTrayClosingWarning(bool Show)
        {
            SetVisible(buttonKeepOpen, Show);
            SetVisible(labelKeepOpen, Show);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {

            // Monitoring is paused before homing and resumed after it, so status polling does not
            // run while the axis moves.
            if (this.DoHomeTray == true)
            {

                // Stop monitoring status while homeing
                Program.mf.PauseMonitoring(true);

                Program.mf.GetController().ControllerMotor.HomeAxis(XFE.Client.Domain.MotorAxis.X);
                DoHomeTray = false;

                // Restart monitoring
                Program.mf.PauseMonitoring(false);
            }

            this.Hide();
            // OK passes false here and Cancel passes true.
            Program.mf.GetController().ContinueAction(false);
            Program.mf.EnableMainTab(true);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel homes only while the keep-open warning is showing, and it resets the door
            // timer first. Cancel does not check DoHomeTray.
            if (this.buttonKeepOpen.Visible == true)
            {
                Program.mf.GetController().ControllerMotor.ResetDoorTimer();

                // Stop monitoring status while homeing
                Program.mf.PauseMonitoring(true);

                Program.mf.GetController().ControllerMotor.HomeAxis(XFE.Client.Domain.MotorAxis.X);
                DoHomeTray = false;

                // Restart monitoring
                Program.mf.PauseMonitoring(false);
            }
            this.Hide();
            Program.mf.GetController().ContinueAction(true);
            Program.mf.EnableMainTab(true);
        }

        private void buttonKeepOpen_Click(object sender, EventArgs e)
        {
            // The dialog stays open here. Only the warning is dismissed, after the door timer is
            // reset.
            Program.mf.GetController().ControllerMotor.ResetDoorTimer();
            ShowTrayClosingWarning(false);
        }

        private void SetVisible(System.Windows.Forms.Control myObj, bool Visible)
        {
            // Off the UI thread, Invoke calls this same method synchronously on the form's thread,
            // where InvokeRequired is false and the property is set.
            if (myObj.InvokeRequired)
            {
                SetVisibleCallback d = new SetVisibleCallback(SetVisible);
                this.Invoke(d, new object[] { myObj, Visible });
            }
            else
            {
                myObj.Visible = Visible;
            }
        }

        private void HideWindow()
        {
            if (this.InvokeRequired)
            {
                SetHideCallback d = new SetHideCallback(HideWindow);
                this.Invoke(d);
            }
            else
            {
                this.Hide();
            }
        }

        private void SetText(Label myTextBox, string text)
        {
            if (myTextBox.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetText);
                this.Invoke(d, new object[] { myTextBox, text });
            }
            else
            {
                myTextBox.Text = text;
            }
        }

        private void SetLeft(Button myButton, int left)
        {
            if (myButton.InvokeRequired)
            {
                SetButtonLeft d = new SetButtonLeft(this.SetLeft);
                this.Invoke(d, new object[] { myButton, left });
            }
            else
            {
                myButton.Left = left;
            }
        }

        private void ActionMessage_Load(object sender, EventArgs e)
        {

        }

        private void ActionMessage_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Only the designer components container is disposed here, and then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter triggers OK and Esc triggers Cancel through AcceptButton and CancelButton.
        /// ControlBox is false, so the title bar has no close box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionMessage));
            this.labelMainMessage = new Label();
            this.labelKeepOpen = new Label();
            this.buttonKeepOpen = new Button();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // labelMainMessage
            // 
            this.labelMainMessage.Location = new Point(13, 9);
            this.labelMainMessage.Margin = new Padding(4, 0, 4, 0);
            this.labelMainMessage.Name = "labelMainMessage";
            this.labelMainMessage.Size = new Size(497, 94);
            this.labelMainMessage.TabIndex = 0;
            this.labelMainMessage.Text = "allo";
            // 
            // labelKeepOpen
            // 
            this.labelKeepOpen.AutoSize = true;
            this.labelKeepOpen.Location = new Point(0, 109);
            this.labelKeepOpen.Name = "labelKeepOpen";
            this.labelKeepOpen.Size = new Size(304, 16);
            this.labelKeepOpen.TabIndex = 1;
            this.labelKeepOpen.Text = "The tray will be close to prevent temperature loss. ";
            // 
            // buttonKeepOpen
            // 
            this.buttonKeepOpen.Location = new Point(3, 128);
            this.buttonKeepOpen.Name = "buttonKeepOpen";
            this.buttonKeepOpen.Size = new Size(127, 28);
            this.buttonKeepOpen.TabIndex = 2;
            this.buttonKeepOpen.Text = "Keep Tray Open";
            this.buttonKeepOpen.UseVisualStyleBackColor = true;
            this.buttonKeepOpen.Click += new EventHandler(this.buttonKeepOpen_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(406, 109);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(104, 42);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(310, 109);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 42);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // ActionMessage
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(522, 166);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonKeepOpen);
            this.Controls.Add(this.labelKeepOpen);
            this.Controls.Add(this.labelMainMessage);
            this.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActionMessage";
            this.Text = "Action Message";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.ActionMessage_FormClosing);
            this.Load += new EventHandler(this.ActionMessage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
