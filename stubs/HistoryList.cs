// Stand-in for the wyDay.Controls HistoryList control: the start page's column with a heading
// (its Text), the New and Open project buttons, and below them the recently used projects, newest
// first, one HistoryItem each. A click on a recent project raises HistoryClicked. The list given to
// IntitalizeHistory is the one changed by AddHistory and RemoveHistory (the settings save it).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public delegate void SelectHandler(object sender, ProjectHistory project);

    public class HistoryList : Panel
    {
        const int Edge = 12;
        const int Gap = 6;
        const string RecentCaption = "Recent projects";

        List<ProjectHistory> history = new List<ProjectHistory>();
        readonly List<HistoryItem> items = new List<HistoryItem>();

        HistoryItem newProjectButton;
        HistoryItem openProjectButton;
        int recentCaptionTop = -1;
        bool laying;

        public event SelectHandler HistoryClicked;

        public HistoryList(IContainer container)
        {
            container.Add(this);

            AutoScroll = true;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public HistoryItem NewProjectButton
        {
            get { return newProjectButton; }
            set
            {
                newProjectButton = value;
                PerformLayout();
            }
        }

        public HistoryItem OpenProjectButton
        {
            get { return openProjectButton; }
            set
            {
                openProjectButton = value;
                PerformLayout();
            }
        }

        /// <summary>The image shown on each recent project.</summary>
        public Image ProjectImage { get; set; }

        /// <summary>Lists the given projects; the list is kept and changed by AddHistory and RemoveHistory.</summary>
        public void IntitalizeHistory(List<ProjectHistory> projects)
        {
            history = projects;
            Rebuild();
        }

        /// <summary>Puts the project at the top of the list (moving it there if it is listed already).</summary>
        public void AddHistory(string title, string path, DateTime dateModified)
        {
            history.RemoveAll(p => string.Equals(p.FullDirectory, path, StringComparison.OrdinalIgnoreCase));
            history.Insert(0, new ProjectHistory(title) { FullDirectory = path, DateModified = dateModified });
            Rebuild();
        }

        /// <summary>Puts a project that was just saved at the top of the list.</summary>
        public void AddHistory(string title, string path)
        {
            AddHistory(title, path, DateTime.Now);
        }

        public void RemoveHistory(string path)
        {
            if (history.RemoveAll(p => string.Equals(p.FullDirectory, path, StringComparison.OrdinalIgnoreCase)) > 0)
                Rebuild();
        }

        void Rebuild()
        {
            SuspendLayout();

            foreach (HistoryItem item in items)
            {
                Controls.Remove(item);
                item.Dispose();
            }

            items.Clear();

            foreach (ProjectHistory project in history)
            {
                HistoryItem item = new HistoryItem
                                       {
                                           TitleText = project.Title,
                                           Text = project.FullDirectory,
                                           FileName = project.FullDirectory,
                                           DateModified = project.DateModified,
                                           Image = ProjectImage,
                                           Font = newProjectButton != null ? newProjectButton.Font : Font,
                                           MinimumSize = new Size(0, 40),
                                           Tag = project
                                       };

                item.Click += item_Click;
                items.Add(item);
                Controls.Add(item);
            }

            ResumeLayout(true);
        }

        void item_Click(object sender, EventArgs e)
        {
            if (HistoryClicked != null)
                HistoryClicked(this, (ProjectHistory)((HistoryItem)sender).Tag);
        }

        int HeadingHeight
        {
            get { return string.IsNullOrEmpty(Text) ? Edge : Edge + Font.Height + Edge; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            PerformLayout();
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // setting the scroll size lays out again; once is enough
            if (laying)
                return;

            laying = true;

            int width = ClientSize.Width - 2 * Edge;
            int y = HeadingHeight;

            foreach (HistoryItem button in new[] { newProjectButton, openProjectButton })
            {
                if (button == null || button.Parent != this)
                    continue;

                button.SetBounds(Edge, AutoScrollPosition.Y + y, width, button.HeightFor(width));
                y += button.Height + Gap;
            }

            recentCaptionTop = -1;

            if (items.Count > 0)
            {
                recentCaptionTop = y + Gap;
                y = recentCaptionTop + Font.Height + Gap;
            }

            foreach (HistoryItem item in items)
            {
                item.SetBounds(Edge, AutoScrollPosition.Y + y, width, item.HeightFor(width));
                y += item.Height + Gap;
            }

            AutoScrollMinSize = new Size(0, y + Edge);

            base.OnLayout(levent);
            laying = false;
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int scroll = AutoScrollPosition.Y;

            if (!string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(e.Graphics, Text, Font, new Point(Edge, scroll + Edge), SystemColors.ControlText, TextFormatFlags.NoPrefix);

            if (recentCaptionTop != -1)
            {
                int y = scroll + recentCaptionTop;
                TextRenderer.DrawText(e.Graphics, RecentCaption, Font, new Point(Edge, y), SystemColors.GrayText, TextFormatFlags.NoPrefix);
                e.Graphics.DrawLine(SystemPens.ControlLight, Edge, y + Font.Height + 1, ClientSize.Width - Edge, y + Font.Height + 1);
            }
        }
    }
}
