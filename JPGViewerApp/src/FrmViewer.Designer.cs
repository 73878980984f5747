namespace JPGViewerApp
{
    partial class FrmViewer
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.StBar = new System.Windows.Forms.StatusStrip();
            this.StFileName = new System.Windows.Forms.ToolStripStatusLabel();
            this.StCoordX = new System.Windows.Forms.ToolStripStatusLabel();
            this.StCoordY = new System.Windows.Forms.ToolStripStatusLabel();
            this.GrpZoom = new System.Windows.Forms.GroupBox();
            this.TxtZoom = new System.Windows.Forms.NumericUpDown();
            this.ScrollZoom = new System.Windows.Forms.VScrollBar();
            this.LblZoom = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.LblFile = new System.Windows.Forms.Label();
            this.CmdFileSearch = new System.Windows.Forms.Button();
            this.DlgFileOpen = new System.Windows.Forms.OpenFileDialog();
            this.ImgZoom = new CLI_JPGViewer.CLI_JPGViewerControl();
            this.ImgCtrl = new CLI_JPGViewer.CLI_JPGViewerControl();
            this.StBar.SuspendLayout();
            this.GrpZoom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TxtZoom)).BeginInit();
            this.SuspendLayout();
            // 
            // StBar
            // 
            this.StBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StFileName,
            this.StCoordX,
            this.StCoordY});
            this.StBar.Location = new System.Drawing.Point(0, 412);
            this.StBar.Name = "StBar";
            this.StBar.Size = new System.Drawing.Size(697, 22);
            this.StBar.TabIndex = 3;
            // 
            // StFileName
            // 
            this.StFileName.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.StFileName.Name = "StFileName";
            this.StFileName.Size = new System.Drawing.Size(4, 17);
            this.StFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StCoordX
            // 
            this.StCoordX.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.StCoordX.Name = "StCoordX";
            this.StCoordX.Size = new System.Drawing.Size(4, 17);
            // 
            // StCoordY
            // 
            this.StCoordY.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.StCoordY.Name = "StCoordY";
            this.StCoordY.Size = new System.Drawing.Size(4, 17);
            // 
            // GrpZoom
            // 
            this.GrpZoom.Controls.Add(this.TxtZoom);
            this.GrpZoom.Controls.Add(this.ScrollZoom);
            this.GrpZoom.Controls.Add(this.LblZoom);
            this.GrpZoom.Location = new System.Drawing.Point(588, 76);
            this.GrpZoom.Name = "GrpZoom";
            this.GrpZoom.Size = new System.Drawing.Size(103, 321);
            this.GrpZoom.TabIndex = 7;
            this.GrpZoom.TabStop = false;
            // 
            // TxtZoom
            // 
            this.TxtZoom.Location = new System.Drawing.Point(10, 45);
            this.TxtZoom.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.TxtZoom.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.TxtZoom.Name = "TxtZoom";
            this.TxtZoom.Size = new System.Drawing.Size(88, 26);
            this.TxtZoom.TabIndex = 9;
            this.TxtZoom.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.TxtZoom.ValueChanged += new System.EventHandler(this.TxtZoom_ValueChanged);
            // 
            // ScrollZoom
            // 
            this.ScrollZoom.Location = new System.Drawing.Point(29, 85);
            this.ScrollZoom.Name = "ScrollZoom";
            this.ScrollZoom.Size = new System.Drawing.Size(30, 222);
            this.ScrollZoom.TabIndex = 8;
            this.ScrollZoom.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ScrollZoom_Scroll);
            // 
            // LblZoom
            // 
            this.LblZoom.AutoSize = true;
            this.LblZoom.Location = new System.Drawing.Point(25, 22);
            this.LblZoom.Name = "LblZoom";
            this.LblZoom.Size = new System.Drawing.Size(50, 20);
            this.LblZoom.TabIndex = 7;
            this.LblZoom.Text = "Zoom";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 20);
            this.label1.TabIndex = 8;
            this.label1.Text = "File:";
            // 
            // LblFile
            // 
            this.LblFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LblFile.Location = new System.Drawing.Point(56, 9);
            this.LblFile.Name = "LblFile";
            this.LblFile.Size = new System.Drawing.Size(477, 23);
            this.LblFile.TabIndex = 9;
            // 
            // CmdFileSearch
            // 
            this.CmdFileSearch.Location = new System.Drawing.Point(539, 9);
            this.CmdFileSearch.Name = "CmdFileSearch";
            this.CmdFileSearch.Size = new System.Drawing.Size(24, 23);
            this.CmdFileSearch.TabIndex = 10;
            this.CmdFileSearch.Text = "...";
            this.CmdFileSearch.UseVisualStyleBackColor = true;
            this.CmdFileSearch.Click += new System.EventHandler(this.CmdFileSearch_Click);
            // 
            // DlgFileOpen
            // 
            this.DlgFileOpen.FileName = "openFileDialog1";
            // 
            // ImgZoom
            // 
            this.ImgZoom.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.ImgZoom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ImgZoom.ImgScrollBars = false;
            this.ImgZoom.ImgZoom = 1D;
            this.ImgZoom.Location = new System.Drawing.Point(588, 1);
            this.ImgZoom.Name = "ImgZoom";
            this.ImgZoom.Size = new System.Drawing.Size(103, 78);
            this.ImgZoom.TabIndex = 11;
            // 
            // ImgCtrl
            // 
            this.ImgCtrl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.ImgCtrl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ImgCtrl.ImgScrollBars = true;
            this.ImgCtrl.ImgZoom = 1D;
            this.ImgCtrl.Location = new System.Drawing.Point(12, 85);
            this.ImgCtrl.Name = "ImgCtrl";
            this.ImgCtrl.Size = new System.Drawing.Size(570, 312);
            this.ImgCtrl.TabIndex = 0;
            this.ImgCtrl.ImgOnMoveCoords += new CLI_JPGViewer._ImgOnMoveCoords(this.ImgCtrl_ImgOnMoveCoords);
            this.ImgCtrl.ImgOnScroll += new CLI_JPGViewer._ImgOnScroll(this.ImgCtrl_ImgOnScroll);
            // 
            // FrmViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(697, 434);
            this.Controls.Add(this.ImgZoom);
            this.Controls.Add(this.ImgCtrl);
            this.Controls.Add(this.CmdFileSearch);
            this.Controls.Add(this.LblFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.GrpZoom);
            this.Controls.Add(this.StBar);
            this.Name = "FrmViewer";
            this.Text = "JPG Viewer";
            this.Load += new System.EventHandler(this.FrmViewer_Load);
            this.Resize += new System.EventHandler(this.FrmViewer_Resize);
            this.StBar.ResumeLayout(false);
            this.StBar.PerformLayout();
            this.GrpZoom.ResumeLayout(false);
            this.GrpZoom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TxtZoom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CLI_JPGViewer.CLI_JPGViewerControl ImgCtrl;
        private System.Windows.Forms.StatusStrip StBar;
        private System.Windows.Forms.ToolStripStatusLabel StFileName;
        private System.Windows.Forms.GroupBox GrpZoom;
        private System.Windows.Forms.VScrollBar ScrollZoom;
        private System.Windows.Forms.Label LblZoom;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LblFile;
        private System.Windows.Forms.Button CmdFileSearch;
        private CLI_JPGViewer.CLI_JPGViewerControl ImgZoom;
        private System.Windows.Forms.OpenFileDialog DlgFileOpen;
        private System.Windows.Forms.NumericUpDown TxtZoom;
        private System.Windows.Forms.ToolStripStatusLabel StCoordX;
        private System.Windows.Forms.ToolStripStatusLabel StCoordY;
    }
}
