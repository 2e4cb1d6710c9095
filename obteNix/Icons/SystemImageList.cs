using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace obteNix.Icons
{
    /// <summary>
    /// The icons the file, registry and upload views show for paths. There is no shell to ask
    /// for each file's own icon here, so the list holds a folder icon and a file icon, drawn once.
    /// </summary>
    public class SystemImageList
    {
        const int FolderIcon = 0;
        const int FileIcon = 1;

        public readonly ImageList ImageList;

        public SystemImageList(SystemImageListSize size)
        {
            // SmallIcons is the only size there is.
            ImageList = new ImageList {ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit};

            ImageList.Images.Add(DrawFolder(ImageList.ImageSize));
            ImageList.Images.Add(DrawFile(ImageList.ImageSize));
        }

        /// <summary>
        /// The icon of a path: the folder icon for an existing directory, otherwise the file icon
        /// (the path need not exist, e.g. ".reg").
        /// </summary>
        public int IconIndex(string path)
        {
            return IconIndex(path, Directory.Exists(path));
        }

        public int IconIndex(string path, bool isFolder)
        {
            return isFolder ? FolderIcon : FileIcon;
        }

        static Bitmap DrawFolder(Size size)
        {
            Bitmap bmp = new Bitmap(size.Width, size.Height);

            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush tab = new SolidBrush(Color.FromArgb(224, 176, 64)))
            using (Brush body = new SolidBrush(Color.FromArgb(248, 208, 96)))
            using (Pen edge = new Pen(Color.FromArgb(176, 128, 32)))
            {
                g.SmoothingMode = SmoothingMode.None;

                g.FillRectangle(tab, 1, 2, 6, 3);
                g.DrawRectangle(edge, 1, 2, 6, 3);
                g.FillRectangle(body, 1, 4, 14, 10);
                g.DrawRectangle(edge, 1, 4, 14, 10);
            }

            return bmp;
        }

        static Bitmap DrawFile(Size size)
        {
            Bitmap bmp = new Bitmap(size.Width, size.Height);

            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen edge = new Pen(Color.FromArgb(128, 128, 128)))
            using (Pen lines = new Pen(Color.FromArgb(176, 176, 176)))
            {
                g.SmoothingMode = SmoothingMode.None;

                g.FillRectangle(Brushes.White, 3, 1, 10, 14);
                g.DrawRectangle(edge, 3, 1, 10, 14);

                for (int y = 4; y <= 12; y += 2)
                    g.DrawLine(lines, 5, y, 11, y);
            }

            return bmp;
        }
    }
}
