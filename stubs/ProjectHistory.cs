// Stand-in for the wyDay.Controls ProjectHistory data class: one entry of the recent-projects list
// (the project's title, its file and when it was last modified), kept in the settings.
using System;

namespace wyDay.Controls
{
    public class ProjectHistory
    {
        public string Title;
        public string FullDirectory;
        public DateTime DateModified;

        public ProjectHistory(string title)
        {
            Title = title;
        }
    }
}
