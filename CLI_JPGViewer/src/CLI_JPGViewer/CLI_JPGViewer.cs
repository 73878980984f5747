using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using CLI_JPGViewer;


namespace CLI_JPGViewer
{
    //Delegates event handlers declaration;
    public delegate void _ImgOnScroll();

    public delegate void _ImgOnMoveCoords(int X, int Y);

    public partial class CLI_JPGViewerControl : UserControl
    {
        CImgManager imgman;
        CScrollBarsMan scrollman;
        CImgParams imgparams;

        // ------- events and event handlers -----------------

        public event _ImgOnMoveCoords ImgOnMoveCoords;

        public event _ImgOnScroll ImgOnScroll;

        /// <summary>
        /// The value is a boxed Rectangle; callers must unbox it.
        /// </summary>
        public ValueType ImgRectZoom            // returns the coordinates of rectangle shown on image
        {
            get
            {
                return imgman.rdrawzoom;     
            }
        }
        public bool ImgShowZoom                //  Use 1 if want to show the zoomed area, 0 if not
        {
            get { return imgman.ShowRect; }
            set
            {
                imgman.ShowRect = value;
            }
        }
        public bool ImgScrollBars      // 1 if the control uses scroll bars (normal situation)
        {
            get { return scrollman.UseScrollBars; }
            set
            {
                scrollman.UseScrollBars = value;
                HorizontalScroll.Visible = value;
                VerticalScroll.Visible = value;
            }
        }
        
        public int ImgHeight    //  Returns imagem height before zoom factor was applied
        {
            // This throws if no image has been loaded yet, because ImgOrig is still null.
            get { return imgman.ImgOrig.Height; }
        }

        public int ImgWidth    //  Returns image width before zoom factor was applied
        {
            get { return imgman.ImgOrig.Width; }
        }        

        public double ImgZoom     //  Defines/ returns the image zoom factor
        {
            get { return imgparams.Zoom; }
            set
            {
                // Setting the same zoom again does nothing, so hosts can assign it freely without
                // triggering a scroll event or a repaint.
                if (value != imgparams.Zoom)
                {
                    imgparams.Zoom = value;
                    // Order matters: the zoom is applied first, then the scroll ranges are rebuilt
                    // from it, then the positions are synced and the outline rectangle is
                    // recomputed, and only after that are the host and the painter notified.
                    imgparams.DoZoomFromPoint();
                    scrollman.SetScrollBars();
                    scrollman.UpdateScrollsFromControl();
                    scrollman.UpdateRectZoom();
                    raise_ImgOnScroll();
                    Invalidate();
                    // With SWP_FRAMECHANGED and no move or size, this makes Windows recalculate
                    // the non-client frame so the scroll bars redraw with their new ranges.
                    SetWindowPos(this.Handle, 0, 0, 0, 0, 0, SWP_FRAMECHANGED | SWP_NOMOVE | SWP_NOSIZE);
                }
            }
        }

        public void ImgLoad(string strfilename)  //  Loads a JPG image from file. Use native file format. 
        {
            // The client area is stored before loading, because sizing the proportional bitmap
            // depends on it.
            imgman.rect = ClientRectangle;
            imgman.LoadImage(strfilename);
            // Loading set the zoom back to 1; as on a resize, the scroll bars and the outline follow
            // it, the host is told and the view repaints.
            CLI_JPGViewerControl_Resize(this, EventArgs.Empty);
        }

        public void ImgSetRectZoom(int x, int y, int w, int h)  //  Sets the outline drawn when ImgShowZoom is on, in image pixels
        {
            // The box is changed in place, because ImgRectZoom and the scroll manager hold it too.
            Unsafe.Unbox<Rectangle>(imgman.rdrawzoom) = new Rectangle(x, y, w, h);
        }
        
        [DllImport("user32.dll")]
        static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        const UInt32 SWP_FRAMECHANGED = 0x0020;
        const UInt32 SWP_NOMOVE = 0x0002;
        const UInt32 SWP_NOSIZE = 0x0001;

