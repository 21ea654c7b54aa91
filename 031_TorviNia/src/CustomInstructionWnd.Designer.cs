namespace TorviNia
{
    partial class CustomInstructionWnd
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
            this.listCommands = new System.Windows.Forms.ListBox();
            this.comboCommand = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textDuration = new System.Windows.Forms.TextBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listCommands
            // 
            this.listCommands.Location = new System.Drawing.Point(15, 15);
            this.listCommands.Name = "listCommands";
            this.listCommands.FormattingEnabled = true;
            this.listCommands.ItemHeight = 16;
            this.listCommands.Size = new System.Drawing.Size(300, 150);
            this.listCommands.TabIndex = 0;
            // 
            // comboCommand
            // 
            this.comboCommand.Location = new System.Drawing.Point(15, 175);
            this.comboCommand.Name = "comboCommand";
            this.comboCommand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCommand.FormattingEnabled = true;
            this.comboCommand.Size = new System.Drawing.Size(110, 24);
            this.comboCommand.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(132, 178);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 17);
            this.label1.TabIndex = 2;
            this.label1.Text = "min:";
            // 
            // textDuration
            // 
            this.textDuration.Location = new System.Drawing.Point(165, 175);
            this.textDuration.Name = "textDuration";
            this.textDuration.Size = new System.Drawing.Size(60, 22);
            this.textDuration.TabIndex = 3;
            this.textDuration.TextChanged += new System.EventHandler(this.textDuration_TextChanged);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(230, 172);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(85, 30);
            this.buttonAdd.TabIndex = 4;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(230, 207);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(85, 30);
            this.buttonRemove.TabIndex = 5;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(230, 250);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(85, 30);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // CustomInstructionWnd
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Custom Cycle";
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listCommands);
            this.Controls.Add(this.comboCommand);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textDuration);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonClose);
            this.Name = "CustomInstructionWnd";
            this.ClientSize = new System.Drawing.Size(330, 295);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox listCommands;
        private System.Windows.Forms.ComboBox comboCommand;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textDuration;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonClose;
    }
}
