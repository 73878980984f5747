using System;
using System.Drawing;
using System.Windows.Forms;

namespace JPGViewerApp
{
    /// <summary>
    /// Main form
    /// </summary>
    public partial class FrmViewer : Form
    {
        /// <summary>
        /// Spacing between controls
        /// </summary>
        private const int spacesep = 20;
        /// <summary>
        /// Initial Zoom
        /// </summary>
        private const int MinZoom = 100; // 100%
        /// <summary>
        /// Max Zoom
        /// </summary>
        private const int MaxZoom = 2000; // 2000%

        /// <summary>
        /// Main constructor
        /// </summary>
        public FrmViewer()
        {
            // Controls
            InitializeComponent();
        }
        /// <summary>
        /// Called when the form is loaded.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void FrmViewer_Load(object sender, EventArgs e)
        {
            // Load a test image
            LoadFile(System.IO.Path.Combine(Application.StartupPath, "Img.jpg"));
            // Adjust controls sizes and position
            FrmViewer_Resize(sender, e);
            // Set zoom limits
            SetZoom();

            // Show small zoom window arround the cursor in the main window
            ImgZoom.ImgShowZoom = true;
        }
        /// <summary>
        /// Sets the max , min and initial zoom values for all controls
        /// </summary>
        private void SetZoom()
        {
            // Minimum and Maximum must be set before Value, or Value may fall outside the range
            // and throw.
            ScrollZoom.Minimum = MinZoom;   // 100%
            ScrollZoom.Maximum = MaxZoom;   // 2000%
            ScrollZoom.Value = MinZoom;     // 100%
            TxtZoom.Minimum = MinZoom;      // 100%
            TxtZoom.Maximum = MaxZoom;      // 2000%
            TxtZoom.Value = MinZoom;        // 100%
        }
        /// <summary>
        /// Called when the form is resized.
        /// Adjust control sizes and positions
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        protected void FrmViewer_Resize(object sender, EventArgs e)
        {
            // The left margin of the main view (12 in the designer) is used as the spacing unit
            // for the whole layout.
            int spos = ImgCtrl.Left;
            // Main image area
            ImgCtrl.Width = this.Width - spos * 5 - GrpZoom.Width;
            // With that unit, the height is the form height minus 72, minus the top of the view
            // and the status bar.
            ImgCtrl.Height = this.Height - spos * 6 - ImgCtrl.Top - StBar.Height;

            // Small zoom window
            GrpZoom.Left = ImgCtrl.Left + ImgCtrl.Width + spos;
            // The overview panel shares the column of the zoom group box.
            ImgZoom.Left = GrpZoom.Left;

            // Zoom group box controls
            GrpZoom.Height = ImgCtrl.Height + spos;            
            // The slider stretches down to one margin above the bottom of the group box.
            ScrollZoom.Height = GrpZoom.Height - ScrollZoom.Top - spos;
            
            // Repaint
            ImgCtrl.Invalidate();
            ImgZoom.Invalidate();
        }
        /// <summary>
        /// Called when the user select a file.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void CmdFileSearch_Click(object sender, EventArgs e)
        {
            DialogResult dlgret = DlgFileOpen.ShowDialog();
            // If the dialog is cancelled, the current image stays loaded.
            if (dlgret != DialogResult.OK) return;

            LoadFile(DlgFileOpen.FileName);
        }
        /// <summary>
        /// Load and displays the new image
        /// </summary>
        /// <param name="strfname">Image file name</param>
        private void LoadFile(string strfname)
        {
            LblFile.Text = strfname;
            // Load image
            ImgCtrl.ImgLoad(strfname);

            // The overview loads the same file on its own and never shows scroll bars.
            ImgZoom.ImgLoad(strfname);
            ImgZoom.ImgScrollBars = false;

            // The size is read from the main control after it has loaded the file.
            StFileName.Text = "File Width: " + ImgCtrl.ImgWidth.ToString() + " Height: " + ImgCtrl.ImgHeight.ToString();
            StCoordX.Text = "0";
            StCoordY.Text = "0";
        }
        /// <summary>
        /// Called when the user moves the scroll bar
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void ScrollZoom_Scroll(object sender, ScrollEventArgs e)
        {
            // Setting the box value raises TxtZoom_ValueChanged, which applies the zoom, so the
            // slider does not set ImgCtrl directly.
            TxtZoom.Value = e.NewValue;
        }
        /// <summary>
        /// Called when the user changes the zoom textbox
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void TxtZoom_ValueChanged(object sender, EventArgs e)
        {
            // Setting ScrollBar.Value from code does not raise Scroll, so this does not loop back
            // into ScrollZoom_Scroll.
            ScrollZoom.Value = (int) TxtZoom.Value;
            // The box holds a percentage and the control takes a factor, so 250 becomes 2.5.
            ImgCtrl.ImgZoom = (double) TxtZoom.Value / 100.0;            
        }
        /// <summary>
        /// Called when the main image is moved
        /// </summary>
        private void ImgCtrl_ImgOnMoveCoords(int x, int y)
        {
            StCoordX.Text = x.ToString();
            StCoordY.Text = y.ToString();
        }
        /// <summary>
        /// Called when the main image is scrolled
        /// </summary>
        private void ImgCtrl_ImgOnScroll()
        {
            // Scroll the zoom window
            Rectangle r = (Rectangle)ImgCtrl.ImgRectZoom;
            // The overview control receives the rectangle that the main view currently shows, so
            // it can mark it.
            ImgZoom.ImgSetRectZoom(r.X, r.Y, r.Width, r.Height);
            // Repaint the zoom window
            ImgZoom.Invalidate();

            // Set the textbox zoom value
            if ((int) (ImgCtrl.ImgZoom * 100.0) != (int) TxtZoom.Value)
            {
                // For example, an ImgZoom of 2.5 shows as 250.
                TxtZoom.Value = (decimal) (ImgCtrl.ImgZoom * 100.0);
            }
        }
    }
}