        public CLI_JPGViewerControl() : base()
        {
            // If any setup step throws, the base control is disposed so a half-built control does
            // not keep its window handle.
            bool initialized = false;
            try
            {
                InitializeComponent();
                imgman = new CImgManager();
                scrollman = new CScrollBarsMan();
                scrollman.usrctl = this;
                scrollman.UseScrollBars = true;
                imgparams = new CImgParams();
                imgman.imgparams = imgparams;
                imgman.ShowRect = false;
                scrollman.imgparams = imgparams;
                // The scroll manager gets the same boxed rectangle object as the image manager, so
                // both refer to one zoom outline.
                scrollman.rdrawzoom = imgman.rdrawzoom;
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        }

        protected void raise_ImgOnScroll()
        {
            if (ImgOnScroll != null)
            {
                ImgOnScroll();
            }
        }

        protected void raise_ImgOnMoveCoords(int X, int Y)
        {
            if (ImgOnMoveCoords != null)
            {
                ImgOnMoveCoords(X, Y);
            }
        }

        protected override void WndProc(ref Message m) // Capture Scroll messages to set Scrollbars correctly
        {
            scrollman.MsgFromScroll(ref m);
            // The scroll manager has already updated its state above, so the host sees the new
            // position.
            if (m.Msg == CScrollBarsMan.WM_VSCROLL || m.Msg == CScrollBarsMan.WM_HSCROLL)   // send event when some of thw scrolls was moved;
            {
                raise_ImgOnScroll();
            }
            base.WndProc(ref m);
        }
        private void CLI_JPGViewerControl_Resize(Object sender, EventArgs e)
        {
            if (imgman != null)
            {
                // The zoom is saved first because RefreshSize calls Init, which resets the zoom to
                // 1; it is restored and reapplied afterwards so resizing keeps the user's zoom.
                double tempzoom = imgparams.Zoom;
                imgman.rect = ClientRectangle;
                imgman.RefreshSize();

                imgparams.Zoom = tempzoom;
                imgparams.DoZoom();
                scrollman.SetScrollBars();
                scrollman.UpdateScrollsFromControl();
                scrollman.UpdateRectZoom();
                raise_ImgOnScroll();
                Invalidate();
                SetWindowPos(this.Handle, 0, 0, 0, 0, 0, SWP_FRAMECHANGED | SWP_NOMOVE | SWP_NOSIZE);
            }
        }

        private void CLI_JPGViewerControl_MouseMove(Object sender, MouseEventArgs e)
        {
            // Before any image is loaded, nothing is reported.
            if (imgman.ImgOrig != null)
            {
                // The cursor goes through the zoom window into the bitmap, then through the
                // picture's offsets and the fitting scale into the pixels of the JPG itself.
                Rectangle z = (Rectangle)imgparams.GetImageZoomRectangle();
                double x = z.X + e.X * (double)z.Width / ClientSize.Width - imgparams.ImgLeft;
                double y = z.Y + e.Y * (double)z.Height / ClientSize.Height - imgparams.ImgTop;
                raise_ImgOnMoveCoords((int)(x * imgparams.ImgScale), (int)(y * imgparams.ImgScale));
            }
        }

        private void CLI_JPGViewerControl_Paint(Object sender, PaintEventArgs e)
        {
            // Painting uses the client area as the destination; the clip rectangle only limits what
            // is drawn, so a part that is uncovered again shows its own piece of the picture.
            imgman.rect = ClientRectangle;
            imgman.grp = e.Graphics;
            imgman.Paint();
        }

        protected void CLI_JPGViewerControl_MouseWheel(Object sender, MouseEventArgs e)
        {
            double saveZoom = ImgZoom;
            if (e.Delta != 0)
            {
                // One wheel notch reports a delta of 120, so each notch changes the zoom by 0.5;
                // for example zoom 1 with two notches up gives 2.
                saveZoom = saveZoom + (e.Delta / 240.0);
                // Zoom never drops below 1, so wheeling out stops at the fitted image size.
                if (saveZoom < 1)
                {
                    saveZoom = 1;
                }
                ImgZoom = saveZoom;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
               
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                    // The loaded image and its fitted copy hold native resources and the file.
                    if (imgman.ImgOrig != null)
                    {
                        imgman.ImgOrig.Dispose();
                        imgman.BmpRect.Dispose();
                    }

                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

}

//  CImgManager Class 
//  Stores/Manipulates the bitmap (picture) and its properties

partial class CImgManager
{
    public Image ImgOrig = null;  // image as originally It was drawn from JPG file     
    public Bitmap BmpRect = null; // image as currently manipulated ( zoom factor applied if it is the case)

    public int ImgLeft, ImgTop;

    public Graphics grp;
    public ValueType rect;
    public CImgParams imgparams;
    public ValueType rdrawzoom = new Rectangle();

    public bool ShowRect;

    public void LoadImage(string strfilename)    // LOAD IMAGE FROM JPEG FILE
    {
        // Image.FromFile keeps the file locked for as long as the image exists, so the image
        // loaded before is disposed once the new one is in.
        Image old = ImgOrig;
        ImgOrig = Image.FromFile(strfilename);
        if (old != null)
        {
            old.Dispose();
        }
        RefreshSize();
    }
        
    public void Paint()
    {
        // Before any image is loaded, painting draws nothing.
        if (ImgOrig != null)
        {
            grp.DrawImage(BmpRect, (Rectangle)rect, (Rectangle)imgparams.GetImageZoomRectangle(), GraphicsUnit.Pixel);
            Drawrectangle();
        }
    }

    public void RefreshSize()
    {
        if (ImgOrig != null)
        {
            MakeProportionalImage();
            imgparams.ImgHeight = BmpRect.Height;
            imgparams.ImgWidth = BmpRect.Width;
            imgparams.ImgLeft = ImgLeft;
            imgparams.ImgTop = ImgTop;
            // Init sets the zoom back to 1 and makes the zoom limits cover the whole scaled
            // bitmap.
            imgparams.Init(BmpRect.Width, BmpRect.Height);
        }
    }
        
    double Factor(int pWidth, int pHeight)
    {
        //Finds the relationship between width and height
        return (double)pWidth / pHeight;
    }
}

class CImgParams      // parameters for image size and the zoom variables
{
    public double Zoom;
    public int ImgHeight;
    public int ImgWidth;
    public int ImgLeft;
    public int ImgTop;
    public int MinZoomX;
    public int MaxZoomX;
    public int MinZoomY;
    public int MaxZoomY;
    public double ImgScale;     // pixels of the JPG for one pixel of the fitted picture
    public int OrigWidth;       // size of the JPG itself
    public int OrigHeight;

    public CImgParams()
    {
        Zoom = 1;
    }
    
    public void Init(int ImgWidth, int ImgHeight)
    {
        Zoom = 1;
        MinZoomX = 0;
        MinZoomY = 0;
        MaxZoomX = ImgWidth;
        MaxZoomY = ImgHeight;
    }

    public ValueType GetImageZoomRectangle()
    {
        // The part of the bitmap that is drawn into the client area.
        return new Rectangle(MinZoomX, MinZoomY, MaxZoomX - MinZoomX, MaxZoomY - MinZoomY);
    }

    public void DoZoom()
    {
        // The window becomes 1/Zoom of the bitmap from its top-left corner, kept inside it.
        int w = (int)(ImgWidth / Zoom);
        int h = (int)(ImgHeight / Zoom);
        MinZoomX = Math.Max(0, Math.Min(MinZoomX, ImgWidth - w));
        MinZoomY = Math.Max(0, Math.Min(MinZoomY, ImgHeight - h));
        MaxZoomX = MinZoomX + w;
        MaxZoomY = MinZoomY + h;
    }

    public void DoZoomFromPoint()
    {
        // The centre of the current window stays where it is.
        MinZoomX = (MinZoomX + MaxZoomX - (int)(ImgWidth / Zoom)) / 2;
        MinZoomY = (MinZoomY + MaxZoomY - (int)(ImgHeight / Zoom)) / 2;
        DoZoom();
    }
}

partial class CScrollBarsMan
{
    public UserControl usrctl;
    public CImgParams imgparams;
    public bool UseScrollBars;
    public int PosX;
    public int PosY;
    public ValueType rdrawzoom;

    public const int WM_HSCROLL = 0x0114;
    public const int WM_VSCROLL = 0x0115;
    const int SB_LEFT = 6;
    const int SB_RIGHT = 7;
    const int SB_TOP = 6;
    const int SB_BOTTOM = 7;
    const int SB_ENDSCROLL = 8;
    const int SB_LINELEFT = 0;
    const int SB_LINERIGHT = 1;
    const int SB_PAGELEFT = 2;
    const int SB_PAGERIGHT = 3;
    const int SB_LINEUP = 0;
    const int SB_LINEDOWN = 1;
    const int SB_PAGEUP = 2;
    const int SB_PAGEDOWN = 3;
    const int SB_THUMBPOSITION = 4;
    const int SB_THUMBTRACK = 5;

    public bool MsgFromScroll(ref Message m)
    {
        bool result = false;
        UInt32 WParamCode;
        unsafe
        {
            // The low 16 bits of WParam hold the scroll request code such as SB_LINEUP or
            // SB_THUMBTRACK; the high word is dropped here.
            WParamCode = (UInt32)(UInt16)m.WParam.ToPointer();
        }

       
        if (m.Msg == WM_VSCROLL)
        {
            // The last argument is the axis: 1 means vertical and 0 means horizontal.
            ScrollSet(PosY, 1, WParamCode);
            result = true;
        }
        else if (m.Msg == WM_HSCROLL)
        {
            ScrollSet(PosX, 0, WParamCode);
            result = true;
        }
        // The zoom outline is recomputed only for scroll messages; all other messages pass through
        // unchanged.
        if (result)
        {
            UpdateRectZoom();
        }
        return result;
    }

    /// <summary>
    /// Small and large steps are the same, so a line click and a page click move by the same
    /// amount; the position is reset to 0.
    /// </summary>
    void SetVScroll(VScrollProperties scroll, int Total, int Change)
    {
        scroll.Enabled = true;
        scroll.Minimum = 0;
        scroll.Maximum = Total;
        scroll.SmallChange = Change;
        scroll.LargeChange = Change;
        scroll.Value = 0;
    }
    void SetHScroll(HScrollProperties scroll, int Total, int Change)
    {
        scroll.Enabled = true;
        scroll.Minimum = 0;
        scroll.Maximum = Total;
        scroll.SmallChange = Change;
        scroll.LargeChange = Change;
        scroll.Value = 0;
    }
}

namespace CLI_JPGViewer
{
    partial class CLI_JPGViewerControl
    {        
        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            // 
            // CLI_JPGViewer
            // 
            BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            HorizontalScroll.Visible = true;
            VerticalScroll.Visible = true;
            HorizontalScroll.Enabled = false;
            VerticalScroll.Enabled = false;
            DoubleBuffered = true;
            Name = "CLI_JPGViewerControl";
            Size = new System.Drawing.Size(146, 146);
            Paint += new PaintEventHandler(CLI_JPGViewerControl_Paint);
            Resize += new EventHandler(CLI_JPGViewerControl_Resize);
            MouseMove += new MouseEventHandler(CLI_JPGViewerControl_MouseMove);
            MouseWheel += new MouseEventHandler(CLI_JPGViewerControl_MouseWheel);
            ResumeLayout(false);
        }
    }
}
