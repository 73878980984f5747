using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

//  CScrollBarsMan Class
//  Keeps the scroll bars, the zoom window and the zoom outline in step

partial class CScrollBarsMan
{
    public void SetScrollBars()
    {
        // The bars run over the whole bitmap and a step is the size of the zoom window.
        if (UseScrollBars)
        {
            SetHScroll(usrctl.HorizontalScroll, imgparams.ImgWidth, imgparams.MaxZoomX - imgparams.MinZoomX);
            SetVScroll(usrctl.VerticalScroll, imgparams.ImgHeight, imgparams.MaxZoomY - imgparams.MinZoomY);
        }
    }

    public void UpdateScrollsFromControl()
    {
        PosX = imgparams.MinZoomX;
        PosY = imgparams.MinZoomY;
        if (UseScrollBars)
        {
            usrctl.HorizontalScroll.Value = PosX;
            usrctl.VerticalScroll.Value = PosY;
        }
    }

    public void ScrollSet(int pos, int axis, uint code)
    {
        ScrollProperties bar = (axis == 1) ? (ScrollProperties)usrctl.VerticalScroll : usrctl.HorizontalScroll;
        int size = (axis == 1) ? imgparams.MaxZoomY - imgparams.MinZoomY : imgparams.MaxZoomX - imgparams.MinZoomX;
        int total = (axis == 1) ? imgparams.ImgHeight : imgparams.ImgWidth;

        // The horizontal codes (SB_LINELEFT ... SB_RIGHT) have the same values as the vertical ones.
        switch (code)
        {
            case SB_LINEUP: pos -= bar.SmallChange; break;
            case SB_LINEDOWN: pos += bar.SmallChange; break;
            case SB_PAGEUP: pos -= bar.LargeChange; break;
            case SB_PAGEDOWN: pos += bar.LargeChange; break;
            case SB_TOP: pos = 0; break;
            case SB_BOTTOM: pos = total - size; break;
            case SB_THUMBPOSITION:
            case SB_THUMBTRACK: pos = bar.Value; break;
            default: return;    // SB_ENDSCROLL moves nothing
        }
        // The zoom window stays inside the bitmap.
        pos = Math.Max(0, Math.Min(pos, total - size));
        if (axis == 1)
        {
            imgparams.MinZoomY = pos;
            imgparams.MaxZoomY = pos + size;
        }
        else
        {
            imgparams.MinZoomX = pos;
            imgparams.MaxZoomX = pos + size;
        }
        UpdateScrollsFromControl();
        usrctl.Invalidate();
    }

    public void UpdateRectZoom()
    {
        // The zoom window goes back through the picture's offsets and the fitting scale into the
        // JPG's own pixels, clipped to the picture. The box is changed in place, because the image
        // manager holds the same one.
        double s = imgparams.ImgScale;
        Rectangle r = Rectangle.FromLTRB((int)Math.Round((imgparams.MinZoomX - imgparams.ImgLeft) * s),
            (int)Math.Round((imgparams.MinZoomY - imgparams.ImgTop) * s),
            (int)Math.Round((imgparams.MaxZoomX - imgparams.ImgLeft) * s),
            (int)Math.Round((imgparams.MaxZoomY - imgparams.ImgTop) * s));
        Unsafe.Unbox<Rectangle>(rdrawzoom) = Rectangle.Intersect(r, new Rectangle(0, 0, imgparams.OrigWidth, imgparams.OrigHeight));
    }
}
