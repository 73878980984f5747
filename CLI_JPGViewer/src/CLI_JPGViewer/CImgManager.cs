using System;
using System.Drawing;

//  CImgManager Class
//  Fits the picture into the client area and draws the zoom outline over it

partial class CImgManager
{
    public void MakeProportionalImage()
    {
        Rectangle r = (Rectangle)rect;
        // The picture fills the client area along the side where its proportion is the larger one;
        // the fitting scale is taken on that side.
        if (Factor(ImgOrig.Width, ImgOrig.Height) > Factor(r.Width, r.Height))
        {
            imgparams.ImgScale = (double)ImgOrig.Width / r.Width;
        }
        else
        {
            imgparams.ImgScale = (double)ImgOrig.Height / r.Height;
        }
        int w = (int)Math.Round(ImgOrig.Width / imgparams.ImgScale);
        int h = (int)Math.Round(ImgOrig.Height / imgparams.ImgScale);
        imgparams.OrigWidth = ImgOrig.Width;
        imgparams.OrigHeight = ImgOrig.Height;
        ImgLeft = (r.Width - w) / 2;
        ImgTop = (r.Height - h) / 2;

        if (BmpRect != null)
        {
            BmpRect.Dispose();
        }
        // A bitmap can't be empty, so a view with no client area still gets one pixel.
        BmpRect = new Bitmap(Math.Max(1, r.Width), Math.Max(1, r.Height));
        using (Graphics g = Graphics.FromImage(BmpRect))
        {
            g.DrawImage(ImgOrig, ImgLeft, ImgTop, w, h);
        }
    }

    public void Drawrectangle()
    {
        if (ShowRect)
        {
            // The outline is in the JPG's own pixels: it goes through the fitting scale and the
            // picture's offsets into the bitmap, then through the zoom window into the client area.
            Rectangle o = (Rectangle)rdrawzoom;
            Rectangle z = (Rectangle)imgparams.GetImageZoomRectangle();
            Rectangle d = (Rectangle)rect;
            double sx = d.Width / (z.Width * imgparams.ImgScale);
            double sy = d.Height / (z.Height * imgparams.ImgScale);
            int x = d.X + (int)((o.X + (ImgLeft - z.X) * imgparams.ImgScale) * sx);
            int y = d.Y + (int)((o.Y + (ImgTop - z.Y) * imgparams.ImgScale) * sy);
            grp.DrawRectangle(Pens.Red, x, y, (int)(o.Width * sx) - 1, (int)(o.Height * sy) - 1);
        }
    }
}
