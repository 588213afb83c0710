/*
 * Shows panels along the window's four edges, one per output channel, and pushes sampled colors to
 * a USB controller on a timer. Construction opens the controller through usbController, derives
 * the panel counts from it and lays the panels out with preparePanel. The start button rebuilds
 * the panels when the counts changed, then toggles a Forms timer whose ticks run ColorTimer.
 * ColorTimer has Program.getColor fill one Color array per edge and passes them to setColor.
 * setColor paints each panel and sends its color to a channel numbered top first, then right,
 * bottom and left, the same order the panel labels use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using WinDF10CH;

namespace WindowsFormsApplication1
{
    public partial class DummyPanel : Form
    {
        /// <summary>
        /// Panel counts per edge. setColor and the rebuild find panels by name from these, so they
        /// must match the panels currently on the form.
        /// </summary>
        public int top_parts;
        public int left_parts;
        public int right_parts;
        public int bottom_parts;
        public int lastImageCount;
        /// <summary>
        /// Null while stopped. A new timer is created on each start, and ColorTimer ignores ticks
        /// from any timer other than the current one.
        /// </summary>
        private System.Windows.Forms.Timer Clock;
        /// <summary>
        /// Shown in the scanTime box at startup; the timer interval is read back from that box in
        /// milliseconds, so this value gives 1 ms.
        /// </summary>
        private int scanInterval = 1;
        public string format = "1610";
        /// <summary>
        /// Created in the field initializer, before the constructor body runs, so a missing device
        /// makes the usbController constructor throw and the form is never built.
        /// </summary>
        private usbController usb = new usbController();

        public DummyPanel()
        {
            // Integer division by three, so for example a count of 7 gives 2 panels and a count of
            // 1 gives none.
            Dictionary<String, int> parts = usb.Init();
            this.top_parts = parts["Top"]/3;
            this.bottom_parts = parts["Bottom"]/3;
            this.right_parts = parts["Right"]/3;
            this.left_parts = parts["Left"]/3;
            // The designer controls must exist before their Text is set below.
            InitializeComponent();
            this.channels_top.Text = this.top_parts.ToString();
            this.channels_left.Text = this.left_parts.ToString();
            this.channels_right.Text = this.right_parts.ToString();
            this.channels_bottom.Text = this.bottom_parts.ToString();
            this.scanTime.Text = this.scanInterval.ToString();
            this.lastImageCounter.Text = this.lastImageCount.ToString();

            this.preparePanel();

        }

        /// <summary>
        /// Adds one black Panel per channel on each edge, each holding a disabled TextBox labelled
        /// with its channel number. The panels are named "panel", "panel_right", "panel_bottom" or
        /// "panel_left" plus a zero-based index, which is how setColor and the rebuild find them.
        /// An edge with a count of zero gets no panels, which also keeps its division from dividing
        /// by zero.
        /// </summary>
        public void preparePanel()
        {
            // Top widths and side heights scale with the primary monitor, while bottom widths and
            // side x positions are fixed pixel values.
            Size screenSize = System.Windows.Forms.SystemInformation.PrimaryMonitorSize;
            int height = screenSize.Height;
            int width = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;


            if (top_parts > 0)
            {
                // Half the screen width split across the panels: 1920 px with 4 panels gives 240
                // px each, placed from x = 1 with a one-pixel gap.
                int elementWidth = width / top_parts / 2;
                int startPosition = 1;

                for (int i = 0; i < top_parts; i++)
                {
                    var text = new System.Windows.Forms.TextBox();
                    text.Text = "Ch. " + (i + 1);
                    text.Width = 40;
                    text.Enabled = false;
                    var panelTop = new System.Windows.Forms.Panel();
                    panelTop.BackColor = System.Drawing.Color.Black;
                    panelTop.Location = new System.Drawing.Point(startPosition, 10);
                    panelTop.Name = "panel" + i;
                    panelTop.Size = new System.Drawing.Size(elementWidth, 40);
                    panelTop.TabIndex = 0;
                    panelTop.Controls.Add(text);
                    this.Controls.Add(panelTop);
                    startPosition = startPosition + elementWidth + 1;
                }
                // Reset whenever the layout has top panels. It is static and is passed by
                // reference to Program.getColor on every tick.
                oldTop = new Color[top_parts];
            }
            if (right_parts > 0)
            {
                // Screen height less 40, split across the panels, then divided by five: 1080 px
                // with 2 panels gives 1040 / 2 / 5 = 104 px each, stacked from y = 51.
                int elementHeight = (height - 40) / right_parts / 5;
                int startPosition = 51;

                for (int i = 0; i < right_parts; i++)
                {
                    var text = new System.Windows.Forms.TextBox();
                    // Right channels continue the numbering after the top ones, matching the
                    // channel numbers setColor sends them to.
                    text.Text = "Ch. " + (1 + top_parts + i);
                    text.Width = 40;
                    text.Enabled = false;
                    var panelRight = new System.Windows.Forms.Panel();
                    panelRight.BackColor = System.Drawing.Color.Black;
                    panelRight.Location = new System.Drawing.Point(804, startPosition);
                    panelRight.Name = "panel_right" + i;
                    panelRight.Size = new System.Drawing.Size(40, elementHeight);
                    panelRight.TabIndex = 0;
                    panelRight.Controls.Add(text);
                    this.Controls.Add(panelRight);
                    startPosition = startPosition + elementHeight + 1;
                }

            }
            if (bottom_parts > 0)
            {
                // A fixed 757 px strip split evenly: 3 panels give 252 px each, starting at x =
                // 42.
                int elementWidth = 757 / bottom_parts;
                int startPosition = 42;

                for (int i = 0; i < bottom_parts; i++)
                {
                    var text = new System.Windows.Forms.TextBox();
                    text.Text = "Ch. " + (1 + top_parts+right_parts + i);
                    text.Width = 40;
                    text.Enabled = false;
                    var panelBottom = new System.Windows.Forms.Panel();
                    panelBottom.BackColor = System.Drawing.Color.Black;
                    panelBottom.Location = new System.Drawing.Point(startPosition, 215);
                    panelBottom.Name = "panel_bottom" + i;
                    panelBottom.Size = new System.Drawing.Size(elementWidth, 40);
                    panelBottom.TabIndex = 0;
                    panelBottom.Controls.Add(text);
                    this.Controls.Add(panelBottom);
                    startPosition = startPosition + elementWidth + 1;
                }
            }
            if (left_parts > 0)
            {
                int elementHeight = (height - 40) / left_parts / 5;
                int startPosition = 51;

                for (int i = 0; i < left_parts; i++)
                {
                    var text = new System.Windows.Forms.TextBox();
                    text.Text = "Ch. " + (1 + top_parts + right_parts + bottom_parts + i);
                    text.Width = 40;
                    text.Enabled = false;
                    var panelLeft = new System.Windows.Forms.Panel();
                    panelLeft.BackColor = System.Drawing.Color.Black;
                    panelLeft.Location = new System.Drawing.Point(1, startPosition);
                    panelLeft.Name = "panel_left" + i;
                    panelLeft.Size = new System.Drawing.Size(40, elementHeight);
                    panelLeft.TabIndex = 0;
                    panelLeft.Controls.Add(text);
                    this.Controls.Add(panelLeft);
                    startPosition = startPosition + elementHeight + 1;
                }

            }

        }

        /// <summary>
        /// Rebuilds the panels when any of the four counts in their boxes has changed. Every box
        /// must hold an integer or Convert.ToInt32 throws.
        /// </summary>
        private void SSButton_Click_1(object sender, EventArgs e)
        {
            if (this.top_parts != Convert.ToInt32(this.channels_top.Text) || this.left_parts != Convert.ToInt32(this.channels_left.Text)
                || this.right_parts != Convert.ToInt32(this.channels_right.Text) || this.bottom_parts != Convert.ToInt32(this.channels_bottom.Text))
            {
                // All panels of the earlier layout are removed before preparePanel adds the new ones.
                String[] names = { "panel", "panel_right", "panel_bottom", "panel_left" };
                // The old counts, taken before they are overwritten below, so every panel of the
                // previous layout is found by name. Find also searches child controls.
                int[] counts = { this.top_parts, this.right_parts, this.bottom_parts, this.left_parts };
                for (int n = 0; n < names.Length; n++)
                {
                    for (int i = 0; i < counts[n]; i++)
                    {
                        Control[] contr = this.Controls.Find(names[n] + i, true);
                        this.Controls.Remove(contr[0]);
                    }
                }
                this.top_parts = Convert.ToInt32(this.channels_top.Text);
                this.left_parts = Convert.ToInt32(this.channels_left.Text);
                this.right_parts = Convert.ToInt32(this.channels_right.Text);
                this.bottom_parts = Convert.ToInt32(this.channels_bottom.Text); 
                this.preparePanel();
            }
            this.lastImageCount = Convert.ToInt32(this.lastImageCounter.Text);

            if (this.formatBig.Checked)
            {
                this.format = "1610";
            }
            else
            {
                this.format = "169";
            }

            // The button's text holds the running state: "start" means stopped, so a click then
            // starts the timer and relabels the button.
            bool enable = false;
            if (this.SSButton.Text == "start")
            {
                this.SSButton.Text = "stop";
                enable = true;
            }
            else
            {
                this.SSButton.Text = "start";
                enable = false;
            }

            if (enable)
            {
                Clock = new System.Windows.Forms.Timer();
                // Non-numeric text makes Convert.ToInt32 throw, and a value below 1 makes the
                // Timer throw.
                Clock.Interval = Convert.ToInt32(this.scanTime.Text);
                Clock.Start();
                // Attaching the handler after Start still catches the first tick, since a Forms
                // timer raises Tick through the message loop only after this handler returns.
                Clock.Tick += new EventHandler(this.ColorTimer);
            }
            else
            {
                if (Clock != null)
                {
                    Clock.Stop();
                }
                // Clearing the field makes ColorTimer ignore any tick still queued from the
                // stopped timer.
                Clock = null;
            }
        }


        /// <summary>
        /// Fresh arrays are sized to the current counts on every tick, so their lengths match the
        /// panels setColor looks up.
        /// </summary>
        public void ColorTimer(object sender, EventArgs eArgs)
        {
            if (sender == Clock)
            {
                Color[] top = new Color[this.top_parts];
                Color[] left = new Color[this.left_parts];
                Color[] right = new Color[this.right_parts];
                Color[] bottom = new Color[this.bottom_parts];
                // All arrays go by reference, so Program.getColor may fill or replace them; oldTop
                // carries over between ticks.
                Program.getColor(ref top, ref left, ref right, ref bottom, ref oldTop);
                setColor(left, top, right, bottom);
            }
        }

        private static Color[] oldTop;

        /// <summary>
        /// Paints each panel and sends its color as three two-byte packets, one per component: the
        /// component value, then that value divided by 63 and capped by getByte. For example R =
        /// 200 gives {200, 3} and R = 255 gives {255, 4}. With 2 top panels and 1 right panel, the
        /// right panel is channel 3.
        /// </summary>
        public void setColor(Color[] left, Color[] top, Color[] right, Color[] bottom)
        {
            for (int i = 0; i < top.Length; i++)
            {
                // Assumes a panel with this name exists for every index, which holds while the
                // array lengths match the counts preparePanel built with.
                Control[] panels = this.Controls.Find("panel" + i, true);
                panels[0].BackColor = top[i];
                int range = Convert.ToInt32(top[i].R);
                int divisor = range / 63;
                Byte rest = getByte(divisor);
                Byte r = Convert.ToByte(range);
                byte[] startred = { r, rest };
                range = Convert.ToInt32(top[i].G);
                divisor = range / 63;
                rest = getByte(divisor);
                r = Convert.ToByte(range);
                byte[] startgreen = { r, rest };
                range = Convert.ToInt32(top[i].B);
                divisor = range / 63;
                rest = getByte(divisor);
                r = Convert.ToByte(range);
                byte[] startblue = { r, rest };
                usb.setColor(startred, startgreen, startblue, i + 1);
            }
            for (int i = 0; i < right.Length; i++)
            {
                Control[] panels = this.Controls.Find("panel_right" + i, true);
                panels[0].BackColor = right[i];


                int range = Convert.ToInt32(right[i].R);
                int divisor = range / 63;
                Byte rest = getByte(divisor);
                Byte r = Convert.ToByte(range);
                byte[] startred = { r, rest };
                range = Convert.ToInt32(right[i].G);
                divisor = range / 63;
                rest = getByte(divisor);
                r = Convert.ToByte(range);
                byte[] startgreen = { r, rest };
                range = Convert.ToInt32(right[i].B);
                divisor = range / 63;
                rest = getByte(divisor);
                r = Convert.ToByte(range);
                byte[] startblue = { r, rest };
                usb.setColor(startred, startgreen, startblue, i + 1 + top.Length);
            }
            for (int i = 0; i < bottom.Length; i++)
            {
                Control[] panels = this.Controls.Find("panel_bottom" + i, true);
                panels[0].BackColor = bottom[i];
                int range = Convert.ToInt32(bottom[i].R);
                int divisor = range / 63;
                Byte rest = getByte(divisor);
                Byte r = Convert.ToByte(range);
                byte[] startred = { r, rest };
                range = Convert.ToInt32(bottom[i].G);
                divisor = range / 63;
                rest = getByte(divisor);
                r = Convert.ToByte(range);
                byte[] startgreen = { r, rest };
                range = Convert.ToInt32(bottom[i].B);
                divisor = range / 63;
                rest = getByte(divisor);
                r = Convert.ToByte(range);
                byte[] startblue = { r, rest };
                usb.setColor(startred, startgreen, startblue, i + 1 + top.Length + right.Length);
            }
            for (int i = 0; i < left.Length; i++)
            {
                Control[] panels = this.Controls.Find("panel_left" + i, true);
                panels[0].BackColor = left[i];
                int range = Convert.ToInt32(left[i].R);
                int divisor = range / 63;
                Byte rest = getByte(divisor);
                Byte r = Convert.ToByte(range);
                byte[] startred = { r, rest };
                range = Convert.ToInt32(left[i].G);
                divisor = range / 63;
                rest = getByte(divisor);
                r = Convert.ToByte(range);
                byte[] startgreen = { r, rest };
                range = Convert.ToInt32(left[i].B);
                divisor = range / 63;
                rest = getByte(divisor);
                r = Convert.ToByte(range);
                byte[] startblue = { r, rest };
                usb.setColor(startred, startgreen, startblue, i + 1 + top.Length + right.Length + bottom.Length);
            }


        }

        /// <summary>
        /// Returns its argument for 0 to 4, and 4 for any other value, negatives included.
        /// </summary>
        public Byte getByte(int tmp)
        {
            switch (tmp)
            {
                case 0:
                    return 0;
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 3;
                case 4:
                    return 4;
                default:
                    return 4;
            }
        }    

        /// <summary>
        /// Opens five new default-sized windows filled with red, blue, green, purple and yellow.
        /// Each click opens another five, and the form keeps no reference to them.
        /// </summary>
        private void colorFields_Click(object sender, EventArgs e)
        {
            Form redForm = new Form();
            redForm.BackColor = Color.Red;
            redForm.Show();

            Form blueForm = new Form();
            blueForm.BackColor = Color.Blue;
            blueForm.Show();

            Form greenForm = new Form();
            greenForm.BackColor = Color.Green;
            greenForm.Show();

            Form purpleForm = new Form();
            purpleForm.BackColor = Color.Purple;
            purpleForm.Show();

            Form yellowForm = new Form();
            yellowForm.BackColor = Color.Yellow;
            yellowForm.Show();
        }

    }
}
