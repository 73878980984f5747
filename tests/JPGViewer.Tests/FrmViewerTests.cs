/*
 * Drives the viewer form the way a user would and checks that its controls stay in step. Each test
 * gets a fresh FrmViewer, shown and pumped once, so Program's start-up load of Img.jpg has already
 * run. Controls are reached only by their names through Find, and protected input handlers are
 * invoked by reflection through Call. The file dialog is answered by keystrokes from the external
 * xdotool command, sent from a timer. The constructor may copy Img.jpg next to the test host, and
 * Dispose deletes the copy only if this instance placed it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CLI_JPGViewer;
using JPGViewerApp;
using Xunit;

namespace JPGViewer.Tests
{
    // The form as Program starts it, found by the names of its controls.
    public class FrmViewerTests : IDisposable
    {
        readonly FrmViewer form = new FrmViewer();
        readonly string img = Path.Combine(Application.StartupPath, "Img.jpg");
        /// <summary>
        /// True only when the constructor copied Img.jpg, so that Dispose never deletes a file that
        /// was already there.
        /// </summary>
        readonly bool placed;

        public FrmViewerTests()
        {
            // The program loads Img.jpg from beside the running exe, which here is the test host.
            if (!File.Exists(img))
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Img.jpg"), img);
                placed = true;
            }
            form.Show();
            // Processing pending messages lets the form finish loading and laying out before any
            // test reads it.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
            if (placed)
            {
                File.Delete(img);
            }
        }

        T Find<T>(string name) where T : Control
        {
            // Searches the whole control tree; a name that is not there makes the [0] index throw,
            // which fails the test.
            return (T)form.Controls.Find(name, true)[0];
        }

        CLI_JPGViewerControl ImgCtrl
        {
            get { return Find<CLI_JPGViewerControl>("ImgCtrl"); }
        }

        CLI_JPGViewerControl ImgZoom
        {
            get { return Find<CLI_JPGViewerControl>("ImgZoom"); }
        }

        NumericUpDown TxtZoom
        {
            get { return Find<NumericUpDown>("TxtZoom"); }
        }

        string Status(string name)
        {
            return Find<StatusStrip>("StBar").Items[name].Text;
        }

        // Raises a protected event handler of a control, as the user's input would.
        static void Call(Control c, string method, params object[] args)
        {
            // Only instance methods that are not public are looked up, so the named method must be
            // a protected or private member of the control's own type or of a base type.
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, args);
        }

        [Fact]
        public void StartShowsImgJpgAndItsSize()
        {
            using (Image jpg = Image.FromFile(img))
            {
                Assert.Equal("File Width: " + jpg.Width + " Height: " + jpg.Height, Status("StFileName"));
            }
            Assert.Equal(img, Find<Label>("LblFile").Text);
            // No mouse move has happened yet, so the X coordinate still reads 0.
            Assert.Equal("0", Status("StCoordX"));
            Assert.Equal(100, TxtZoom.Value);
            // The main view and the overview were loaded from the same file, so their image widths
            // match.
            Assert.Equal(ImgCtrl.ImgWidth, ImgZoom.ImgWidth);
        }

        [Fact]
        public void FileButtonLoadsTheChosenJpgAndCancelKeepsIt()
        {
            string file = Path.Combine(Path.GetTempPath(), "jpgviewer-chosen.jpg");
            new Bitmap(30, 60).Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
            // Escape cancels the dialog, so the label must still name the start-up file.
            Choose("key Escape");
            Assert.Equal(img, Find<Label>("LblFile").Text);
            // The zoom is raised first, so the checks below show that loading a file resets it.
            TxtZoom.Value = 300;
            Choose("type " + file, "key Return");
            Assert.Equal(file, Find<Label>("LblFile").Text);
            Assert.Equal("File Width: 30 Height: 60", Status("StFileName"));
            Assert.Equal(30, ImgZoom.ImgWidth);
            // The new picture is shown whole: the zoom and the box are back at 100.
            Assert.Equal(1, ImgCtrl.ImgZoom);
            Assert.Equal(100, TxtZoom.Value);
        }

        // Clicks "..." and, once the dialog is open, types into it as a user does.
        void Choose(params string[] xdotool)
        {
            // This Windows Forms timer ticks on the UI thread. PerformClick blocks while the
            // dialog's modal loop runs, and that loop still delivers the tick, so the keystrokes
            // reach the open dialog.
            Timer typing = new Timer { Interval = 500 };
            typing.Tick += (s, e) =>
            {
                // The timer is stopped first so the keystrokes are sent only once.
                typing.Stop();
                foreach (string args in xdotool)
                {
                    // Each command is awaited before the next starts, which keeps typing and
                    // Return in order.
                    Process.Start("xdotool", args).WaitForExit();
                }
            };
            typing.Start();
            Find<Button>("CmdFileSearch").PerformClick();
            // Pumps the messages that the dialog's result queued for the form.
            Application.DoEvents();
        }

        [Fact]
        public void ZoomBoxAndSliderFollowEachOther()
        {
            VScrollBar slider = Find<VScrollBar>("ScrollZoom");
            TxtZoom.Value = 250;
            Assert.Equal(2.5, ImgCtrl.ImgZoom);
            Assert.Equal(250, slider.Value);
            // Setting Value does not raise Scroll, so the handler is called directly with a
            // ThumbPosition event to act like a drag.
            slider.Value = 400;
            Call(slider, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, 400));
            Assert.Equal(400, TxtZoom.Value);
            Assert.Equal(4, ImgCtrl.ImgZoom);
        }

        [Fact]
        public void OverviewMarksWhatTheMainViewShows()
        {
            TxtZoom.Value = 300;
            Rectangle shown = (Rectangle)ImgCtrl.ImgRectZoom;
            Assert.Equal(shown, (Rectangle)ImgZoom.ImgRectZoom);
            // At 300 the shown part is a third of the width, which is less than half.
            Assert.True(shown.Width < ImgCtrl.ImgWidth / 2);

            // The outline's left edge, through the overview's fitting, at its middle height.
            CLI_JPGViewerControl view = ImgZoom;
            // The overview fits the whole picture by the smaller of the two ratios and centres it,
            // so the outline's left edge in client pixels is the centring offset plus the shown X
            // times that scale.
            double scale = Math.Min(view.ClientSize.Width / (double)view.ImgWidth, view.ClientSize.Height / (double)view.ImgHeight);
            // Half the difference between outer and client width is the border on each side.
            int border = (view.Width - view.ClientSize.Width) / 2;
            int x = border + (view.ClientSize.Width - (int)Math.Round(view.ImgWidth * scale)) / 2 + (int)(shown.X * scale);
            int y = border + (view.ClientSize.Height - (int)Math.Round(view.ImgHeight * scale)) / 2 + (int)((shown.Y + shown.Height / 2) * scale);
            Bitmap shot = new Bitmap(view.Width, view.Height);
            view.DrawToBitmap(shot, new Rectangle(Point.Empty, view.Size));
            // Mono's DrawToBitmap leaves the border out: the edge is looked for along a diagonal.
            bool red = false;
            // Stepping from one pixel before the edge to one past the border along a diagonal hits
            // the red line whether or not the capture includes the border.
            for (int k = -1; k <= border + 1; k++)
            {
                red |= shot.GetPixel(x - k, y - k).ToArgb() == Color.Red.ToArgb();
            }
            Assert.True(red);

            // A scroll message and a wheel zoom on the main view move the outline; the box follows.
            Message m = Message.Create(ImgCtrl.Handle, 0x114, (IntPtr)7, IntPtr.Zero);  // WM_HSCROLL, SB_RIGHT
            Call(ImgCtrl, "WndProc", m);
            // Moving to the right end changes the shown part, and the overview's outline must copy
            // the new box.
            Assert.NotEqual(shown, (Rectangle)ImgZoom.ImgRectZoom);
            Assert.Equal((Rectangle)ImgCtrl.ImgRectZoom, (Rectangle)ImgZoom.ImgRectZoom);
            // One wheel notch of 120 adds 50 to the percentage shown in the box: 300 becomes 350.
            Call(ImgCtrl, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal(350, TxtZoom.Value);
            Assert.Equal((Rectangle)ImgCtrl.ImgRectZoom, (Rectangle)ImgZoom.ImgRectZoom);
        }

        [Fact]
        public void MouseMoveShowsThePixelInTheStatusBar()
        {
            Size client = ImgCtrl.ClientSize;
            Call(ImgCtrl, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, client.Width / 2, client.Height / 2, 0));
            // The middle of the client area should map to the middle pixel of the JPG; one pixel
            // either way allows for rounding.
            Assert.InRange(int.Parse(Status("StCoordX")), ImgCtrl.ImgWidth / 2 - 1, ImgCtrl.ImgWidth / 2 + 1);
            Assert.InRange(int.Parse(Status("StCoordY")), ImgCtrl.ImgHeight / 2 - 1, ImgCtrl.ImgHeight / 2 + 1);
        }

        [Fact]
        public void WindowResizeLaysTheControlsOutAgain()
        {
            Control group = Find<GroupBox>("GrpZoom");
            int width = ImgCtrl.Width, height = ImgCtrl.Height, slider = Find<VScrollBar>("ScrollZoom").Height;
            TxtZoom.Value = 200;
            form.Size = new Size(form.Width + 100, form.Height + 50);
            Assert.Equal(width + 100, ImgCtrl.Width);
            Assert.Equal(height + 50, ImgCtrl.Height);
            // The group sits as far right of the main view as the main view sits from the form's
            // left edge.
            Assert.Equal(ImgCtrl.Right + ImgCtrl.Left, group.Left);
            Assert.Equal(group.Left, ImgZoom.Left);
            // The slider grows by the whole height added to the form.
            Assert.Equal(slider + 50, Find<VScrollBar>("ScrollZoom").Height);
            // The zoom is kept from the top-left corner, and the overview marks that.
            Assert.Equal(Point.Empty, ((Rectangle)ImgZoom.ImgRectZoom).Location);
        }
    }
}
