namespace CustomControls
{
    partial class RecurrenceAction : System.Windows.Forms.UserControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurrenceAction));
            this.lblEvery = new System.Windows.Forms.Label();
            this.lblBackup = new System.Windows.Forms.Label();
            this.dateTimeBackup = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.tsWeekday = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.btnT2 = new System.Windows.Forms.ToolStripButton();
            this.btnT3 = new System.Windows.Forms.ToolStripButton();
            this.btnT4 = new System.Windows.Forms.ToolStripButton();
            this.btnT5 = new System.Windows.Forms.ToolStripButton();
            this.btnT6 = new System.Windows.Forms.ToolStripButton();
            this.btnT7 = new System.Windows.Forms.ToolStripButton();
            this.btnCN = new System.Windows.Forms.ToolStripButton();
            this.numEvery = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.cboRecurrence = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tsWeekday.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEvery)).BeginInit();
            this.SuspendLayout();
            // 
            // lblEvery
            // 
            this.lblEvery.AutoSize = true;
            this.lblEvery.Location = new System.Drawing.Point(115, 34);
            this.lblEvery.Name = "lblEvery";
            this.lblEvery.Size = new System.Drawing.Size(28, 13);
            this.lblEvery.TabIndex = 17;
            this.lblEvery.Text = "tuần";
            // 
            // lblBackup
            // 
            this.lblBackup.Location = new System.Drawing.Point(7, 90);
            this.lblBackup.Name = "lblBackup";
            this.lblBackup.Size = new System.Drawing.Size(332, 28);
            this.lblBackup.TabIndex = 16;
            this.lblBackup.Text = "vào lúc 14:40:13 hàng ngày";
            // 
            // dateTimeBackup
            // 
            this.dateTimeBackup.CustomFormat = "HH:mm";
            this.dateTimeBackup.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeBackup.Location = new System.Drawing.Point(71, 58);
            this.dateTimeBackup.Name = "dateTimeBackup";
            this.dateTimeBackup.ShowUpDown = true;
            this.dateTimeBackup.Size = new System.Drawing.Size(68, 20);
            this.dateTimeBackup.TabIndex = 14;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(7, 62);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(46, 13);
            this.label15.TabIndex = 15;
            this.label15.Text = "Vào lúc:";
            // 
            // tsWeekday
            // 
            this.tsWeekday.BackColor = System.Drawing.Color.Transparent;
            this.tsWeekday.Dock = System.Windows.Forms.DockStyle.None;
            this.tsWeekday.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsWeekday.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.btnT2,
            this.btnT3,
            this.btnT4,
            this.btnT5,
            this.btnT6,
            this.btnT7,
            this.btnCN});
            this.tsWeekday.Location = new System.Drawing.Point(160, 28);
            this.tsWeekday.Name = "tsWeekday";
            this.tsWeekday.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsWeekday.Size = new System.Drawing.Size(191, 25);
            this.tsWeekday.TabIndex = 13;
            this.tsWeekday.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(25, 22);
            this.toolStripLabel1.Text = "vào";
            // 
            // btnT2
            // 
            this.btnT2.CheckOnClick = true;
            this.btnT2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnT2.Image = ((System.Drawing.Image)(resources.GetObject("btnT2.Image")));
            this.btnT2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnT2.Name = "btnT2";
            this.btnT2.Size = new System.Drawing.Size(23, 22);
            this.btnT2.Text = "T2";
            // 
            // btnT3
            // 
            this.btnT3.CheckOnClick = true;
            this.btnT3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnT3.Image = ((System.Drawing.Image)(resources.GetObject("btnT3.Image")));
            this.btnT3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnT3.Name = "btnT3";
            this.btnT3.Size = new System.Drawing.Size(23, 22);
            this.btnT3.Text = "T3";
            // 
            // btnT4
            // 
            this.btnT4.CheckOnClick = true;
            this.btnT4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnT4.Image = ((System.Drawing.Image)(resources.GetObject("btnT4.Image")));
            this.btnT4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnT4.Name = "btnT4";
            this.btnT4.Size = new System.Drawing.Size(23, 22);
            this.btnT4.Text = "T4";
            // 
            // btnT5
            // 
            this.btnT5.CheckOnClick = true;
            this.btnT5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnT5.Image = ((System.Drawing.Image)(resources.GetObject("btnT5.Image")));
            this.btnT5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnT5.Name = "btnT5";
            this.btnT5.Size = new System.Drawing.Size(23, 22);
            this.btnT5.Text = "T5";
            // 
            // btnT6
            // 
            this.btnT6.CheckOnClick = true;
            this.btnT6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnT6.Image = ((System.Drawing.Image)(resources.GetObject("btnT6.Image")));
            this.btnT6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnT6.Name = "btnT6";
            this.btnT6.Size = new System.Drawing.Size(23, 22);
            this.btnT6.Text = "T6";
            // 
            // btnT7
            // 
            this.btnT7.CheckOnClick = true;
            this.btnT7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnT7.Image = ((System.Drawing.Image)(resources.GetObject("btnT7.Image")));
            this.btnT7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnT7.Name = "btnT7";
            this.btnT7.Size = new System.Drawing.Size(23, 22);
            this.btnT7.Text = "T7";
            // 
            // btnCN
            // 
            this.btnCN.CheckOnClick = true;
            this.btnCN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCN.Image = ((System.Drawing.Image)(resources.GetObject("btnCN.Image")));
            this.btnCN.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCN.Name = "btnCN";
            this.btnCN.Size = new System.Drawing.Size(25, 22);
            this.btnCN.Text = "CN";
            // 
            // numEvery
            // 
            this.numEvery.Enabled = false;
            this.numEvery.Location = new System.Drawing.Point(71, 32);
            this.numEvery.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numEvery.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numEvery.Name = "numEvery";
            this.numEvery.Size = new System.Drawing.Size(38, 20);
            this.numEvery.TabIndex = 11;
            this.numEvery.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(7, 34);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(27, 13);
            this.label14.TabIndex = 12;
            this.label14.Text = "Mỗi:";
            // 
            // cboRecurrence
            // 
            this.cboRecurrence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRecurrence.FormattingEnabled = true;
            this.cboRecurrence.Items.AddRange(new object[] {
            "Theo giờ",
            "Theo ngày",
            "Theo tuần",
            "Theo tháng"});
            this.cboRecurrence.Location = new System.Drawing.Point(71, 4);
            this.cboRecurrence.Name = "cboRecurrence";
            this.cboRecurrence.Size = new System.Drawing.Size(120, 21);
            this.cboRecurrence.TabIndex = 9;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(7, 7);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(46, 13);
            this.label13.TabIndex = 10;
            this.label13.Text = "Định kỳ:";
            // 
            // RecurrenceAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblEvery);
            this.Controls.Add(this.lblBackup);
            this.Controls.Add(this.dateTimeBackup);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.tsWeekday);
            this.Controls.Add(this.numEvery);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.cboRecurrence);
            this.Controls.Add(this.label13);
            this.Name = "RecurrenceAction";
            this.Size = new System.Drawing.Size(361, 128);
            this.tsWeekday.ResumeLayout(false);
            this.tsWeekday.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEvery)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lblEvery;
        private System.Windows.Forms.Label lblBackup;
        private System.Windows.Forms.DateTimePicker dateTimeBackup;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ToolStrip tsWeekday;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton btnT2;
        private System.Windows.Forms.ToolStripButton btnT3;
        private System.Windows.Forms.ToolStripButton btnT4;
        private System.Windows.Forms.ToolStripButton btnT5;
        private System.Windows.Forms.ToolStripButton btnT6;
        private System.Windows.Forms.ToolStripButton btnT7;
        private System.Windows.Forms.ToolStripButton btnCN;
        private System.Windows.Forms.NumericUpDown numEvery;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cboRecurrence;
        private System.Windows.Forms.Label label13;
    }
}
