using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace wyUpdate.Common
{
    /// <summary>
    /// Previews one page of the client updater with a theme on it. BackImage is a picture of the
    /// page; it fills the control, and the theme's image (OverlayImageFilename) is drawn on it at
    /// the same scale, along the top edge: at the left, at the right, or stretched across.
    /// A preview with OverlayText is a header page: the header text picture is drawn in
    /// HeaderTextColor beside (or, with Fill, OverlayTextOffset pixels into) the top image, and a
    /// divider line runs under the header unless HideHeaderDivider is set.
    /// </summary>
    public class OverlayPreview : Control
    {
        Image m_BackImage;
        Image m_OverlayText;
        Image overlayImage;
        string m_OverlayImageFilename;
        ImageAlign m_OverlayImageAlign = ImageAlign.Left;
        int m_OverlayTextOffset = -1;
        string m_HeaderTextColor = "Black";
        bool m_HideHeaderDivider;

        public OverlayPreview(IContainer container)
        {
            container.Add(this);

            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Image BackImage
        {
            get { return m_BackImage; }
            set { m_BackImage = value; Invalidate(); }
        }

        public Image OverlayText
        {
            get { return m_OverlayText; }
            set { m_OverlayText = value; Invalidate(); }
        }

        /// <summary>
        /// The theme image shown on the page; null, or a file that cannot be read as an image,
        /// shows none.
        /// </summary>
        public string OverlayImageFilename
        {
            get { return m_OverlayImageFilename; }
            set
            {
                m_OverlayImageFilename = value;

                if (overlayImage != null)
                {
                    overlayImage.Dispose();
                    overlayImage = null;
                }

                if (!string.IsNullOrEmpty(value) && File.Exists(value))
                {
                    try
                    {
                        // copied, so the file is not kept open while it is shown
                        using (Image fromFile = Image.FromFile(value))
                            overlayImage = new Bitmap(fromFile);
                    }
                    catch (OutOfMemoryException) { } // GDI+ reports a file it cannot read this way
                }

                Invalidate();
            }
        }

        public ImageAlign OverlayImageAlign
        {
            get { return m_OverlayImageAlign; }
            set { m_OverlayImageAlign = value; Invalidate(); }
        }

        /// <summary>
        /// Where the header text starts over a Fill top image, in page pixels; -1 for the
        /// left edge.
        /// </summary>
        public int OverlayTextOffset
        {
            get { return m_OverlayTextOffset; }
            set { m_OverlayTextOffset = value; Invalidate(); }
        }

        /// <summary>
        /// A color name, e.g. "Black" or "White"; an unknown name draws black.
        /// </summary>
        public string HeaderTextColor
        {
            get { return m_HeaderTextColor; }
            set { m_HeaderTextColor = value; Invalidate(); }
        }

        public bool HideHeaderDivider
        {
            get { return m_HideHeaderDivider; }
            set { m_HideHeaderDivider = value; Invalidate(); }
        }

        /// <summary>
        /// Takes the theme off the page: no theme image, left aligned, default text offset,
        /// black text, divider shown.
        /// </summary>
        public void Reset()
        {
            OverlayImageFilename = null;
            m_OverlayImageAlign = ImageAlign.Left;
            m_OverlayTextOffset = -1;
            m_HeaderTextColor = "Black";
            m_HideHeaderDivider = false;

            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.Clear(BackColor);

            // page pixels to control pixels
            float scale = 1F;

            if (m_BackImage != null)
            {
                scale = (float)ClientSize.Width / m_BackImage.Width;
                g.DrawImage(m_BackImage, 0, 0, ClientSize.Width, m_BackImage.Height * scale);
            }

            float headerHeight = 0;
            float imageRight = 0;

            if (overlayImage != null)
            {
                float width = overlayImage.Width * scale;
                float height = overlayImage.Height * scale;
                float left = 0;

                if (m_OverlayImageAlign == ImageAlign.Fill)
                    width = ClientSize.Width;
                else if (m_OverlayImageAlign == ImageAlign.Right)
                    left = ClientSize.Width - width;

                g.DrawImage(overlayImage, left, 0, width, height);

                headerHeight = height;

                if (m_OverlayImageAlign == ImageAlign.Left)
                    imageRight = width;
            }

            if (m_OverlayText != null)
            {
                float textWidth = m_OverlayText.Width * scale;
                float textHeight = m_OverlayText.Height * scale;

                float textLeft = m_OverlayImageAlign == ImageAlign.Fill
                                     ? Math.Max(m_OverlayTextOffset, 0) * scale
                                     : imageRight;

                float textTop = Math.Max((headerHeight - textHeight) / 2, 0);

                DrawTinted(g, m_OverlayText, new RectangleF(textLeft, textTop, textWidth, textHeight), TextColor());

                headerHeight = Math.Max(headerHeight, textHeight);

                if (!m_HideHeaderDivider)
                    g.DrawLine(SystemPens.ControlDark, 0, headerHeight, ClientSize.Width, headerHeight);
            }

            base.OnPaint(e);
        }

        Color TextColor()
        {
            Color color = string.IsNullOrEmpty(m_HeaderTextColor) ? Color.Empty : Color.FromName(m_HeaderTextColor);

            return color.IsKnownColor ? color : Color.Black;
        }

        /// <summary>
        /// Draws the picture with every pixel in the given color, keeping its transparency.
        /// </summary>
        static void DrawTinted(Graphics g, Image image, RectangleF dest, Color color)
        {
            ColorMatrix matrix = new ColorMatrix(new[]
                                                     {
                                                         new float[] {0, 0, 0, 0, 0},
                                                         new float[] {0, 0, 0, 0, 0},
                                                         new float[] {0, 0, 0, 0, 0},
                                                         new float[] {0, 0, 0, 1, 0},
                                                         new[] {color.R / 255F, color.G / 255F, color.B / 255F, 0, 1}
                                                     });

            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);

                g.DrawImage(image, Rectangle.Round(dest), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && overlayImage != null)
            {
                overlayImage.Dispose();
                overlayImage = null;
            }

            base.Dispose(disposing);
        }
    }
}
