namespace TorviNia
{
    partial class InjectionTabCtrl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkPortA = new System.Windows.Forms.CheckBox();
            this.checkPortB = new System.Windows.Forms.CheckBox();
            this.checkPortC = new System.Windows.Forms.CheckBox();
            this.checkPortD = new System.Windows.Forms.CheckBox();
            this.buttonInject = new System.Windows.Forms.Button();
            this.labelTarget = new System.Windows.Forms.Label();
            this.textTargetPressure = new System.Windows.Forms.TextBox();
            this.buttonSetTarget = new System.Windows.Forms.Button();
            this.labelPressure = new System.Windows.Forms.Label();
            this.textPressure = new System.Windows.Forms.TextBox();
            this.checkCompressor = new System.Windows.Forms.CheckBox();
            this.buttonVent = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkPortA
            // 
            this.checkPortA.AutoSize = true;
            this.checkPortA.Location = new System.Drawing.Point(10, 15);
            this.checkPortA.Name = "checkPortA";
            this.checkPortA.Size = new System.Drawing.Size(80, 21);
            this.checkPortA.TabIndex = 0;
            this.checkPortA.Text = "Port A";
            // 
            // checkPortB
            // 
            this.checkPortB.AutoSize = true;
            this.checkPortB.Location = new System.Drawing.Point(100, 15);
            this.checkPortB.Name = "checkPortB";
            this.checkPortB.Size = new System.Drawing.Size(80, 21);
            this.checkPortB.TabIndex = 1;
            this.checkPortB.Text = "Port B";
            // 
            // checkPortC
            // 
            this.checkPortC.AutoSize = true;
            this.checkPortC.Location = new System.Drawing.Point(190, 15);
            this.checkPortC.Name = "checkPortC";
            this.checkPortC.Size = new System.Drawing.Size(80, 21);
            this.checkPortC.TabIndex = 2;
            this.checkPortC.Text = "Port C";
            // 
            // checkPortD
            // 
            this.checkPortD.AutoSize = true;
            this.checkPortD.Location = new System.Drawing.Point(280, 15);
            this.checkPortD.Name = "checkPortD";
            this.checkPortD.Size = new System.Drawing.Size(80, 21);
            this.checkPortD.TabIndex = 3;
            this.checkPortD.Text = "Port D";
            // 
            // buttonInject
            // 
            this.buttonInject.Location = new System.Drawing.Point(10, 50);
            this.buttonInject.Name = "buttonInject";
            this.buttonInject.Size = new System.Drawing.Size(120, 30);
            this.buttonInject.TabIndex = 4;
            this.buttonInject.Text = "Inject";
            this.buttonInject.UseVisualStyleBackColor = true;
            this.buttonInject.Click += new System.EventHandler(this.buttonInject_Click);
            // 
            // labelTarget
            // 
            this.labelTarget.AutoSize = true;
            this.labelTarget.Location = new System.Drawing.Point(10, 103);
            this.labelTarget.Name = "labelTarget";
            this.labelTarget.Size = new System.Drawing.Size(160, 17);
            this.labelTarget.TabIndex = 5;
            this.labelTarget.Text = "Target pressure (PSI):";
            // 
            // textTargetPressure
            // 
            this.textTargetPressure.Location = new System.Drawing.Point(180, 100);
            this.textTargetPressure.Name = "textTargetPressure";
            this.textTargetPressure.Size = new System.Drawing.Size(80, 22);
            this.textTargetPressure.TabIndex = 6;
            this.textTargetPressure.TextChanged += new System.EventHandler(this.textTargetPressure_TextChanged);
            // 
            // buttonSetTarget
            // 
            this.buttonSetTarget.Location = new System.Drawing.Point(270, 97);
            this.buttonSetTarget.Name = "buttonSetTarget";
            this.buttonSetTarget.Size = new System.Drawing.Size(60, 30);
            this.buttonSetTarget.TabIndex = 7;
            this.buttonSetTarget.Text = "Set";
            this.buttonSetTarget.UseVisualStyleBackColor = true;
            this.buttonSetTarget.Click += new System.EventHandler(this.buttonSetTarget_Click);
            // 
            // labelPressure
            // 
            this.labelPressure.AutoSize = true;
            this.labelPressure.Location = new System.Drawing.Point(10, 138);
            this.labelPressure.Name = "labelPressure";
            this.labelPressure.Size = new System.Drawing.Size(160, 17);
            this.labelPressure.TabIndex = 8;
            this.labelPressure.Text = "Line pressure (PSI):";
            // 
            // textPressure
            // 
            this.textPressure.Location = new System.Drawing.Point(180, 135);
            this.textPressure.Name = "textPressure";
            this.textPressure.ReadOnly = true;
            this.textPressure.Size = new System.Drawing.Size(80, 22);
            this.textPressure.TabIndex = 9;
            // 
            // checkCompressor
            // 
            this.checkCompressor.AutoSize = true;
            this.checkCompressor.Location = new System.Drawing.Point(10, 170);
            this.checkCompressor.Name = "checkCompressor";
            this.checkCompressor.Size = new System.Drawing.Size(150, 21);
            this.checkCompressor.TabIndex = 10;
            this.checkCompressor.Text = "Compressor on";
            this.checkCompressor.Click += new System.EventHandler(this.checkCompressor_Click);
            // 
            // buttonVent
            // 
            this.buttonVent.Location = new System.Drawing.Point(180, 165);
            this.buttonVent.Name = "buttonVent";
            this.buttonVent.Size = new System.Drawing.Size(80, 30);
            this.buttonVent.TabIndex = 11;
            this.buttonVent.Text = "Vent";
            this.buttonVent.UseVisualStyleBackColor = true;
            this.buttonVent.Click += new System.EventHandler(this.buttonVent_Click);
            // 
            // InjectionTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkPortA);
            this.Controls.Add(this.checkPortB);
            this.Controls.Add(this.checkPortC);
            this.Controls.Add(this.checkPortD);
            this.Controls.Add(this.buttonInject);
            this.Controls.Add(this.labelTarget);
            this.Controls.Add(this.textTargetPressure);
            this.Controls.Add(this.buttonSetTarget);
            this.Controls.Add(this.labelPressure);
            this.Controls.Add(this.textPressure);
            this.Controls.Add(this.checkCompressor);
            this.Controls.Add(this.buttonVent);
            this.Name = "InjectionTabCtrl";
            this.Size = new System.Drawing.Size(495, 554);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkPortA;
        private System.Windows.Forms.CheckBox checkPortB;
        private System.Windows.Forms.CheckBox checkPortC;
        private System.Windows.Forms.CheckBox checkPortD;
        private System.Windows.Forms.Button buttonInject;
        private System.Windows.Forms.Label labelTarget;
        private System.Windows.Forms.TextBox textTargetPressure;
        private System.Windows.Forms.Button buttonSetTarget;
        private System.Windows.Forms.Label labelPressure;
        private System.Windows.Forms.TextBox textPressure;
        private System.Windows.Forms.CheckBox checkCompressor;
        private System.Windows.Forms.Button buttonVent;
    }
}
