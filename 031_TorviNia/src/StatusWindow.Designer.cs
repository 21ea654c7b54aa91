namespace TorviNia
{
    partial class StatusWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusWindow));
            this.groupMotorStatus = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.MainWndTxt16 = new System.Windows.Forms.Label();
            this.lightZAgitating = new System.Windows.Forms.Button();
            this.lightZInterlock = new System.Windows.Forms.Button();
            this.lightZStalled = new System.Windows.Forms.Button();
            this.lightZError = new System.Windows.Forms.Button();
            this.lightZVPos = new System.Windows.Forms.Button();
            this.lightZBusy = new System.Windows.Forms.Button();
            this.lightZHome = new System.Windows.Forms.Button();
            this.lightZStopped = new System.Windows.Forms.Button();
            this.lightXInterlock = new System.Windows.Forms.Button();
            this.lightXStalled = new System.Windows.Forms.Button();
            this.lightXError = new System.Windows.Forms.Button();
            this.lightXVPos = new System.Windows.Forms.Button();
            this.lightXBusy = new System.Windows.Forms.Button();
            this.lightXHome = new System.Windows.Forms.Button();
            this.lightXStopped = new System.Windows.Forms.Button();
            this.lightZMoving = new System.Windows.Forms.Button();
            this.lightXMoving = new System.Windows.Forms.Button();
            this.MainWndTxt15 = new System.Windows.Forms.Label();
            this.MainWndTxt14 = new System.Windows.Forms.Label();
            this.MainWndTxt13 = new System.Windows.Forms.Label();
            this.MainWndTxt12 = new System.Windows.Forms.Label();
            this.MainWndTxt11 = new System.Windows.Forms.Label();
            this.MainWndTxt10 = new System.Windows.Forms.Label();
            this.MainWndTxt9 = new System.Windows.Forms.Label();
            this.MainWndTxt8 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.lightZEncoder = new System.Windows.Forms.Button();
            this.lightXEncoder = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lightZReposition = new System.Windows.Forms.Button();
            this.lightXReposition = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupMotorStatus.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupMotorStatus
            // 
            this.groupMotorStatus.Controls.Add(this.label2);
            this.groupMotorStatus.Controls.Add(this.label1);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt16);
            this.groupMotorStatus.Controls.Add(this.lightZAgitating);
            this.groupMotorStatus.Controls.Add(this.lightZInterlock);
            this.groupMotorStatus.Controls.Add(this.lightZStalled);
            this.groupMotorStatus.Controls.Add(this.lightZError);
            this.groupMotorStatus.Controls.Add(this.lightZVPos);
            this.groupMotorStatus.Controls.Add(this.lightZBusy);
            this.groupMotorStatus.Controls.Add(this.lightZHome);
            this.groupMotorStatus.Controls.Add(this.lightZStopped);
            this.groupMotorStatus.Controls.Add(this.lightXInterlock);
            this.groupMotorStatus.Controls.Add(this.lightXStalled);
            this.groupMotorStatus.Controls.Add(this.lightXError);
            this.groupMotorStatus.Controls.Add(this.lightXVPos);
            this.groupMotorStatus.Controls.Add(this.lightXBusy);
            this.groupMotorStatus.Controls.Add(this.lightXHome);
            this.groupMotorStatus.Controls.Add(this.lightXStopped);
            this.groupMotorStatus.Controls.Add(this.lightZMoving);
            this.groupMotorStatus.Controls.Add(this.lightXMoving);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt15);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt14);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt13);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt12);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt11);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt10);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt9);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt8);
            this.groupMotorStatus.Location = new System.Drawing.Point(7, 7);
            this.groupMotorStatus.Margin = new System.Windows.Forms.Padding(4);
            this.groupMotorStatus.Name = "groupMotorStatus";
            this.groupMotorStatus.Padding = new System.Windows.Forms.Padding(4);
            this.groupMotorStatus.Size = new System.Drawing.Size(186, 295);
            this.groupMotorStatus.TabIndex = 14;
            this.groupMotorStatus.TabStop = false;
            this.groupMotorStatus.Text = "Motor Status";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(147, 22);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 16);
            this.label2.TabIndex = 39;
            this.label2.Text = "Z";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(107, 22);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 16);
            this.label1.TabIndex = 38;
            this.label1.Text = "X";
            // 
            // MainWndTxt16
            // 
            this.MainWndTxt16.AutoSize = true;
            this.MainWndTxt16.Location = new System.Drawing.Point(13, 263);
            this.MainWndTxt16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MainWndTxt16.Name = "MainWndTxt16";
            this.MainWndTxt16.Size = new System.Drawing.Size(63, 16);
            this.MainWndTxt16.TabIndex = 37;
            this.MainWndTxt16.Text = "Agitating:";
            // 
            // lightZAgitating
            // 
            this.lightZAgitating.BackColor = System.Drawing.Color.DarkGray;
            this.lightZAgitating.Enabled = false;
            this.lightZAgitating.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZAgitating.Location = new System.Drawing.Point(136, 259);
            this.lightZAgitating.Margin = new System.Windows.Forms.Padding(4);
            this.lightZAgitating.Name = "lightZAgitating";
            this.lightZAgitating.Size = new System.Drawing.Size(37, 27);
            this.lightZAgitating.TabIndex = 36;
            this.lightZAgitating.TabStop = false;
            this.lightZAgitating.UseVisualStyleBackColor = false;
            // 
            // lightZInterlock
            // 
            this.lightZInterlock.BackColor = System.Drawing.Color.DarkGray;
            this.lightZInterlock.Enabled = false;
            this.lightZInterlock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZInterlock.Location = new System.Drawing.Point(136, 232);
            this.lightZInterlock.Margin = new System.Windows.Forms.Padding(4);
            this.lightZInterlock.Name = "lightZInterlock";
            this.lightZInterlock.Size = new System.Drawing.Size(37, 27);
            this.lightZInterlock.TabIndex = 35;
            this.lightZInterlock.TabStop = false;
            this.lightZInterlock.UseVisualStyleBackColor = false;
            // 
            // lightZStalled
            // 
            this.lightZStalled.BackColor = System.Drawing.Color.DarkGray;
            this.lightZStalled.Enabled = false;
            this.lightZStalled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZStalled.Location = new System.Drawing.Point(136, 205);
            this.lightZStalled.Margin = new System.Windows.Forms.Padding(4);
            this.lightZStalled.Name = "lightZStalled";
            this.lightZStalled.Size = new System.Drawing.Size(37, 27);
            this.lightZStalled.TabIndex = 34;
            this.lightZStalled.TabStop = false;
            this.lightZStalled.UseVisualStyleBackColor = false;
            // 
            // lightZError
            // 
            this.lightZError.BackColor = System.Drawing.Color.DarkGray;
            this.lightZError.Enabled = false;
            this.lightZError.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZError.Location = new System.Drawing.Point(136, 178);
            this.lightZError.Margin = new System.Windows.Forms.Padding(4);
            this.lightZError.Name = "lightZError";
            this.lightZError.Size = new System.Drawing.Size(37, 27);
            this.lightZError.TabIndex = 33;
            this.lightZError.TabStop = false;
            this.lightZError.UseVisualStyleBackColor = false;
            // 
            // lightZVPos
            // 
            this.lightZVPos.BackColor = System.Drawing.Color.DarkGray;
            this.lightZVPos.Enabled = false;
            this.lightZVPos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZVPos.Location = new System.Drawing.Point(136, 151);
            this.lightZVPos.Margin = new System.Windows.Forms.Padding(4);
            this.lightZVPos.Name = "lightZVPos";
            this.lightZVPos.Size = new System.Drawing.Size(37, 27);
            this.lightZVPos.TabIndex = 32;
            this.lightZVPos.TabStop = false;
            this.lightZVPos.UseVisualStyleBackColor = false;
            // 
            // lightZBusy
            // 
            this.lightZBusy.BackColor = System.Drawing.Color.DarkGray;
            this.lightZBusy.Enabled = false;
            this.lightZBusy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZBusy.Location = new System.Drawing.Point(136, 124);
            this.lightZBusy.Margin = new System.Windows.Forms.Padding(4);
            this.lightZBusy.Name = "lightZBusy";
            this.lightZBusy.Size = new System.Drawing.Size(37, 27);
            this.lightZBusy.TabIndex = 31;
            this.lightZBusy.TabStop = false;
            this.lightZBusy.UseVisualStyleBackColor = false;
            // 
            // lightZHome
            // 
            this.lightZHome.BackColor = System.Drawing.Color.DarkGray;
            this.lightZHome.Enabled = false;
            this.lightZHome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZHome.Location = new System.Drawing.Point(136, 97);
            this.lightZHome.Margin = new System.Windows.Forms.Padding(4);
            this.lightZHome.Name = "lightZHome";
            this.lightZHome.Size = new System.Drawing.Size(37, 27);
            this.lightZHome.TabIndex = 30;
            this.lightZHome.TabStop = false;
            this.lightZHome.UseVisualStyleBackColor = false;
            // 
            // lightZStopped
            // 
            this.lightZStopped.BackColor = System.Drawing.Color.DarkGray;
            this.lightZStopped.Enabled = false;
            this.lightZStopped.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZStopped.Location = new System.Drawing.Point(136, 70);
            this.lightZStopped.Margin = new System.Windows.Forms.Padding(4);
            this.lightZStopped.Name = "lightZStopped";
            this.lightZStopped.Size = new System.Drawing.Size(37, 27);
            this.lightZStopped.TabIndex = 29;
            this.lightZStopped.TabStop = false;
            this.lightZStopped.UseVisualStyleBackColor = false;
            // 
            // lightXInterlock
            // 
            this.lightXInterlock.BackColor = System.Drawing.Color.DarkGray;
            this.lightXInterlock.Enabled = false;
            this.lightXInterlock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXInterlock.Location = new System.Drawing.Point(96, 232);
            this.lightXInterlock.Margin = new System.Windows.Forms.Padding(4);
            this.lightXInterlock.Name = "lightXInterlock";
            this.lightXInterlock.Size = new System.Drawing.Size(37, 27);
            this.lightXInterlock.TabIndex = 28;
            this.lightXInterlock.TabStop = false;
            this.lightXInterlock.UseVisualStyleBackColor = false;
            // 
            // lightXStalled
            // 
            this.lightXStalled.BackColor = System.Drawing.Color.DarkGray;
            this.lightXStalled.Enabled = false;
            this.lightXStalled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXStalled.Location = new System.Drawing.Point(96, 205);
            this.lightXStalled.Margin = new System.Windows.Forms.Padding(4);
            this.lightXStalled.Name = "lightXStalled";
            this.lightXStalled.Size = new System.Drawing.Size(37, 27);
            this.lightXStalled.TabIndex = 27;
            this.lightXStalled.TabStop = false;
            this.lightXStalled.UseVisualStyleBackColor = false;
            // 
            // lightXError
            // 
            this.lightXError.BackColor = System.Drawing.Color.DarkGray;
            this.lightXError.Enabled = false;
            this.lightXError.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXError.Location = new System.Drawing.Point(96, 178);
            this.lightXError.Margin = new System.Windows.Forms.Padding(4);
            this.lightXError.Name = "lightXError";
            this.lightXError.Size = new System.Drawing.Size(37, 27);
            this.lightXError.TabIndex = 26;
            this.lightXError.TabStop = false;
            this.lightXError.UseVisualStyleBackColor = false;
            // 
            // lightXVPos
            // 
            this.lightXVPos.BackColor = System.Drawing.Color.DarkGray;
            this.lightXVPos.Enabled = false;
            this.lightXVPos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXVPos.Location = new System.Drawing.Point(96, 151);
            this.lightXVPos.Margin = new System.Windows.Forms.Padding(4);
            this.lightXVPos.Name = "lightXVPos";
            this.lightXVPos.Size = new System.Drawing.Size(37, 27);
            this.lightXVPos.TabIndex = 25;
            this.lightXVPos.TabStop = false;
            this.lightXVPos.UseVisualStyleBackColor = false;
            // 
            // lightXBusy
            // 
            this.lightXBusy.BackColor = System.Drawing.Color.DarkGray;
            this.lightXBusy.Enabled = false;
            this.lightXBusy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXBusy.Location = new System.Drawing.Point(96, 124);
            this.lightXBusy.Margin = new System.Windows.Forms.Padding(4);
            this.lightXBusy.Name = "lightXBusy";
            this.lightXBusy.Size = new System.Drawing.Size(37, 27);
            this.lightXBusy.TabIndex = 24;
            this.lightXBusy.TabStop = false;
            this.lightXBusy.UseVisualStyleBackColor = false;
            // 
            // lightXHome
            // 
            this.lightXHome.BackColor = System.Drawing.Color.DarkGray;
            this.lightXHome.Enabled = false;
            this.lightXHome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXHome.Location = new System.Drawing.Point(96, 97);
            this.lightXHome.Margin = new System.Windows.Forms.Padding(4);
            this.lightXHome.Name = "lightXHome";
            this.lightXHome.Size = new System.Drawing.Size(37, 27);
            this.lightXHome.TabIndex = 23;
            this.lightXHome.TabStop = false;
            this.lightXHome.UseVisualStyleBackColor = false;
            // 
            // lightXStopped
            // 
            this.lightXStopped.BackColor = System.Drawing.Color.DarkGray;
            this.lightXStopped.Enabled = false;
            this.lightXStopped.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXStopped.Location = new System.Drawing.Point(96, 70);
            this.lightXStopped.Margin = new System.Windows.Forms.Padding(4);
            this.lightXStopped.Name = "lightXStopped";
            this.lightXStopped.Size = new System.Drawing.Size(37, 27);
            this.lightXStopped.TabIndex = 22;
            this.lightXStopped.TabStop = false;
            this.lightXStopped.UseVisualStyleBackColor = false;
            // 
            // lightZMoving
            // 
            this.lightZMoving.BackColor = System.Drawing.Color.DarkGray;
            this.lightZMoving.Enabled = false;
            this.lightZMoving.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZMoving.Location = new System.Drawing.Point(136, 43);
            this.lightZMoving.Margin = new System.Windows.Forms.Padding(4);
            this.lightZMoving.Name = "lightZMoving";
            this.lightZMoving.Size = new System.Drawing.Size(37, 27);
            this.lightZMoving.TabIndex = 21;
            this.lightZMoving.TabStop = false;
            this.lightZMoving.UseVisualStyleBackColor = false;
            // 
            // lightXMoving
            // 
            this.lightXMoving.BackColor = System.Drawing.Color.DarkGray;
            this.lightXMoving.Enabled = false;
            this.lightXMoving.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXMoving.Location = new System.Drawing.Point(96, 43);
            this.lightXMoving.Margin = new System.Windows.Forms.Padding(4);
            this.lightXMoving.Name = "lightXMoving";
            this.lightXMoving.Size = new System.Drawing.Size(37, 27);
            this.lightXMoving.TabIndex = 20;
            this.lightXMoving.TabStop = false;
            this.lightXMoving.UseVisualStyleBackColor = false;
            // 
            // MainWndTxt15
            // 
            this.MainWndTxt15.AutoSize = true;
            this.MainWndTxt15.Location = new System.Drawing.Point(13, 236);
            this.MainWndTxt15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MainWndTxt15.Name = "MainWndTxt15";
            this.MainWndTxt15.Size = new System.Drawing.Size(61, 16);
            this.MainWndTxt15.TabIndex = 19;
            this.MainWndTxt15.Text = "Interlock:";
            // 
            // MainWndTxt14
            // 
            this.MainWndTxt14.AutoSize = true;
            this.MainWndTxt14.Location = new System.Drawing.Point(13, 209);
            this.MainWndTxt14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MainWndTxt14.Name = "MainWndTxt14";
            this.MainWndTxt14.Size = new System.Drawing.Size(53, 16);
            this.MainWndTxt14.TabIndex = 18;
            this.MainWndTxt14.Text = "Stalled:";
            // 
            // MainWndTxt13
            // 
            this.MainWndTxt13.AutoSize = true;
            this.MainWndTxt13.Location = new System.Drawing.Point(15, 182);
            this.MainWndTxt13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MainWndTxt13.Name = "MainWndTxt13";
            this.MainWndTxt13.Size = new System.Drawing.Size(40, 16);
            this.MainWndTxt13.TabIndex = 17;
            this.MainWndTxt13.Text = "Error:";
            // 
            // MainWndTxt12
            // 
            this.MainWndTxt12.AutoSize = true;
            this.MainWndTxt12.Location = new System.Drawing.Point(13, 155);
            this.MainWndTxt12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MainWndTxt12.Name = "MainWndTxt12";
            this.MainWndTxt12.Size = new System.Drawing.Size(72, 16);
            this.MainWndTxt12.TabIndex = 16;
            this.MainWndTxt12.Text = "Valid Pos.:";
            // 
            // MainWndTxt11
            // 
            this.MainWndTxt11.AutoSize = true;
            this.MainWndTxt11.Location = new System.Drawing.Point(13, 128);
            this.MainWndTxt11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MainWndTxt11.Name = "MainWndTxt11";
            this.MainWndTxt11.Size = new System.Drawing.Size(41, 16);
            this.MainWndTxt11.TabIndex = 15;
            this.MainWndTxt11.Text = "Busy:";
            // 
            // MainWndTxt10
            // 
            this.MainWndTxt10.AutoSize = true;
            this.MainWndTxt10.Location = new System.Drawing.Point(13, 101);
            this.MainWndTxt10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MainWndTxt10.Name = "MainWndTxt10";
            this.MainWndTxt10.Size = new System.Drawing.Size(48, 16);
            this.MainWndTxt10.TabIndex = 14;
            this.MainWndTxt10.Text = "Home:";
            // 
            // MainWndTxt9
            // 
            this.MainWndTxt9.AutoSize = true;
            this.MainWndTxt9.Location = new System.Drawing.Point(13, 74);
            this.MainWndTxt9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MainWndTxt9.Name = "MainWndTxt9";
            this.MainWndTxt9.Size = new System.Drawing.Size(63, 16);
            this.MainWndTxt9.TabIndex = 13;
            this.MainWndTxt9.Text = "Stopped:";
            // 
            // MainWndTxt8
            // 
            this.MainWndTxt8.AutoSize = true;
            this.MainWndTxt8.Location = new System.Drawing.Point(13, 46);
            this.MainWndTxt8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MainWndTxt8.Name = "MainWndTxt8";
            this.MainWndTxt8.Size = new System.Drawing.Size(55, 16);
            this.MainWndTxt8.TabIndex = 12;
            this.MainWndTxt8.Text = "Moving:";
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(53, 400);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(96, 42);
            this.buttonClose.TabIndex = 15;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // lightZEncoder
            // 
            this.lightZEncoder.BackColor = System.Drawing.Color.DarkGray;
            this.lightZEncoder.Enabled = false;
            this.lightZEncoder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZEncoder.Location = new System.Drawing.Point(133, 19);
            this.lightZEncoder.Margin = new System.Windows.Forms.Padding(4);
            this.lightZEncoder.Name = "lightZEncoder";
            this.lightZEncoder.Size = new System.Drawing.Size(37, 27);
            this.lightZEncoder.TabIndex = 41;
            this.lightZEncoder.TabStop = false;
            this.lightZEncoder.UseVisualStyleBackColor = false;
            // 
            // lightXEncoder
            // 
            this.lightXEncoder.BackColor = System.Drawing.Color.DarkGray;
            this.lightXEncoder.Enabled = false;
            this.lightXEncoder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXEncoder.Location = new System.Drawing.Point(93, 19);
            this.lightXEncoder.Margin = new System.Windows.Forms.Padding(4);
            this.lightXEncoder.Name = "lightXEncoder";
            this.lightXEncoder.Size = new System.Drawing.Size(37, 27);
            this.lightXEncoder.TabIndex = 40;
            this.lightXEncoder.TabStop = false;
            this.lightXEncoder.UseVisualStyleBackColor = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 24);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 16);
            this.label3.TabIndex = 42;
            this.label3.Text = "Encoder:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 51);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 16);
            this.label4.TabIndex = 45;
            this.label4.Text = "Repostion:";
            // 
            // lightZReposition
            // 
            this.lightZReposition.BackColor = System.Drawing.Color.DarkGray;
            this.lightZReposition.Enabled = false;
            this.lightZReposition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZReposition.Location = new System.Drawing.Point(133, 46);
            this.lightZReposition.Margin = new System.Windows.Forms.Padding(4);
            this.lightZReposition.Name = "lightZReposition";
            this.lightZReposition.Size = new System.Drawing.Size(37, 27);
            this.lightZReposition.TabIndex = 44;
            this.lightZReposition.TabStop = false;
            this.lightZReposition.UseVisualStyleBackColor = false;
            // 
            // lightXReposition
            // 
            this.lightXReposition.BackColor = System.Drawing.Color.DarkGray;
            this.lightXReposition.Enabled = false;
            this.lightXReposition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXReposition.Location = new System.Drawing.Point(93, 46);
            this.lightXReposition.Margin = new System.Windows.Forms.Padding(4);
            this.lightXReposition.Name = "lightXReposition";
            this.lightXReposition.Size = new System.Drawing.Size(37, 27);
            this.lightXReposition.TabIndex = 43;
            this.lightXReposition.TabStop = false;
            this.lightXReposition.UseVisualStyleBackColor = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lightZReposition);
            this.groupBox1.Controls.Add(this.lightXEncoder);
            this.groupBox1.Controls.Add(this.lightXReposition);
            this.groupBox1.Controls.Add(this.lightZEncoder);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(8, 309);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(185, 85);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Errors";
            // 
            // StatusWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(199, 444);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupMotorStatus);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatusWindow";
            this.Text = "Status Window";
            this.TopMost = true;
            this.groupMotorStatus.ResumeLayout(false);
            this.groupMotorStatus.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupMotorStatus;
        private System.Windows.Forms.Label MainWndTxt16;
        private System.Windows.Forms.Button lightZAgitating;
        private System.Windows.Forms.Button lightZInterlock;
        private System.Windows.Forms.Button lightZStalled;
        private System.Windows.Forms.Button lightZError;
        private System.Windows.Forms.Button lightZVPos;
        private System.Windows.Forms.Button lightZBusy;
        private System.Windows.Forms.Button lightZHome;
        private System.Windows.Forms.Button lightZStopped;
        private System.Windows.Forms.Button lightXInterlock;
        private System.Windows.Forms.Button lightXStalled;
        private System.Windows.Forms.Button lightXError;
        private System.Windows.Forms.Button lightXVPos;
        private System.Windows.Forms.Button lightXBusy;
        private System.Windows.Forms.Button lightXHome;
        private System.Windows.Forms.Button lightXStopped;
        private System.Windows.Forms.Button lightZMoving;
        private System.Windows.Forms.Button lightXMoving;
        private System.Windows.Forms.Label MainWndTxt15;
        private System.Windows.Forms.Label MainWndTxt14;
        private System.Windows.Forms.Label MainWndTxt13;
        private System.Windows.Forms.Label MainWndTxt12;
        private System.Windows.Forms.Label MainWndTxt11;
        private System.Windows.Forms.Label MainWndTxt10;
        private System.Windows.Forms.Label MainWndTxt9;
        private System.Windows.Forms.Label MainWndTxt8;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button lightZEncoder;
        private System.Windows.Forms.Button lightXEncoder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button lightZReposition;
        private System.Windows.Forms.Button lightXReposition;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
