namespace PIE
{
    partial class Form1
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.pb_ProgressBar = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pb_ProgressBar
            // 
            this.pb_ProgressBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ProgressBar;
            this.pb_ProgressBar.ForeColor = System.Drawing.Color.Chartreuse;
            this.pb_ProgressBar.Location = new System.Drawing.Point(12, 30);
            this.pb_ProgressBar.MarqueeAnimationSpeed = 15;
            this.pb_ProgressBar.Maximum = 15;
            this.pb_ProgressBar.Name = "pb_ProgressBar";
            this.pb_ProgressBar.Size = new System.Drawing.Size(200, 20);
            this.pb_ProgressBar.Step = 15;
            this.pb_ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pb_ProgressBar.TabIndex = 0;
            this.pb_ProgressBar.UseWaitCursor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(178, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Please wait while we install updates.";
            this.label1.UseWaitCursor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 61);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pb_ProgressBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FuelDirect Update";
            this.UseWaitCursor = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar pb_ProgressBar;
        private System.Windows.Forms.Label label1;
    }
}
