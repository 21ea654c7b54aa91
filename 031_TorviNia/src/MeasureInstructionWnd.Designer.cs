namespace TorviNia
{
    partial class MeasureInstructionWnd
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
            this.label1 = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textLoops = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textMix = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textWait = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textMeasure = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(190, 15);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(120, 22);
            this.textName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(150, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "Cycles:";
            // 
            // textLoops
            // 
            this.textLoops.Location = new System.Drawing.Point(190, 45);
            this.textLoops.Name = "textLoops";
            this.textLoops.Size = new System.Drawing.Size(90, 22);
            this.textLoops.TabIndex = 3;
            this.textLoops.TextChanged += new System.EventHandler(this.textLoops_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(150, 17);
            this.label3.TabIndex = 4;
            this.label3.Text = "Mix (min):";
            // 
            // textMix
            // 
            this.textMix.Location = new System.Drawing.Point(190, 75);
            this.textMix.Name = "textMix";
            this.textMix.Size = new System.Drawing.Size(90, 22);
            this.textMix.TabIndex = 5;
            this.textMix.TextChanged += new System.EventHandler(this.textMix_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(150, 17);
            this.label4.TabIndex = 6;
            this.label4.Text = "Wait (min):";
            // 
            // textWait
            // 
            this.textWait.Location = new System.Drawing.Point(190, 105);
            this.textWait.Name = "textWait";
            this.textWait.Size = new System.Drawing.Size(90, 22);
            this.textWait.TabIndex = 7;
            this.textWait.TextChanged += new System.EventHandler(this.textWait_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 138);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(150, 17);
            this.label5.TabIndex = 8;
            this.label5.Text = "Measure (min):";
            // 
            // textMeasure
            // 
            this.textMeasure.Location = new System.Drawing.Point(190, 135);
            this.textMeasure.Name = "textMeasure";
            this.textMeasure.Size = new System.Drawing.Size(90, 22);
            this.textMeasure.TabIndex = 9;
            this.textMeasure.TextChanged += new System.EventHandler(this.textMeasure_TextChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(130, 170);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 30);
            this.buttonOK.TabIndex = 10;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(225, 170);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 30);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // MeasureInstructionWnd
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Measurement";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textLoops);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textMix);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textWait);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textMeasure);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "MeasureInstructionWnd";
            this.ClientSize = new System.Drawing.Size(330, 215);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textLoops;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textMix;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textWait;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textMeasure;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
