namespace CustomControls
{
    partial class GridTextBox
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
            this.grdText = new System.Windows.Forms.DataGridView();
            this.txtSearch = new CustomControls.SearchTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.grdText)).BeginInit();
            this.SuspendLayout();
            // 
            // grdText
            // 
            this.grdText.AllowUserToAddRows = false;
            this.grdText.AllowUserToDeleteRows = false;
            this.grdText.AllowUserToResizeColumns = false;
            this.grdText.AllowUserToResizeRows = false;
            this.grdText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grdText.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.grdText.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdText.Location = new System.Drawing.Point(0, 20);
            this.grdText.MultiSelect = false;
            this.grdText.Name = "grdText";
            this.grdText.ReadOnly = true;
            this.grdText.RowHeadersVisible = false;
            this.grdText.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdText.Size = new System.Drawing.Size(196, 125);
            this.grdText.StandardTab = true;
            this.grdText.TabIndex = 1;
            // 
            // txtSearch
            // 
            this.txtSearch.ClearIcon = null;
            this.txtSearch.Columns = null;
            this.txtSearch.CursorOnIcon = System.Windows.Forms.Cursors.Default;
            this.txtSearch.DataGridView = null;
            this.txtSearch.DataTable = null;
            this.txtSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtSearch.FarMargin = 20;
            this.txtSearch.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txtSearch.Location = new System.Drawing.Point(0, 0);
            this.txtSearch.MouseDownIconColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.txtSearch.MouseOverIconColor = System.Drawing.Color.WhiteSmoke;
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.NearMargin = 0;
            this.txtSearch.SearchColor = System.Drawing.SystemColors.GrayText;
            this.txtSearch.SearchContextMenuStrip = null;
            this.txtSearch.SearchIcon = null;
            this.txtSearch.SearchText = "Search";
            this.txtSearch.SearchWithRemoveDiacritics = false;
            this.txtSearch.Size = new System.Drawing.Size(196, 20);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.Text = "Search";
            this.txtSearch.TextColor = System.Drawing.SystemColors.ControlText;
            this.txtSearch.TextValue = "";
            // 
            // GridTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.grdText);
            this.Name = "GridTextBox";
            this.Size = new System.Drawing.Size(196, 145);
            ((System.ComponentModel.ISupportInitialize)(this.grdText)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView grdText;
        private CustomControls.SearchTextBox txtSearch;
    }
}
