/*
 * Holds the editor's user settings and keeps them in three stores: a tagged binary settings file,
 * an XML file of image themes, and static lookups of built-in and user language files.
 * SaveSettings writes the binary file, tag by tag, that LoadSettingsFile reads back, and it
 * rewrites the template XML only when AddTheme, EditTheme or RemoveTheme has set templatesChanged.
 * LoadImageTemplates reads the installed templates, merges the user templates that override them,
 * appends the rest and then makes their image paths absolute. LoadLanguages seeds the English
 * entry and fills the static culture table that the other static language methods keep in step
 * with CustomLanguages. The language lists and table are static, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.Xml;
using System.Net;
using System.IO;
using System.Windows.Forms;
using wyUpdate.Common;

namespace obteNix
{
    /// <summary>
    /// Settings state lives in public fields that the load methods overwrite and the save methods
    /// read; a field missing from the file keeps its initializer value.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Default size kept when the settings file has no 0x03/0x04 fields, for example on first
        /// run.
        /// </summary>
        public Size WindowSize = new Size(705, 560);

        /// <summary>
        /// Backing field that LoadSettingsFile writes directly, so loading a position sets
        /// WindowPositionSet itself rather than through the property.
        /// </summary>
        private Point m_WindowPosition;
        /// <summary>
        /// Assigning through this property also sets WindowPositionSet, which is what makes
        /// SaveSettings write tags 0x01 and 0x02.
        /// </summary>
        public Point WindowPosition
        {
            get{ return m_WindowPosition; }
            set
            {
                m_WindowPosition = value;
                WindowPositionSet = true;
            }
        }

        /// <summary>
        /// Stays false until a position is assigned or tag 0x01 is loaded; while false,
        /// SaveSettings writes no position fields.
        /// </summary>
        public bool WindowPositionSet;
        public FormWindowState WindowState;
        /// <summary>
        /// Filled in file order by the 0x41/0x42/0x43 fields in LoadSettingsFile and written back
        /// in list order by SaveSettings.
        /// </summary>
        public List<wyDay.Controls.ProjectHistory> History = new List<wyDay.Controls.ProjectHistory>();

        /// <summary>
        /// Gets/Sets the the image theme at index "indexnumber"
        /// </summary>
        public ClientTheme this[int indexnumber]
        {
            get
            {
                return ImageThemes[indexnumber];
            }
            set
            {
                ImageThemes[indexnumber] = value;
            }
        }

        /// <summary>
        /// Set by AddTheme, a changing EditTheme and a successful RemoveTheme; SaveSettings skips
        /// the template XML entirely while it is false.
        /// </summary>
        bool templatesChanged;

        /// <summary>
        /// Returns false for a null name, for a name that is empty once trimmed, or for a
        /// duplicate; the trim of Name and OverridesName is applied to the passed object even when
        /// it is then rejected.
        /// </summary>
        public bool AddTheme(ClientTheme imgTemp)
        {
            if (imgTemp.Name != null)
                imgTemp.Name = imgTemp.Name.Trim();
            else
                return false;

            // A name such as "   " trims to "" and is refused here.
            if (imgTemp.Name == "")
                return false;

            imgTemp.UserTheme = true;

            // New themes are always marked as user themes so that WriteTemplateFile includes them.
            if(imgTemp.OverridesName != null)
                imgTemp.OverridesName = imgTemp.OverridesName.Trim();

            //return false if theme with given name already exists
            foreach (ClientTheme theme in ImageThemes)
            {
                // Case-insensitive, so adding "blue" fails when "Blue" already exists.
                if (string.Compare(imgTemp.Name, theme.Name, true) == 0)
                    return false;
            }

            // Appended at the end, so the indexes of existing themes stay the same.
            ImageThemes.Add(imgTemp);
            templatesChanged = true;
            return true;
        }

        /// <summary>
        /// Replaces the theme at index only if one of the seven compared fields differs;
        /// OverridesName and UserTheme are not compared, and an unchanged theme leaves the list and
        /// templatesChanged untouched.
        /// </summary>
        public void EditTheme(ClientTheme changedTempl, int index)
        {
            //see if it actually changed
            if (changedTempl.Name != ImageThemes[index].Name ||
                changedTempl.TopFilename != ImageThemes[index].TopFilename ||
                changedTempl.TextIndent != ImageThemes[index].TextIndent ||
                changedTempl.Align != ImageThemes[index].Align ||
                changedTempl.TextColor != ImageThemes[index].TextColor ||
                changedTempl.SideFilename != ImageThemes[index].SideFilename ||
                changedTempl.HideHeaderDivider != ImageThemes[index].HideHeaderDivider)
            {
                // Marks the templates dirty so SaveSettings rewrites the user template XML.
                templatesChanged = true;

                //if the theme isn't a new user theme, it overrides a previous theme
                if (!ImageThemes[index].UserTheme)
                {
                    // A built-in theme is recorded by the name it first had: editing built-in
                    // "Blue" into "Navy" gives OverridesName "Blue", and a later edit into "Sky"
                    // carries "Blue" forward from the stored copy, so LoadImageTemplates can still
                    // merge it into "Blue".
                    if (string.IsNullOrEmpty(ImageThemes[index].OverridesName))
                        changedTempl.OverridesName = ImageThemes[index].Name;
                    else
                        changedTempl.OverridesName = ImageThemes[index].OverridesName;
                }
                else // if it IS a new theme, it isn't an override
                    changedTempl.UserTheme = true;

                //change it
                ImageThemes[index] = changedTempl;
            }
        }

        /// <summary>
        /// Out-of-range indexes are ignored and leave templatesChanged unset.
        /// </summary>
        public void RemoveTheme(int index)
        {
            if (index < 0 || index >= ImageThemes.Count)
                return;

            ImageThemes.RemoveAt(index);
            templatesChanged = true;
        }
        /// <summary>
        /// Returns the index of the first theme whose trimmed name matches case-insensitively;
        /// null, empty or unknown names all give 0, so callers cannot tell "not found" from a match
        /// at index 0.
        /// </summary>
        public int FindTheme(string ThemeName)
        {
            // Returns 0 instead of -1 so the result can always be used as an index when the list
            // is not empty.
            if (string.IsNullOrEmpty(ThemeName))
                return 0;

            ThemeName = ThemeName.Trim();

            //find the theme, returning its index
            for (int i = 0; i < ImageThemes.Count; i ++)
            {
                // Both sides are trimmed, so " blue " finds "Blue".
                if (string.Compare(ImageThemes[i].Name.Trim(), ThemeName, true) == 0)
                    return i;
            }

            //will return the first theme if the theme wasn't found
            return 0;
        }
        /// <summary>
        /// No range check; an invalid index throws from the List indexer.
        /// </summary>
        public string GetThemeName(int index)
        {
            return ImageThemes[index].Name;
        }
        /// <summary>
        /// Languages installed with the program; filled by LoadLanguages, with English always
        /// first.
        /// </summary>
        static public List<LanguageInfo> BuiltInLanguages = new List<LanguageInfo>();
        static public List<LanguageInfo> CustomLanguages = new List<LanguageInfo>();
        static public LanguageInfo EnglishLanguage;
        //language culture is the key, the list<LanguageInfo> are all the translations for that culture
        static private readonly Hashtable Cultures = new Hashtable();

        /// <summary>
        /// User languages are searched before built-in ones, so a user file with the same
        /// EnglishName shadows the built-in entry; the comparison is ordinal and case-sensitive.
        /// </summary>
        static public LanguageInfo FindLanguage(string EnglishName)
        {
            foreach (LanguageInfo item in CustomLanguages)
            {
                if (item.EnglishName == EnglishName)
                    return item;
            }

            foreach (LanguageInfo item in BuiltInLanguages)
            {
                if (item.EnglishName == EnglishName)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Finds a language using a culture
        /// </summary>
        /// <param name="culture">Culture of language wanted</param>
        /// <param name="isCustom">Is the language the wanted one a user language or a built in one</param>
        /// <returns>The LanguageInfo object else null</returns>
        static public LanguageInfo FindLanguageCulture(string culture, bool isCustom)
        {
            // Keys are stored lowercased, so "en-US" and "EN-us" look up the same list; the first
            // entry whose IsCustom matches is returned.
            List<LanguageInfo> languages = (List<LanguageInfo>)Cultures[culture.ToLower()];

            if (languages != null)
            {
                foreach (LanguageInfo language in languages)
                {
                    // When several user files share one culture, the one added first wins.
                    if (language.IsCustom == isCustom)
                        return language;
                }
            }

            return null;
        }

        /// <summary>
        /// Instance method that changes the static language lists; a file lacking any of LangEn,
        /// Lang or Culture either throws or returns null, depending on throwException.
        /// </summary>
        public LanguageInfo AddLanguage(string xmlLocation, bool throwException)
        {
            LanguageInfo langInfo = ReadLanguageInfo(xmlLocation);

            //a language need a name, the English name, and the culture
            if (langInfo == null)
            {
                if(throwException)
                    throw new Exception("Language needs a name, the English name, and the culture");

                return null;
            }

            // A culture read as an empty string still passes ReadLanguageInfo; such a language
            // goes into CustomLanguages but into no culture list, so FindLanguageCulture and
            // DeselectConflicts never see it.
            if (!string.IsNullOrEmpty(langInfo.Culture))
            {
                // A user language whose culture matches a built-in one joins that list, which is
                // how DeselectConflicts finds it.
                List<LanguageInfo> languages = (List<LanguageInfo>)Cultures[langInfo.Culture.ToLower()];

                //hashtable has the language, add to it
                if (languages != null)
                {
                    languages.Add(langInfo);
                }
                else //hashtable doesn't have the language, add it
                {
                    languages = new List<LanguageInfo>();
                    languages.Add(langInfo);

                    // The key is lowercased on every insert and lookup, which keeps one list per
                    // culture regardless of case.
                    Cultures.Add(langInfo.Culture.ToLower(), languages);
                }
            }

            // Languages added through this path are always user languages, even when the file came
            // from elsewhere.
            langInfo.IsCustom = true;
            CustomLanguages.Add(langInfo);

            return langInfo;
        }
        /// <summary>
        /// Undoes AddLanguage: removes the entry from its culture list, drops the key when the list
        /// empties, deletes the file at FileLocation and removes it from CustomLanguages.
        /// </summary>
        static public void DeleteLanguage(LanguageInfo langInfo)
        {
            //remove from hashtable
            if (!string.IsNullOrEmpty(langInfo.Culture))
            {
                List<LanguageInfo> languages = (List<LanguageInfo>)Cultures[langInfo.Culture.ToLower()];

                //hashtable has the language, remove it
                if (languages != null)
                {
                    // Dropping the empty list means a later FindLanguageCulture for that culture
                    // returns null instead of scanning an empty list.
                    languages.Remove(langInfo);

                    // The key is lowercased here as well, so it matches the key AddLanguage or
                    // ChangeCulture created.
                    if (languages.Count == 0)
                        Cultures.Remove(langInfo.Culture.ToLower());
                }
            }

            // Any error deleting the file, such as a missing file or a locked one, is ignored so
            // the in-memory removal still happens.
            try
            {
                File.Delete(langInfo.FileLocation);
            }
            catch { }

            CustomLanguages.Remove(langInfo);
        }
        /// <summary>
        /// Unchecks the list-view item of every other language that shares langInfo's culture,
        /// leaving at most this one checked among them; a language without a culture is left alone.
        /// </summary>
        static public void DeselectConflicts(LanguageInfo langInfo)
        {
            if(string.IsNullOrEmpty(langInfo.Culture))
                return;

            List<LanguageInfo> languages = (List<LanguageInfo>)Cultures[langInfo.Culture.ToLower()];

            //uncheck the other languages with the same culture
            if(languages != null)
            {
                foreach (LanguageInfo language in languages)
                {
                    // Every other member of the list is unchecked whether or not it was checked.
                    if (language != langInfo)
                        language.ListViewItem.Checked = false;
                }
            }
        }
        /// <summary>
        /// Moves langInfo from its current culture list to newCulture's list; it looks up the old
        /// list through langInfo.Culture and never writes newCulture into that property, so Culture
        /// must still hold the old value when this runs.
        /// </summary>
        static public void ChangeCulture(LanguageInfo langInfo, string newCulture)
        {
            //remove from hashtable
            if (!string.IsNullOrEmpty(langInfo.Culture))
            {
                // Same removal as DeleteLanguage, including dropping the key once its list is
                // empty.
                List<LanguageInfo> languages = (List<LanguageInfo>)Cultures[langInfo.Culture.ToLower()];

                //hashtable has the language, remove it
                if (languages != null)
                {
                    languages.Remove(langInfo);

                    if (languages.Count == 0)
                        Cultures.Remove(langInfo.Culture.ToLower());
                }
            }

            //add to hashtable
            List<LanguageInfo> languages2 = (List<LanguageInfo>)Cultures[newCulture.ToLower()];

            //hashtable has the language, add to it
            if (languages2 != null)
            {
                // Joining an existing list puts it alongside the other languages of that culture.
                languages2.Add(langInfo);
            }
            else //hashtable doesn't have the language, add it
            {
                languages2 = new List<LanguageInfo>();
                languages2.Add(langInfo);

                Cultures.Add(newCulture.ToLower(), languages2);
            }

            //if the language is checked, uncheck the others with the new culture
            if (langInfo.ListViewItem.Checked)
            {
                // Keeps the one-checked-per-culture rule after the move; if langInfo is unchecked,
                // the others keep their state.
                foreach (LanguageInfo language in languages2)
                {
                    if (language != langInfo)
                        language.ListViewItem.Checked = false;
                }
            }
        }

        /// <summary>
        /// Writes the template XML (only when changed) and then rewrites the binary settings file
        /// from scratch; each field goes out as a one-byte tag that LoadSettingsFile switches on.
        /// </summary>
        public void SaveSettings()
        {
            // Templates are written before the folder check below, and a failure here is swallowed
            // so the binary settings are still saved.
            if (templatesChanged)
            {
                //save theme templates
                string templPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "wyUpdate\\ImageTemplates.xml");

                // Only user and overriding themes are written; see WriteTemplateFile.
                try
                {
                    using (XmlTextWriter writer = new XmlTextWriter(templPath, null))
                    {
                        WriteTemplateFile(writer, ImageThemes);
                    }
                }
                catch { }
            }

            //save all settings
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // Creates the per-user folder under ApplicationData if it is missing, so the
            // FileStream below can create the file.
            if (!Directory.Exists(dir + "\\" + "wyUpdate"))
                Directory.CreateDirectory(dir + "\\" + "wyUpdate");

            string file = dir + "\\" + "wyUpdate\\settings.bin";
            // FileMode.Create truncates an existing file, so any field that is not written again
            // is gone after a save.
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                //write the header of the settings file
                WriteFiles.WriteHeader(fs, "IUSTFV2");
                //save window position
                if (WindowPositionSet)
                {
                    // Omitted when no position was ever set, so loading leaves WindowPositionSet
                    // false.
                    WriteFiles.WriteInt(fs, 0x01, m_WindowPosition.X);
                    WriteFiles.WriteInt(fs, 0x02, m_WindowPosition.Y);
                }

                //save last window size
                WriteFiles.WriteInt(fs, 0x03, WindowSize.Width);
                WriteFiles.WriteInt(fs, 0x04, WindowSize.Height);

                //save window state
                switch (WindowState)
                {
                    // State is stored as 2, 1 or 0, the same mapping that tag 0x05 decodes in
                    // LoadSettingsFile.
                    case FormWindowState.Maximized:
                        WriteFiles.WriteInt(fs, 0x05, 2);
                        break;
                    case FormWindowState.Minimized:
                        WriteFiles.WriteInt(fs, 0x05, 1);
                        break;
                    case FormWindowState.Normal:
                        WriteFiles.WriteInt(fs, 0x05, 0);
                        break;
                }

                //save last toolbox collapsed
                WriteFiles.WriteBool(fs, 0x06, DesignerToolboxCollapsed);

                //save proxy info
                WriteFiles.WriteInt(fs, 0x07, (int)ProxyType);
                // ProxyAddress, port and the local-bypass flag feed the WebProxy that
                // LoadSettingsFile builds when ProxyType is CustomProxy.
                WriteFiles.WriteDeprecatedString(fs, 0x08, ProxyAddress);
                WriteFiles.WriteInt(fs, 0x09, ProxyPort);
                WriteFiles.WriteBool(fs, 0x10, ProxyBypassForLocal);

                // Stored as the enum's integer value and cast back on load.
                WriteFiles.WriteInt(fs, 0x11, (int)DesignerUpdate);

                //save error window size
                WriteFiles.WriteInt(fs, 0x12, ErrorWindowSize.Width);
                WriteFiles.WriteInt(fs, 0x13, ErrorWindowSize.Height);

                //save most recent list
                foreach (wyDay.Controls.ProjectHistory project in History)
                {
                    // An empty title is stored as a placeholder, so on load every history entry
                    // has a non-empty title.
                    if (string.IsNullOrEmpty(project.Title))
                        WriteFiles.WriteDeprecatedString(fs, 0x41, "[Untitled project]");
                    else
                        WriteFiles.WriteDeprecatedString(fs, 0x41, project.Title);

                    // Tags 0x42 and 0x43 follow 0x41 because the loader applies them to the entry
                    // that the last 0x41 created.
                    WriteFiles.WriteDeprecatedString(fs, 0x42, project.FullDirectory);
                    WriteFiles.WriteDateTime(fs, 0x43, project.DateModified);

                    //End of Project Marker
                    fs.WriteByte(0x89);
                }

                //save trial settings
                WriteFiles.WriteInt(fs, 0x20, Trial.VersionFrom);

                // Trial byte arrays are written only when present; a missing tag leaves the loaded
                // field at whatever the Trial instance starts with.
                if (Trial.EncryptedDate != null)
                {
                    WriteFiles.WriteByteArray(fs, 0x21, Trial.EncryptedDate);
                }

                if (Trial.EncryptedDaysUsed != null)
                {
                    WriteFiles.WriteByteArray(fs, 0x22, Trial.EncryptedDaysUsed);
                }

                if (Trial.ExtensionsUsed != null)
                {
                    // Each extension gets its own 0x23 field, and the loader appends each one to
                    // ExtensionsUsed.
                    foreach (byte[] Extension in Trial.ExtensionsUsed)
                    {
                        WriteFiles.WriteByteArray(fs, 0x23, Extension);
                    }
                }

                //END
                fs.WriteByte(0x80);

                //save ftp settings
                WriteFiles.WriteBool(fs, 0x24, FTPConnectMode == EnterpriseDT.Net.Ftp.FTPConnectMode.ACTIVE);
                // FTP mode is saved as one bool (true for ACTIVE); any other mode loads back as
                // PASV.
                WriteFiles.WriteBool(fs, 0x25, AllowFTPConnectionFallback);

                //END
                fs.WriteByte(SETTINGSEND);
            }
        }

        /// <summary>
        /// Closing byte of the settings file; (byte)ReadByte() also yields 255 at end of stream,
        /// since -1 cast to byte is 255.
        /// </summary>
        const byte SETTINGSEND = 255;

        /// <summary>
        /// Locates the settings file, prepares the per-user folder, and loads the file if it
        /// exists; any read error is ignored and leaves the remaining fields at their current
        /// values.
        /// </summary>
        public void LoadSettings()
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string file = Path.Combine(dir, "wyUpdate\\settings.bin");

            //check if wyUpdate folder exists, if not see if the InstantUpdate folder exists and rename it
            if (!Directory.Exists(dir + "\\" + "wyUpdate"))
            {
                // If the wyUpdate folder is missing, an InstantUpdate folder in the same place is
                // moved to take its name with its files, so a settings.bin inside it is found by
                // the check below; otherwise an empty folder is created.
                if (Directory.Exists(dir + "\\" + "InstantUpdate"))
                    Directory.Move(dir + "\\" + "InstantUpdate", dir + "\\" + "wyUpdate");
                else
                    Directory.CreateDirectory(dir + "\\" + "wyUpdate");
            }

            // With no file, every field keeps its initializer value.
            if (!File.Exists(file))
                return;

            //ignore errors while loading the settings file
            try
            {
                // Fields read before an exception have already been applied, so a damaged file can
                // load partly.
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    LoadSettingsFile(fs);
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds ImageThemes from the installed template XML and the per-user one; meant to run on
        /// an empty list, because it appends and then resolves paths by position.
        /// </summary>
        public void LoadImageTemplates()
        {
            // Installed templates sit beside the executable, and their relative image paths are
            // resolved against this folder.
            string deftemplate = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates\\ImageTemplates.xml");
            string usertemplate = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "wyUpdate\\ImageTemplates.xml");

            try
            {
                using (XmlTextReader reader = new XmlTextReader(deftemplate))
                {
                    // No resolver, so external DTDs or entities named in the template file are not
                    // fetched.
                    reader.XmlResolver = null;
                    ReadTemplateFile(reader, ImageThemes, false);
                }
            }
            catch (Exception) { }

            // User templates are read into a separate list so overrides can be merged before the
            // remainder is appended.
            List<ClientTheme> userTemplates = new List<ClientTheme>();

            try
            {
                using (XmlTextReader reader = new XmlTextReader(usertemplate))
                {
                    reader.XmlResolver = null;
                    ReadTemplateFile(reader, userTemplates, true);
                }
            }
            catch (Exception) { }

            //Merge the user templates that override built in templates with their corresponding built in templates
            for (int i = 0; i < userTemplates.Count; i++)
            {
                try
                {
                    // An entry with OverridesName is folded into the built-in theme of that name;
                    // FindTheme returns 0 for an unknown name, so such an entry merges into the
                    // first theme.
                    if (!string.IsNullOrEmpty(userTemplates[i].OverridesName))
                    {
                        // If this throws (for example when ImageThemes is empty), the catch leaves
                        // the entry in userTemplates and it is appended below as an ordinary
                        // theme.
                        ImageThemes[FindTheme(userTemplates[i].OverridesName)].Merge(userTemplates[i]);

                        // Removing shifts the next entry into slot i, and the decrement makes the
                        // loop look at it next.
                        userTemplates.Remove(userTemplates[i]);

                        i--;
                    }
                }
                catch { }
            }

            //add new custom themes
            ImageThemes.AddRange(userTemplates);

            // After AddRange the user-only themes occupy the last userTemplates.Count slots; with
            // 5 built-in and 2 remaining user themes, indexes 0–4 resolve against the install
            // folder and 5–6 against the user folder.
            for (int i = 0; i < ImageThemes.Count; i++)
            {
                // Merged overrides keep their built-in slot, so their relative paths resolve
                // against the install folder.
                RelativeToAbsolute(i, i < ImageThemes.Count - userTemplates.Count ? Path.GetDirectoryName(deftemplate) : Path.GetDirectoryName(usertemplate));
            }
        }

        /// <summary>
        /// load all the language files
        /// must only be called once
        /// </summary>
        public void LoadLanguages()
        {
            //load languages from the installation directory(aka BaseDirectory)
            string defLangDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages\\");

            //load user languages
            string userLangDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "wyUpdate\\Languages\\");

            //find all the language files
            List<string> files = new List<string>();
            // Only *.xml files directly inside each folder are read; subfolders are not searched.
            List<string> userfiles = new List<string>();

            // A missing folder simply contributes no files.
            if(Directory.Exists(defLangDir))
                files.AddRange(Directory.GetFiles(defLangDir, "*.xml", SearchOption.TopDirectoryOnly));

            if(Directory.Exists(userLangDir))
                userfiles.AddRange(Directory.GetFiles(userLangDir, "*.xml", SearchOption.TopDirectoryOnly));

            #region Create the Engish language, because English.xml doesn't exist
            // English exists only in code: it has no file location and no native name, so
            // ReadLanguageInfo's completeness rule does not apply to it.
            LanguageInfo User_English = new LanguageInfo(null);

            User_English.EnglishName = "English";
            User_English.Culture = "en-US";

            // Kept in a static field so other code can reach the English entry directly.
            EnglishLanguage = User_English;

            BuiltInLanguages.Add(EnglishLanguage);

            //hashtable:
            //lowercase the culture
            Cultures.Add(EnglishLanguage.Culture.ToLower(), new List<LanguageInfo>(new LanguageInfo[] { EnglishLanguage }));
            #endregion

            //read all the language files
            #region Load built in languages
            foreach (string file in files)
            {
                // Files missing any of the three required values are skipped.
                LanguageInfo langInfo = ReadLanguageInfo(file);

                if (langInfo != null)
                {
                    // Each built-in culture goes in with Hashtable.Add, which throws on an
                    // existing key, so built-in cultures must differ from each other and from
                    // "en-us"; this Add on a filled table is also why the method runs only once.
                    BuiltInLanguages.Add(langInfo);

                    //hashtable:
                    //lowercase the culture
                    Cultures.Add(langInfo.Culture.ToLower(), new List<LanguageInfo>(new LanguageInfo[]{ langInfo }));
                }
            }
            #endregion

            //load all the user languages
            #region Load user languages
            foreach (string file in userfiles)
            {
                // User files go through AddLanguage without exceptions, so bad ones are dropped
                // quietly and good ones join any existing culture list.
                AddLanguage(file, false);
            }
            #endregion
        }

        /// <summary>
        /// Returns a LanguageInfo only when LangEn, Lang and Culture were all found; element names
        /// match case-insensitively wherever they appear in the document.
        /// </summary>
        static LanguageInfo ReadLanguageInfo(string filename)
        {
            XmlTextReader reader = null;
            // Created before parsing, so values read before a parse error are still checked below.
            LanguageInfo langInfo = new LanguageInfo(filename);

            try
            {
                reader = new XmlTextReader(filename);
                reader.XmlResolver = null;

                // Reading stops once all three values are set, so the rest of a large language
                // file is not parsed.
                while (reader.Read() && (langInfo.EnglishName == null || langInfo.NativeName == null || langInfo.Culture == null))
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // If an element appears twice before all three are found, the later value
                        // replaces the earlier one.
                        if (reader.LocalName.Equals("LangEn", StringComparison.CurrentCultureIgnoreCase))
                        {
                            langInfo.EnglishName = reader.ReadString();
                        }
                        else if (reader.LocalName.Equals("Lang", StringComparison.CurrentCultureIgnoreCase))
                        {
                            langInfo.NativeName = reader.ReadString();
                        }
                        else if (reader.LocalName.Equals("Culture", StringComparison.CurrentCultureIgnoreCase))
                        {
                            langInfo.Culture = reader.ReadString();
                        }
                    }
                }

                // The reader is closed here on success and in the catch on failure.
                reader.Close();
            }
            catch (Exception)
            {
                // Parse errors are swallowed; whether the file is accepted then depends only on
                // what was read before the error.
                if (reader != null)
                    reader.Close();
            }

            // a language needs a name, the English name, and the culture
            if (langInfo.EnglishName == null || langInfo.NativeName == null || langInfo.Culture == null)
                return null;

            // A culture read as an empty string still counts as present here.
            return langInfo;
        }

        /// <summary>
        /// Turns relative SideFilename and TopFilename values of the theme at index i into paths
        /// under the given folder; rooted and null paths are left alone.
        /// </summary>
        private void RelativeToAbsolute(int i, string path)
        {
            ClientTheme temp = ImageThemes[i];
            bool edited = false;

            // "side.png" with path "C:\App\Templates" becomes "C:\App\Templates\side.png"; a
            // rooted value such as "D:\img\side.png" is kept.
            if (temp.SideFilename != null && !Path.IsPathRooted(temp.SideFilename))
            {
                edited = true;
                temp.SideFilename = Path.Combine(path, temp.SideFilename);
            }
            if (temp.TopFilename != null && !Path.IsPathRooted(temp.TopFilename))
            {
                edited = true;
                temp.TopFilename = Path.Combine(path, temp.TopFilename);
            }

            // The theme is written back into the list only when a path actually changed.
            if (edited)
                ImageThemes[i] = temp;
        }

        /// <summary>
        /// Readonly reference: its members are filled by tags 0x20–0x23 and 0x80, but the Trial
        /// object itself is never replaced.
        /// </summary>
        readonly public Trial Trial = new Trial();

        /// <summary>
        /// Starts as 0x0 until tags 0x12 and 0x13 are loaded.
        /// </summary>
        public Size ErrorWindowSize = Size.Empty;

        public List<ClientTheme> ImageThemes = new List<ClientTheme>();

        public bool DesignerToolboxCollapsed;

        /// <summary>
        /// Applied to WebRequest.DefaultWebProxy at the end of LoadSettingsFile, not when the field
        /// is assigned.
        /// </summary>
        public ProxyType ProxyType;
        public string ProxyAddress;
        /// <summary>
        /// Default port when the file has no 0x09 field.
        /// </summary>
        public int ProxyPort = 80;
        public bool ProxyBypassForLocal;

        public wyDay.Controls.UpdateType DesignerUpdate;

        /// <summary>
        /// PASV unless the file stores true under tag 0x24.
        /// </summary>
        public EnterpriseDT.Net.Ftp.FTPConnectMode FTPConnectMode = EnterpriseDT.Net.Ftp.FTPConnectMode.PASV;
        public bool AllowFTPConnectionFallback = true;

        /// <summary>
        /// Reads tag bytes until the end marker and applies each field in turn; any tag without a
        /// case is passed to SkipField, which includes the 0x89 history marker that SaveSettings
        /// writes.
        /// </summary>
        private void LoadSettingsFile(Stream fs)
        {
            int historyProjCount = -1;

            // With a wrong header the stream is closed and no field changes, so all defaults stay
            // in place.
            if(!wyUpdate.Common.ReadFiles.IsHeaderValid(fs, "IUSTFV2"))
            {
                fs.Close();
                return;
            }

            // The loop ends when ReachedEndByte reports the end for the current byte; a ReadByte
            // of -1 at end of stream turns into 255, the same value as SETTINGSEND.
            for (byte b = (byte)fs.ReadByte(); !wyUpdate.Common.ReadFiles.ReachedEndByte(fs, b, SETTINGSEND); b = (byte)fs.ReadByte())
            {
                switch (b)
                {
                    // Setting WindowPositionSet here, rather than using the property, keeps the
                    // position written on the next save.
                    case 0x01:
                        WindowPositionSet = true;
                        m_WindowPosition.X = wyUpdate.Common.ReadFiles.ReadInt(fs);
                        break;

                    case 0x02:
                        m_WindowPosition.Y = wyUpdate.Common.ReadFiles.ReadInt(fs);
                        break;

                    case 0x03:
                        // WindowSize is a field, so its Width can be set in place; a Size property
                        // would return a copy and reject this assignment.
                        WindowSize.Width = wyUpdate.Common.ReadFiles.ReadInt(fs);
                        break;

                    case 0x04:
                        WindowSize.Height = wyUpdate.Common.ReadFiles.ReadInt(fs);
                        break;

                    case 0x05:
                        switch (wyUpdate.Common.ReadFiles.ReadInt(fs))
                        {
                            case 2:
                                WindowState = FormWindowState.Maximized;
                                break;
                            case 1:
                                WindowState = FormWindowState.Minimized;
                                break;
                            case 0:
                                WindowState = FormWindowState.Normal;
                                break;
                        }
                        break;

                    case 0x06:
                        DesignerToolboxCollapsed = wyUpdate.Common.ReadFiles.ReadBool(fs);
                        break;
    
                    case 0x07:
                        ProxyType = (ProxyType)wyUpdate.Common.ReadFiles.ReadInt(fs);
                        break;

                    case 0x08:
                        ProxyAddress = wyUpdate.Common.ReadFiles.ReadDeprecatedString(fs);
                        break;

                    case 0x09:
                        ProxyPort = wyUpdate.Common.ReadFiles.ReadInt(fs);
                        break;

                    case 0x10:
                        ProxyBypassForLocal = wyUpdate.Common.ReadFiles.ReadBool(fs);
                        break;

                    case 0x11:
                        DesignerUpdate = (wyDay.Controls.UpdateType)wyUpdate.Common.ReadFiles.ReadInt(fs);
                        break;

                    case 0x12:
                        ErrorWindowSize.Width = wyUpdate.Common.ReadFiles.ReadInt(fs);
                        break;

                    case 0x13:
                        ErrorWindowSize.Height = wyUpdate.Common.ReadFiles.ReadInt(fs);
                        break;

                    case 0x20:
                        Trial.VersionFrom = wyUpdate.Common.ReadFiles.ReadInt(fs);
                        break;
                    case 0x21:
                        Trial.EncryptedDate = wyUpdate.Common.ReadFiles.ReadByteArray(fs);
                        break;
                    case 0x22:
                        Trial.EncryptedDaysUsed = wyUpdate.Common.ReadFiles.ReadByteArray(fs);
                        break;
                    case 0x23:
                        if(Trial.ExtensionsUsed == null)
                            Trial.ExtensionsUsed = new List<byte[]>();

                        Trial.ExtensionsUsed.Add(wyUpdate.Common.ReadFiles.ReadByteArray(fs));
                        break;

                    // SaveSettings writes 0x80 on every save just after the trial fields, so a
                    // file it wrote sets ContinuousDays when loaded.
                    case 0x80:
                        Trial.ContinuousDays = true;
                        break;

                    // The bool maps back onto the two modes: true is ACTIVE and false is PASV.
                    case 0x24:
                        if (wyUpdate.Common.ReadFiles.ReadBool(fs))
                            FTPConnectMode = EnterpriseDT.Net.Ftp.FTPConnectMode.ACTIVE;
                        else
                            FTPConnectMode = EnterpriseDT.Net.Ftp.FTPConnectMode.PASV;

                        break;

                    case 0x25:
                        AllowFTPConnectionFallback = wyUpdate.Common.ReadFiles.ReadBool(fs);
                        break;

                    // Starts a new history entry; historyProjCount starts at -1, so the first 0x41
                    // makes it 0, the index that the following 0x42 and 0x43 fields use.
                    case 0x41:
                        History.Add(new wyDay.Controls.ProjectHistory(wyUpdate.Common.ReadFiles.ReadDeprecatedString(fs)));
                        historyProjCount++;
                        break;

                    // Applies to the most recent 0x41 entry; a 0x42 before any 0x41 would index -1
                    // and throw, which LoadSettings' catch absorbs.
                    case 0x42:
                        History[historyProjCount].FullDirectory = wyUpdate.Common.ReadFiles.ReadDeprecatedString(fs);
                        break;

                    case 0x43:
                        History[historyProjCount].DateModified = wyUpdate.Common.ReadFiles.ReadDateTime(fs);
                        break;

                    default:
                        wyUpdate.Common.ReadFiles.SkipField(fs, b);
                        break;
                }

            }

            //load the proxy if there is one
            try
            {
                if (ProxyType == obteNix.ProxyType.NoProxy)
                    WebRequest.DefaultWebProxy = null;
                else if (ProxyType == obteNix.ProxyType.CustomProxy)
                    WebRequest.DefaultWebProxy = new WebProxy(new Uri("http://" + ProxyAddress + ":" + ProxyPort), ProxyBypassForLocal, null, null);
            }
            catch (Exception)
            {
                // A bad address makes the Uri or WebProxy constructor throw; the type then falls
                // back to DefaultIE and the default proxy is left unchanged.
                ProxyType = obteNix.ProxyType.DefaultIE;
            }
        }

        /// <summary>
        /// Scans the whole document and adds one ClientTheme for each Template element, marked with
        /// userThemes; each template's fields are filled by ReadTemplateNode, which reads up to
        /// that template's end tag.
        /// </summary>
        private static void ReadTemplateFile(XmlTextReader reader, List<ClientTheme> templates, bool userThemes)
        {
            ClientTheme tempTempl = new obteNix.ClientTheme();

            while (reader.Read())
            {
                // Element names here and in the helpers are matched case-sensitively, unlike the
                // language files.
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName.Equals("Template"))
                {
                    ReadTemplateNode(reader, tempTempl);
                    templates.Add(tempTempl);
                    // A fresh ClientTheme is made for each template so list entries do not share
                    // one object.
                    tempTempl.UserTheme = userThemes;
                    tempTempl = new obteNix.ClientTheme();
                }
            }

            reader.Close();
        }
        /// <summary>
        /// Fills a theme from the children of one Template element and returns at its end tag;
        /// unknown elements are passed over.
        /// </summary>
        private static void ReadTemplateNode(XmlTextReader reader, ClientTheme tempTempl)
        {
            while (reader.Read())
            {
                // Returning here leaves the reader on </Template>, so ReadTemplateFile continues
                // with the next sibling.
                if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName.Equals("Template"))
                    return;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    // A repeated Name or Overrides element replaces the earlier value.
                    if (reader.LocalName.Equals("Name"))
                    {
                        tempTempl.Name = reader.ReadString();
                    }
                    else if (reader.LocalName.Equals("Overrides"))
                    {
                        tempTempl.OverridesName = reader.ReadString();
                    }
                    else if (reader.LocalName.Equals("TopImage"))
                    {
                        ReadTopImage(reader, tempTempl);
                    }
                    else if (reader.LocalName.Equals("SideImage"))
                    {
                        ReadSideImage(reader, tempTempl);
                    }
                }
            }
        }
        /// <summary>
        /// Reads only a Filename inside SideImage and stops at &lt;/SideImage&gt;.
        /// </summary>
        private static void ReadSideImage(XmlTextReader reader, ClientTheme tempTempl)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName.Equals("SideImage"))
                    return;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName.Equals("Filename"))
                    {
                        tempTempl.SideFilename = reader.ReadString();
                    }
                }
            }
        }
        /// <summary>
        /// Reads the TopImage element up to its end tag; Indent and Color are found inside the
        /// HeaderText wrapper that WriteTemplateFile emits, because every nested element is
        /// checked.
        /// </summary>
        private static void ReadTopImage(XmlTextReader reader, ClientTheme tempTempl)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName.Equals("TopImage"))
                    return;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName.Equals("Align"))
                    {
                        try
                        {
                            // Parsing ignores case, so "fill" and "Fill" both work; an unknown
                            // value falls back to Left.
                            tempTempl.Align = (ImageAlign)Enum.Parse(typeof(ImageAlign), reader.ReadString(), true);
                        }
                        catch (Exception)
                        {
                            tempTempl.Align = ImageAlign.Left;
                        }
                    }

                    // Checked separately from the Align test above, but an Align element cannot
                    // also be named Filename, so at most one branch applies.
                    if (reader.LocalName.Equals("Filename"))
                    {
                        tempTempl.TopFilename = reader.ReadString();
                    }
                    else if (reader.LocalName.Equals("Indent"))
                    {
                        // A non-numeric Indent throws FormatException, which ends ReadTemplateFile
                        // for this file; templates already added stay in the list and the caller's
                        // catch ignores the error.
                        tempTempl.TextIndent = Convert.ToInt32(reader.ReadString());
                    }
                    else if (reader.LocalName.Equals("Color"))
                    {
                        tempTempl.TextColor = reader.ReadString();
                    }
                    else if (reader.LocalName.Equals("HideDiv"))
                    {
                        // An empty HideDiv element is enough; its content is not read.
                        tempTempl.HideHeaderDivider = true;
                    }
                }
            }
        }
        /// <summary>
        /// Writes only themes that are user themes or that override a built-in; untouched built-in
        /// themes come from the installed file on each load and are not copied into the user file.
        /// </summary>
        private static void WriteTemplateFile(XmlTextWriter writer, List<ClientTheme> templates)
        {
            // Tab-indented output; namespace support is off, so no namespace declarations are
            // written.
            writer.Formatting = Formatting.Indented;
            writer.IndentChar = '\t';
            writer.Indentation = 1;
            writer.Namespaces = false;

            writer.WriteStartDocument();
            writer.WriteStartElement("Templates");

            foreach (ClientTheme template in templates)
            {
                //must write the template if it's a user template
                //or if the user template overrides the default one
                if (template.UserTheme ||
                    !string.IsNullOrEmpty(template.OverridesName))
                {
                    // Empty Name, Overrides and SideImage values are omitted rather than written
                    // as empty elements.
                    writer.WriteStartElement("Template");

                    //name
                    if (!string.IsNullOrEmpty(template.Name))
                    {
                        writer.WriteStartElement("Name");
                        writer.WriteString(template.Name);
                        writer.WriteEndElement();
                    }

                    //overrides
                    if (!string.IsNullOrEmpty(template.OverridesName))
                    {
                        writer.WriteStartElement("Overrides");
                        writer.WriteString(template.OverridesName);
                        writer.WriteEndElement();
                    }

                    //side image
                    if (!string.IsNullOrEmpty(template.SideFilename))
                    {
                        writer.WriteStartElement("SideImage");

                        writer.WriteStartElement("Filename");
                        writer.WriteString(template.SideFilename);
                        writer.WriteEndElement();

                        writer.WriteEndElement();
                    }

                    //top image(if any)
                    if (!string.IsNullOrEmpty(template.TopFilename))
                    {
                        writer.WriteStartElement("TopImage");

                        //align
                        writer.WriteStartElement("Align");
                        writer.WriteString(template.Align.ToString());
                        writer.WriteEndElement();

                        //top image filename
                        writer.WriteStartElement("Filename");
                        writer.WriteString(template.TopFilename);
                        writer.WriteEndElement();


                        //only write Header Text if it is filled
                        if (template.Align == ImageAlign.Fill)
                        {
                            // Indent and Color are written only for Fill alignment, so a
                            // TextIndent or TextColor set on another alignment is not kept.
                            writer.WriteStartElement("HeaderText");

                            //text indent
                            writer.WriteStartElement("Indent");
                            writer.WriteString(template.TextIndent.ToString());
                            writer.WriteEndElement();

                            //text color
                            if (!string.IsNullOrEmpty(template.TextColor))
                            {
                                writer.WriteStartElement("Color");
                                writer.WriteString(template.TextColor);
                                writer.WriteEndElement();
                            }

                            writer.WriteEndElement();
                        }

                        //header divider(if any)
                        if (template.HideHeaderDivider)
                        {
                            // Written inside TopImage, where ReadTopImage looks for it; a theme
                            // without a top image cannot store the flag.
                            writer.WriteStartElement("HideDiv");
                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }

                    // Closes the Template element; the root is closed and the writer flushed and
                    // closed after the loop.
                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();
            writer.Flush();
            writer.Close();

        }
    }
}
