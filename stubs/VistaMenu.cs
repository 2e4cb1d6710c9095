// Stand-in for the wyDay.Controls VistaMenu component, which puts images on the items of classic
// menus (MainMenu, ContextMenu). SetImage makes the item owner-drawn and this component draws it:
// the image in the left margin, then the caption and the shortcut keys.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class VistaMenu : Component, ISupportInitialize
    {
        const int ImageSize = 16;
        const int Pad = 3;
        const int ShortcutGap = 24;

        readonly Dictionary<MenuItem, Image> images = new Dictionary<MenuItem, Image>();

        public VistaMenu(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>The form whose menus this component draws.</summary>
        public ContainerControl ContainerControl { get; set; }

        public void SetImage(MenuItem item, Image image)
        {
            if (!images.ContainsKey(item))
            {
                item.OwnerDraw = true;
                item.MeasureItem += item_MeasureItem;
                item.DrawItem += item_DrawItem;
            }

            images[item] = image;
        }

        static Font MenuFont
        {
            get { return SystemInformation.MenuFont; }
        }

        static string ShortcutText(MenuItem item)
        {
            if (!item.ShowShortcut || item.Shortcut == Shortcut.None)
                return null;

            return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)item.Shortcut);
        }

        void item_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            Size text = TextRenderer.MeasureText(item.Text, MenuFont);
            string shortcut = ShortcutText(item);

            e.ItemWidth = Pad + ImageSize + 2 * Pad + text.Width + Pad;

            if (shortcut != null)
                e.ItemWidth += ShortcutGap + TextRenderer.MeasureText(shortcut, MenuFont).Width;

            e.ItemHeight = Math.Max(ImageSize, text.Height) + 2 * Pad;
        }

        void item_DrawItem(object sender, DrawItemEventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            Rectangle r = e.Bounds;
            bool selected = (e.State & DrawItemState.Selected) != 0;

            e.Graphics.FillRectangle(selected && item.Enabled ? SystemBrushes.Highlight : SystemBrushes.Menu, r);

            Image image;
            if (images.TryGetValue(item, out image) && image != null)
            {
                Rectangle imageBounds = new Rectangle(r.Left + Pad, r.Top + (r.Height - ImageSize) / 2, ImageSize, ImageSize);

                if (item.Enabled)
                    e.Graphics.DrawImage(image, imageBounds);
                else
                    ControlPaint.DrawImageDisabled(e.Graphics, image, imageBounds.Left, imageBounds.Top, SystemColors.Menu);
            }

            Color color = !item.Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : SystemColors.MenuText;
            Rectangle textBounds = new Rectangle(r.Left + Pad + ImageSize + 2 * Pad, r.Top, r.Width - (ImageSize + 4 * Pad), r.Height);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;

            // "&" marks the access key, which is underlined only while keyboard cues are shown
            if ((e.State & DrawItemState.NoAccelerator) != 0)
                flags |= TextFormatFlags.HidePrefix;

            TextRenderer.DrawText(e.Graphics, item.Text, MenuFont, textBounds, color, flags);

            string shortcut = ShortcutText(item);
            if (shortcut != null)
                TextRenderer.DrawText(e.Graphics, shortcut, MenuFont, textBounds, color, flags | TextFormatFlags.Right);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (MenuItem item in images.Keys)
                {
                    item.MeasureItem -= item_MeasureItem;
                    item.DrawItem -= item_DrawItem;
                }

                images.Clear();
            }

            base.Dispose(disposing);
        }
    }
}
