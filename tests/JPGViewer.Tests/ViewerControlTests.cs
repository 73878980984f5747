/*
 * Exercises the viewer control on its own through TestView, a subclass that reaches its protected
 * handlers. Each TestView sits on its own shown form, so it has a handle and a real client size,
 * and LoadJpg writes a solid blue JPG of a chosen size to the temp folder and loads it. The
 * expected rectangles follow from fitting: a 400x200 JPG in a 200x200 client has scale 2 and is
 * drawn as 200x100 from top 50. Scrolls counts ImgOnScroll events so tests can check how often the
 * host is told of a change.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CLI_JPGViewer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JPGViewer.Tests
{
    // The control as a host form uses it; scroll messages are delivered to WndProc as Windows does.
    class TestView : CLI_JPGViewerControl
    {
        /// <summary>
        /// Counts ImgOnScroll events; tests reset it to count only their own steps.
        /// </summary>
        public int Scrolls;

        public TestView(int w, int h)
        {
            ImgOnScroll += () => Scrolls++;
            // A shown host form gives the control a handle, which WndProc and DrawToBitmap need.
            new Form { Controls = { this } }.Show();
            ClientSize = new Size(w, h);
        }

        public void Send(int msg, int code)
        {
            Message m = Message.Create(Handle, msg, (IntPtr)code, IntPtr.Zero);
            // The scroll code travels in wParam, the way a scroll bar's message does.
            WndProc(ref m);
        }

        public void Wheel(int delta)
        {
            OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta));
        }

        public void MoveTo(int x, int y)
        {
            OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        }

        public void PaintPart(Graphics g, Rectangle clip)
        {
            OnPaint(new PaintEventArgs(g, clip));
        }

        // The JPG that the view holds.
        public Image Loaded
        {
            get
            {
                // The loaded image is read from the private imgman field and its public ImgOrig
                // field, so tests can see when it is disposed.
                object imgman = typeof(CLI_JPGViewerControl).GetField("imgman", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
                return (Image)imgman.GetType().GetField("ImgOrig").GetValue(imgman);
            }
        }

        public Rectangle Shown
        {
            get { return (Rectangle)ImgRectZoom; }
        }

        // A blue JPG of that size, loaded into the view.
        public TestView LoadJpg(int w, int h)
        {
            string file = Path.Combine(Path.GetTempPath(), "jpgviewer-" + w + "x" + h + ".jpg");
            using (Bitmap b = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.Blue);
                }
                b.Save(file, ImageFormat.Jpeg);
            }
            ImgLoad(file);
            // The count restarts after loading so a test sees only the events its own steps raise.
            Scrolls = 0;
            return this;
        }
    }

    public class ViewerControlTests
    {
        const int WM_HSCROLL = 0x114, WM_VSCROLL = 0x115;

        [Fact]
        public void LoadFitsThePictureAndCentresIt()
        {
            TestView view = new TestView(200, 200);
            // Painting before a load draws nothing and does not fail.
            view.DrawToBitmap(new Bitmap(view.Width, view.Height), new Rectangle(Point.Empty, view.Size));

            view.LoadJpg(400, 200);
            Assert.Equal(400, view.ImgWidth);
            Assert.Equal(200, view.ImgHeight);
            // At zoom 1 the shown part is the whole JPG in its own pixels.
            Assert.Equal(new Rectangle(0, 0, 400, 200), view.Shown);
            Bitmap shot = new Bitmap(view.Width, view.Height);
            view.DrawToBitmap(shot, new Rectangle(Point.Empty, view.Size));
            int border = (view.Width - view.ClientSize.Width) / 2;
            // 200x100 at the top 50: above it the background, below it the picture.
            Assert.True(shot.GetPixel(border + 100, border + 45).R > 100);
            Assert.True(shot.GetPixel(border + 100, border + 55).R < 50);
            Assert.True(shot.GetPixel(border + 100, border + 145).R < 50);

            // Painting a part that was uncovered draws that part of the picture, not all of it.
            Bitmap part = new Bitmap(200, 200);
            view.PaintPart(Graphics.FromImage(part), new Rectangle(0, 0, 100, 100));
            // Pixel (50,45) is above the picture, so it must not come out blue.
            Assert.True(part.GetPixel(50, 45).B < 100);

            // Loading another JPG, and then disposing the view, release the JPG loaded before.
            Image first = view.Loaded;
            view.LoadJpg(100, 100);
            // A disposed GDI+ image throws ArgumentException when its size is read, which shows
            // the first JPG was released.
            Assert.Throws<ArgumentException>(() => first.Width);
            Image second = view.Loaded;
            view.Dispose();
            Assert.Throws<ArgumentException>(() => second.Width);
        }

        [Fact]
        public void ZoomShowsAPartAroundTheCentreOnce()
        {
            TestView view = new TestView(200, 200).LoadJpg(400, 200);
            view.ImgZoom = 2;
            // Zoom 2 halves the 400x200 JPG to a 200x100 part centred on the middle: from (100,50)
            // to (300,150).
            Assert.Equal(new Rectangle(100, 0, 200, 200), view.Shown);
            Assert.Equal(1, view.Scrolls);
            view.ImgZoom = 2;
            // Setting the zoom it already has raises no event.
            Assert.Equal(1, view.Scrolls);
        }

        [Fact]
        public void WheelZoomsByHalfANotchAndNeverBelowOne()
        {
            TestView view = new TestView(200, 200).LoadJpg(400, 200);
            // Each 120 of delta adds half to the zoom, so 240 takes 1 to 2, and -720 would take it
            // to -1 but stops at 1.
            view.Wheel(240);
            Assert.Equal(2, view.ImgZoom);
            view.Wheel(-720);
            Assert.Equal(1, view.ImgZoom);
        }

        [Fact]
        public void ScrollMessagesPanInsideThePicture()
        {
            TestView view = new TestView(200, 200).LoadJpg(200, 200);
            view.ImgZoom = 4;
            // A 200x200 JPG fits at scale 1, and zoom 4 leaves a 50x50 window centred at 75.
            Assert.Equal(new Rectangle(75, 75, 50, 50), view.Shown);
            view.Scrolls = 0;

            // One line step here equals the 50-pixel window, so 75 becomes 125.
            view.Send(WM_VSCROLL, 1);   // SB_LINEDOWN: one window down
            Assert.Equal(new Rectangle(75, 125, 50, 50), view.Shown);
            Assert.Equal(1, view.Scrolls);
            view.Send(WM_VSCROLL, 2);   // SB_PAGEUP
            Assert.Equal(75, view.Shown.Y);
            view.Send(WM_VSCROLL, 7);   // SB_BOTTOM
            view.Send(WM_HSCROLL, 7);   // SB_RIGHT
            // The window is clamped to 200 minus 50, so 150 is the furthest it can start.
            view.Send(WM_HSCROLL, 3);   // SB_PAGERIGHT stays at the end
            Assert.Equal(new Rectangle(150, 150, 50, 50), view.Shown);
            view.Send(WM_VSCROLL, 6);   // SB_TOP
            view.Send(WM_VSCROLL, 0);   // SB_LINEUP stays at the start
            Assert.Equal(0, view.Shown.Y);

            view.HorizontalScroll.Value = 60;
            view.Send(WM_HSCROLL, 4);   // SB_THUMBPOSITION: where the bar is
            view.Send(WM_HSCROLL, 8);   // SB_ENDSCROLL moves nothing
            Assert.Equal(new Rectangle(60, 0, 50, 50), view.Shown);
            // All nine messages raise ImgOnScroll, including those that move nothing.
            Assert.Equal(9, view.Scrolls);
        }

        [Fact]
        public void MouseMoveReportsThePixelOfTheJpg()
        {
            TestView view = new TestView(200, 200);
            Point at = Point.Empty;
            int moves = 0;
            view.ImgOnMoveCoords += (x, y) => { at = new Point(x, y); moves++; };
            view.MoveTo(100, 100);
            // Before a load no coordinates are reported.
            Assert.Equal(0, moves);

            view.LoadJpg(400, 200);
            view.MoveTo(100, 100);
            // Client (100,100) is 100 right of left 0 and 50 below top 50; times scale 2 that is
            // JPG pixel (200,100).
            Assert.Equal(new Point(200, 100), at);
            view.ImgZoom = 2;
            view.MoveTo(0, 0);
            // At zoom 2 the window starts at JPG x 100, so the client corner maps to (100,0).
            Assert.Equal(new Point(100, 0), at);
        }

        [Fact]
        public void ResizeFitsAgainAndKeepsTheZoom()
        {
            TestView view = new TestView(200, 200).LoadJpg(400, 200);
            view.ImgZoom = 2;
            view.Scrolls = 0;
            view.ClientSize = new Size(300, 300);
            Assert.Equal(2, view.ImgZoom);
            // 300x150 at the top 75; the window starts at the top-left corner.
            Assert.Equal(new Rectangle(0, 0, 200, 100), view.Shown);
            Assert.Equal(1, view.Scrolls);
        }
    }
}
