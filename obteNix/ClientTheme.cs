namespace obteNix
{
    /// <summary>
    /// Merge overlays another theme onto this one.
    /// </summary>
    public class ClientTheme
    {
        /// <summary>
        /// Name of the theme.
        /// </summary>
        public string Name;

        /// <summary>
        /// Filename of side image
        /// </summary>
        public string SideFilename;

        /// <summary>
        /// Filename of top image
        /// </summary>
        public string TopFilename;

        /// <summary>
        /// Align of side image
        /// </summary>
        public wyUpdate.Common.ImageAlign Align;

        /// <summary>
        /// Text indent
        /// </summary>
        public int TextIndent;

        /// <summary>
        /// Color text
        /// </summary>
        public string TextColor;

        /// <summary>
        /// Display header divider or not
        /// </summary>
        public bool HideHeaderDivider;

        /// <summary>
        ///  for wyUpdate user icons and images
        /// </summary>
        public bool UserTheme;

        public string OverridesName;

        /// <summary>
        /// The template object to merge
        /// </summary>
        /// <param name="newTempl"></param>
        public void Merge(ClientTheme newTempl)
        {
            // Name and OverridesName are always replaced, even with null or empty values; newTempl
            // itself must not be null.
            Name = newTempl.Name;
            OverridesName = newTempl.OverridesName;

            // An empty or null side filename leaves the current side image in place.
            if (!string.IsNullOrEmpty(newTempl.SideFilename))
            {
                SideFilename = newTempl.SideFilename;
            }

            // Align, TextIndent, TextColor and HideHeaderDivider are copied only together with a
            // non-empty TopFilename, so a theme without a top image keeps all four of the current
            // values, even if it sets them.
            if (!string.IsNullOrEmpty(newTempl.TopFilename))
            {
                TopFilename = newTempl.TopFilename;
                Align = newTempl.Align;
                TextIndent = newTempl.TextIndent;
                TextColor = newTempl.TextColor;
                HideHeaderDivider = newTempl.HideHeaderDivider;
            }
        }
    }

    public class LanguageInfo
    {
        /// <summary>
        /// The language in English.
        /// </summary>
        public string EnglishName;

        /// <summary>
        /// The language in its native form. <see cref="EnglishName"/>
        /// </summary>
        public string NativeName;

        /// <summary>
        /// The culture corresponding to the language.
        /// </summary>
        public string Culture;

        /// <summary>
        /// For the listview
        /// </summary>
        public System.Windows.Forms.ListViewItem ListViewItem;

        /// <summary>
        /// The location of the file on the hard drive. Used to know if the file is already on the hard drive.
        /// </summary>
        public string FileLocation;

        /// <summary>
        /// Is this a custom langauge file
        /// </summary>
        public bool IsCustom;

        public LanguageInfo()
        {
        }

        /// <summary>
        /// Constructor used when you know where the language file is located.
        /// </summary>
        /// <param name="loc">The place where the language file is located.</param>
        public LanguageInfo(string loc)
        {
            // loc is stored without checks and may be null.
            this.FileLocation = loc;
        }
    }
}
