using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsFormsApplication1;

namespace WinDF10CH
{
    public static class Program
    {
        /// <summary>
        /// The main window; getColor reads its format and lastImageCount.
        /// </summary>
        public static DummyPanel dummyPanel;

        [STAThread]
        public static void Main()
        {
            dummyPanel = new DummyPanel();
            Application.Run(dummyPanel);
        }

        /// <summary>
        /// Copies the primary screen, or its centred 16:9 band when the format is "169", and fills every
        /// element with the mean colour of its part of the strip, one tenth of the picture deep, along
        /// that edge. The top colours are mixed with lastImageCount parts of oldTop, which keeps the result.
        /// </summary>
        public static void getColor(ref Color[] top, ref Color[] left, ref Color[] right, ref Color[] bottom, ref Color[] oldTop)
        {
            Size screenSize = SystemInformation.PrimaryMonitorSize;
            int width = screenSize.Width;
            int height = screenSize.Height;
            if (dummyPanel.format == "169")
            {
                height = width * 9 / 16;
            }
            Bitmap image = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.CopyFromScreen(0, (screenSize.Height - height) / 2, 0, 0, image.Size);
            }
            int depthX = width / 10;
            int depthY = height / 10;
            int n = dummyPanel.lastImageCount;
            for (int i = 0; i < top.Length; i++)
            {
                Color color = meanColor(image, new Rectangle(i * width / top.Length, 0, width / top.Length, depthY));
                top[i] = Color.FromArgb((oldTop[i].R * n + color.R) / (n + 1), (oldTop[i].G * n + color.G) / (n + 1), (oldTop[i].B * n + color.B) / (n + 1));
                oldTop[i] = top[i];
            }
            for (int i = 0; i < bottom.Length; i++)
            {
                bottom[i] = meanColor(image, new Rectangle(i * width / bottom.Length, height - depthY, width / bottom.Length, depthY));
            }
            for (int i = 0; i < left.Length; i++)
            {
                left[i] = meanColor(image, new Rectangle(0, i * height / left.Length, depthX, height / left.Length));
            }
            for (int i = 0; i < right.Length; i++)
            {
                right[i] = meanColor(image, new Rectangle(width - depthX, i * height / right.Length, depthX, height / right.Length));
            }
            image.Dispose();
        }

        /// <summary>
        /// The mean colour of a grid of at most 16 x 16 pixels spread over the area.
        /// </summary>
        private static Color meanColor(Bitmap image, Rectangle area)
        {
            int stepX = Math.Max(1, area.Width / 16);
            int stepY = Math.Max(1, area.Height / 16);
            int r = 0, g = 0, b = 0, count = 0;
            for (int y = area.Top; y < area.Bottom; y += stepY)
            {
                for (int x = area.Left; x < area.Right; x += stepX)
                {
                    Color pixel = image.GetPixel(x, y);
                    r += pixel.R;
                    g += pixel.G;
                    b += pixel.B;
                    count++;
                }
            }
            return Color.FromArgb(r / count, g / count, b / count);
        }
    }
}
