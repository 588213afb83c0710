/*
 * Starts the whole program once, on a background STA thread, against a controller file the fixture
 * writes, and drives its window from xUnit tests. Every control access goes through Invoke onto
 * the window's thread. Standard output is captured, so the lines the USB stub prints for each
 * host-to-device transfer become text the tests search. cover lays a full-screen form of known
 * colours over the desktop, so that screen captures see known pixels. All tests share one window
 * and put back the format, counts and forms they change.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WinDF10CH;
using WindowsFormsApplication1;
using Xunit;

namespace WinDF10CH.Tests
{
    /// <summary>
    /// Runs Program.Main on a thread of its own, on a controller file written here, and captures what
    /// reaches the controller. usbController's part counts are static, so one window serves all tests.
    /// </summary>
    public class PanelFixture : IDisposable
    {
        public StringWriter output = new StringWriter();
        public DummyPanel panel;

        public PanelFixture()
        {
            // 1 top, 2 right, 2 bottom and 1 left light (areaNames: Top 0, Bottom 1, Left 2, Right 3),
            // a red, green and blue output each, on pins 1 to 6 of ports 0 to 2 as portMap has them.
            int[] edges = { 0, 3, 3, 1, 1, 2 };
            // The settings answer request 85 and the config answers request 01; both are built for
            // 18 outputs, which is 6 lights times 3.
            byte[] settings = new byte[60];
            byte[] config = new byte[197];
            for (int k = 0; k < 18; k++)
            {
                // Puts the output number in the upper bits and the port k / 6 in the low two; for
                // example, k = 7 gives 8 << 2 | 1 = 33.
                settings[k * 2] = (byte)((k + 1) << 2 | k / 6);
                // Pin mask for pin k % 6 + 1; k = 7 gives 1 << 2 = 4.
                settings[k * 2 + 1] = (byte)(1 << (k % 6 + 1));
                config[14 + k * 6] = (byte)(k + 1);
                // Puts the light's edge code in the upper bits and k % 3 in the low two; k = 4 is
                // light 1 on edge 3, giving 3 << 2 | 1 = 13.
                config[15 + k * 6] = (byte)(edges[k / 3] << 2 | k % 3);
            }
            String file = Path.GetTempFileName();
            // The stub parses every field as hex, and it returns null unless the first line's ids
            // match the finder's.
            File.WriteAllLines(file, new String[] { "16C0 05DC", "85: " + BitConverter.ToString(settings).Replace("-", " "), "01: " + BitConverter.ToString(config).Replace("-", " ") });
            // Set before the program thread starts, so the stub can find the file whenever the
            // device is opened.
            Environment.SetEnvironmentVariable("USB_DEVICE_FILE", file);
            // Redirected before Main runs, so every line the stub prints lands in output.
            Console.SetOut(this.output);
            Thread thread = new Thread(Program.Main);
            thread.IsBackground = true;
            // WinForms needs an STA thread; as a background thread it cannot keep the test process
            // alive.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Invoke needs a created handle, so this polls until Main has assigned the window and
            // its handle exists.
            while (Program.dummyPanel == null || !Program.dummyPanel.IsHandleCreated)
            {
                Thread.Sleep(50);
            }
            this.panel = Program.dummyPanel;
            while (!this.run(() => this.panel.Visible))
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Runs f on the window's own thread, as the program's events run.
        /// </summary>
        public T run<T>(Func<T> f)
        {
            // Invoke blocks until f has run on the window's thread and returns its result as
            // object, hence the cast.
            return (T)this.panel.Invoke(f);
        }

        public Control find(String name)
        {
            // Searches nested controls too and gives null when no control has the name.
            return this.run(() => this.panel.Controls.Find(name, true).FirstOrDefault());
        }

        /// <summary>
        /// Shows a borderless window over the whole screen with black panels on it, and waits until it is painted.
        /// </summary>
        public Form cover(Color color, params Rectangle[] black)
        {
            // Created on the window's thread, so the running message loop pumps this form as well.
            Form form = this.run(() =>
            {
                Form f = new Form();
                f.FormBorderStyle = FormBorderStyle.None;
                f.StartPosition = FormStartPosition.Manual;
                f.Bounds = new Rectangle(Point.Empty, SystemInformation.PrimaryMonitorSize);
                f.BackColor = color;
                foreach (Rectangle r in black)
                {
                    f.Controls.Add(new Panel { Bounds = r, BackColor = Color.Black });
                }
                f.Show();
                return f;
            });
            // The pauses give the form time to show and paint before a test captures the screen.
            Thread.Sleep(500);
            this.run(() => { form.Refresh(); return 0; });
            Thread.Sleep(500);
            return form;
        }

        public void Dispose()
        {
            // Closing the main form ends Application.Run; BeginInvoke does not wait for that.
            this.panel.BeginInvoke(new Action(this.panel.Close));
        }
    }

    public class DummyPanelTests : IClassFixture<PanelFixture>
    {
        private PanelFixture f;

        public DummyPanelTests(PanelFixture fixture)
        {
            this.f = fixture;
        }

        [Fact]
        public void StartShowsTheCountsFromTheControllerAndOneLabelledPanelPerLight()
        {
            Assert.Equal(new[] { "1", "2", "2", "1" }, new[] { "channels_top", "channels_right", "channels_bottom", "channels_left" }.Select(n => this.f.find(n).Text));
            String[] panels = { "panel0", "panel_right0", "panel_right1", "panel_bottom0", "panel_bottom1", "panel_left0" };
            Assert.Equal(new[] { "Ch. 1", "Ch. 2", "Ch. 3", "Ch. 4", "Ch. 5", "Ch. 6" }, panels.Select(n => this.f.find(n).Controls[0].Text));
            // The top count is 1, so no second top panel may exist.
            Assert.Null(this.f.find("panel1"));
            Assert.Null(this.f.find("panel_left1"));
        }

        [Fact]
        public void StartButtonSendsTheColourUnderEachLightUntilPressedAgain()
        {
            Color color = Color.FromArgb(200, 100, 50);
            Form cover = this.f.cover(color);
            Button button = (Button)this.f.find("SSButton");
            this.f.run(() => { button.PerformClick(); return 0; });
            // Light 1 is outputs 2, 3 and 4; each level goes with level / 63.
            String[] sent = { "81 2: C8 03", "81 3: 64 01", "81 4: 32 00" };
            DateTime end = DateTime.Now.AddSeconds(20);
            // Waits up to 20 seconds for all three lines instead of assuming when they are sent.
            while (DateTime.Now < end && !sent.All(this.f.run(() => this.f.output.ToString()).Contains))
            {
                Thread.Sleep(100);
            }
            Assert.All(sent, s => Assert.Contains(s, this.f.run(() => this.f.output.ToString())));
            Assert.Equal(color.ToArgb(), this.f.run(() => this.f.find("panel0").BackColor.ToArgb()));
            // Clears the output in the same call as the stop click, so anything printed afterwards
            // shows at the check below.
            this.f.run(() => { button.PerformClick(); this.f.output.GetStringBuilder().Clear(); return 0; });
            Thread.Sleep(500);
            Assert.Equal("start", this.f.run(() => button.Text));
            Assert.Equal("", this.f.run(() => this.f.output.ToString()));
            // A changed right count alone rebuilds the layout, and each panel stands there once.
            this.f.run(() => { this.f.find("channels_right").Text = "3"; button.PerformClick(); return 0; });
            Thread.Sleep(500);
            Assert.Single(this.f.run(() => this.f.panel.Controls.Find("panel_right0", true)));
            Assert.Equal(color.ToArgb(), this.f.run(() => this.f.find("panel_right2").BackColor.ToArgb()));
            this.f.run(() => { this.f.find("channels_right").Text = "2"; button.PerformClick(); cover.Close(); return 0; });
        }

        [Fact]
        public void GetColorCropsTheFormatAndMixesOldTopImages()
        {
            // White only on the right half of the 16:9 band; black bars above and below it.
            Size screen = SystemInformation.PrimaryMonitorSize;
            // For example, a 1920 x 1200 screen has a 1080-row band and two 60-row bars.
            int bar = (screen.Height - screen.Width * 9 / 16) / 2;
            Form cover = this.f.cover(Color.White, new Rectangle(0, 0, screen.Width, bar), new Rectangle(0, screen.Height - bar, screen.Width, bar), new Rectangle(0, 0, screen.Width / 2, screen.Height));
            Color[] top = new Color[2], left = new Color[2], right = new Color[2], bottom = new Color[2], oldTop = new Color[2];
            Func<String, int, Color[]> scan = (format, n) => this.f.run(() =>
            {
                this.f.panel.format = format;
                this.f.panel.lastImageCount = n;
                Program.getColor(ref top, ref left, ref right, ref bottom, ref oldTop);
                return new[] { top[0], top[1], bottom[0], bottom[1], left[1], right[1] };
            });
            // The bars are cut away, so left halves read 0 and right halves 255; left[1] is black
            // and right[1] white.
            Assert.Equal(new[] { 0, 255, 0, 255, 0, 255 }, scan("169", 0).Select(c => (int)c.G));
            Color[] full = scan("1610", 0);
            // The full screen's top and bottom strips take in part of a black bar, so their means
            // fall between the extremes.
            Assert.InRange(full[1].G, 1, 254);
            Assert.InRange(full[3].G, 1, 254);
            oldTop[1] = Color.Black;
            // With one old part of black: (0 * 1 + 255) / 2 = 127.
            Assert.Equal(127, scan("169", 1)[1].G);
            Assert.Equal(127, oldTop[1].G);
            this.f.run(() => { this.f.panel.format = "1610"; this.f.panel.lastImageCount = 0; cover.Close(); return 0; });
        }

        [Fact]
        public void ColorFieldsOpensFiveColouredWindows()
        {
            Form[] before = this.f.run(() => Application.OpenForms.Cast<Form>().ToArray());
            this.f.run(() => { ((Button)this.f.find("colorFields")).PerformClick(); return 0; });
            Form[] opened = this.f.run(() => Application.OpenForms.Cast<Form>().Except(before).ToArray());
            // Compared in the order the forms were opened.
            Assert.Equal(new[] { Color.Red, Color.Blue, Color.Green, Color.Purple, Color.Yellow }, opened.Select(form => form.BackColor));
            this.f.run(() => { foreach (Form form in opened) form.Close(); return 0; });
        }
    }
}
