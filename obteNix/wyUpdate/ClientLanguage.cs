/*
 * Holds every text the client updater shows in one language and moves it between memory and an XML
 * translation file. A new object starts from the built-in English texts set by ResetLanguage. Open
 * then overlays whatever elements a file holds, and Save writes the current texts back out. Plain
 * texts go through WriteText and ReadText, while each screen or dialog goes through WriteDialog
 * and ReadDialog as one element with Title, SubTitle and Content children. Because Open only
 * overwrites, the texts an object ends up with depend on the order of the ResetLanguage and Open
 * calls made on it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace wyUpdate
{
    /// <summary>
    /// A title, subtitle and body text of one screen or dialog of the client updater. A part the
    /// translation does not give is null.
    /// </summary>
    public class ScreenDialog
    {
        public string Title;
        public string SubTitle;
        public string Content;

        /// <summary>
        /// Stores the three parts as given, nulls included and unchecked, so a caller may build a
        /// dialog with only a title, as ResetLanguage does for UpdateError.
        /// </summary>
        public ScreenDialog(string title, string subTitle, string content)
        {
            Title = title;
            SubTitle = subTitle;
            Content = content;
        }
    }

    // The texts of the client updater in one language, kept as an XML file:
    //
    //   <Translation>
    //     <Lang>native name</Lang>
    //     <LangEn>English name</LangEn>
    //     <Culture>culture, e.g. fr-FR</Culture>
    //     <NextButton>Next</NextButton>           one element per text, named as its field
    //     <Checking>                              one per screen or dialog; a null part is left out
    //       <Title>..</Title><SubTitle>..</SubTitle><Content>..</Content>
    //     </Checking>
    //   </Translation>
    //
    // The three names come first: Settings.ReadLanguageInfo stops reading once it has them.
    public class ClientLanguage
    {
        // names
        public string Name;
        public string EnglishName;
        public string Culture;

        // buttons
        public string NextButton;
        public string UpdateButton;
        public string FinishButton;
        public string CancelButton;
        public string ShowDetails;

        // dialogs
        public ScreenDialog CancelDialog;
        public ScreenDialog ProcessDialog;
        public ScreenDialog FilesInUseDialog;
        public string ClosePrc;
        public string CloseAllPrc;
        public string CancelUpdate;

        // screens
        public ScreenDialog Checking;
        public ScreenDialog UpdateInfo;
        public ScreenDialog DownInstall;
        public ScreenDialog SuccessUpdate;
        public ScreenDialog AlreadyLatest;
        public ScreenDialog NoUpdateToLatest;
        public ScreenDialog UpdateError;
        public ScreenDialog Uninstall;

        // status lines while updating
        public string Download;
        public string Extract;
        public string Processes;
        public string PreExec;
        public string Files;
        public string Registry;
        public string Optimize;
        public string TempFiles;
        public string SelfUpdate;
        public string DownloadingSelfUpdate;
        public string RollingBackFiles;
        public string RollingBackRegistry;
        public string UninstallFiles;
        public string UninstallRegistry;

        // errors
        public string ServerError;
        public string DownloadError;
        public string GeneralUpdateError;
        public string AdminError;
        public string SelfUpdateInstallError;
        public string LogOffError;

        // bottom lines
        public string UpdateBottom;
        public string FinishBottom;

        /// <summary>
        /// Calling ResetLanguage here means a fresh object already has the English texts and empty
        /// names before any file is opened.
        /// </summary>
        public ClientLanguage()
        {
            ResetLanguage();
        }

        /// <summary>
        /// Sets every text back to the built-in English one and clears the three names, so a new
        /// translation starts from the English texts, and a file read afterwards by Open keeps the
        /// English text for any element it lacks.
        /// </summary>
        public void ResetLanguage()
        {
            // Empty strings rather than null, so a language that never opens a file still has
            // non-null names to show and to save.
            Name = string.Empty;
            EnglishName = string.Empty;
            Culture = string.Empty;

            NextButton = "Next";
            UpdateButton = "Update";
            FinishButton = "Finish";
            CancelButton = "Cancel";
            ShowDetails = "Show details";

            // Each reset builds new ScreenDialog objects instead of changing the old ones, so a
            // dialog reference taken before the reset keeps its earlier texts.
            CancelDialog = new ScreenDialog("Cancel the update?", null,
                "The update is not finished. Do you want to stop it?");
            ProcessDialog = new ScreenDialog("Close programs", null,
                "The programs listed below use files that the update has to replace. Close them to go on.");
            FilesInUseDialog = new ScreenDialog("Files in use",
                "Some files that the update has to replace are in use.",
                "Close the programs that use the files listed below, then the update goes on.");
            ClosePrc = "Close program";
            CloseAllPrc = "Close all programs";
            CancelUpdate = "Cancel update";

            Checking = new ScreenDialog("Looking for updates",
                "Looking for a newer version.",
                "The update server is being asked for a newer version. This may take a moment.");
            UpdateInfo = new ScreenDialog("An update is available",
                "A newer version can be installed.",
                "The changes in the newer version are listed below.");
            DownInstall = new ScreenDialog("Updating",
                "The update is being downloaded and installed.",
                "Please wait while the update is downloaded and installed.");
            SuccessUpdate = new ScreenDialog("Update complete", null,
                "The update was installed.");
            AlreadyLatest = new ScreenDialog("No update needed", null,
                "You already have the newest version.");
            NoUpdateToLatest = new ScreenDialog("No update available", null,
                "A newer version exists, but there is no update to it from your version yet.");
            // Only a title, so Save writes an UpdateError element with a single Title child, and
            // reading that back leaves SubTitle and Content null.
            UpdateError = new ScreenDialog("The update failed", null, null);
            Uninstall = new ScreenDialog("Removing the updates",
                "The files and registry changes of the updates are being removed.",
                "Please wait while the updates are removed.");

            Download = "Downloading the update";
            Extract = "Extracting the update";
            Processes = "Closing programs";
            PreExec = "Running programs before the update";
            Files = "Updating files";
            Registry = "Updating the registry";
            Optimize = "Optimizing";
            TempFiles = "Removing temporary files";
            SelfUpdate = "Updating the updater";
            DownloadingSelfUpdate = "Downloading the new updater";
            RollingBackFiles = "Putting the old files back";
            RollingBackRegistry = "Putting the old registry values back";
            UninstallFiles = "Removing files";
            UninstallRegistry = "Removing registry changes";

            ServerError = "The update server could not be reached, or it sent a file that could not be read.";
            DownloadError = "The update could not be downloaded.";
            GeneralUpdateError = "The update could not be installed.";
            AdminError = "Installing this update needs administrator rights. Run the updater as an administrator and try again.";
            SelfUpdateInstallError = "The new version of the updater could not be installed.";
            LogOffError = "The update could not finish because the user logged off.";

            UpdateBottom = "Click Update to install the newer version.";
            FinishBottom = "Click Finish to close the updater.";
        }

        /// <summary>
        /// Reads a file written by Save. The elements it finds replace the current texts; the others
        /// are left as they are.
        /// </summary>
        public void Open(string xmlFile)
        {
            // Nothing is assigned until the whole file has loaded. If Load throws on a missing or
            // malformed file, every text keeps the value it had before the call.
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load fetches no external DTD or entity that the file refers to; it
            // reads only the file itself.
            doc.XmlResolver = null;
            doc.Load(xmlFile);

            // the last element of a name wins
            Dictionary<string, XmlElement> elements = new Dictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);

            // Only direct children of the root are collected, whatever the root is named, so an
            // element nested deeper is never read here. LocalName drops any namespace prefix, and
            // the ignore-case keys let an element named "nextbutton" fill NextButton.
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                // Text, comment and whitespace nodes between the elements are skipped.
                if (node.NodeType == XmlNodeType.Element)
                    elements[node.LocalName] = (XmlElement)node;
            }

            // Open does not reset first. If one object opens two files in turn, a text the second
            // file lacks keeps the first file's value, not the English one, so call ResetLanguage
            // before Open to fall back to English.
            Name = ReadText(elements, "Lang", Name);
            EnglishName = ReadText(elements, "LangEn", EnglishName);
            Culture = ReadText(elements, "Culture", Culture);

            NextButton = ReadText(elements, "NextButton", NextButton);
            UpdateButton = ReadText(elements, "UpdateButton", UpdateButton);
            FinishButton = ReadText(elements, "FinishButton", FinishButton);
            CancelButton = ReadText(elements, "CancelButton", CancelButton);
            ShowDetails = ReadText(elements, "ShowDetails", ShowDetails);

            // A dialog element found in the file replaces the whole dialog, not just the parts it
            // gives; see ReadDialog.
            CancelDialog = ReadDialog(elements, "CancelDialog", CancelDialog);
            ProcessDialog = ReadDialog(elements, "ProcessDialog", ProcessDialog);
            FilesInUseDialog = ReadDialog(elements, "FilesInUseDialog", FilesInUseDialog);
            ClosePrc = ReadText(elements, "ClosePrc", ClosePrc);
            CloseAllPrc = ReadText(elements, "CloseAllPrc", CloseAllPrc);
            CancelUpdate = ReadText(elements, "CancelUpdate", CancelUpdate);

            Checking = ReadDialog(elements, "Checking", Checking);
            UpdateInfo = ReadDialog(elements, "UpdateInfo", UpdateInfo);
            DownInstall = ReadDialog(elements, "DownInstall", DownInstall);
            SuccessUpdate = ReadDialog(elements, "SuccessUpdate", SuccessUpdate);
            AlreadyLatest = ReadDialog(elements, "AlreadyLatest", AlreadyLatest);
            NoUpdateToLatest = ReadDialog(elements, "NoUpdateToLatest", NoUpdateToLatest);
            UpdateError = ReadDialog(elements, "UpdateError", UpdateError);
            Uninstall = ReadDialog(elements, "Uninstall", Uninstall);

            Download = ReadText(elements, "Download", Download);
            Extract = ReadText(elements, "Extract", Extract);
            Processes = ReadText(elements, "Processes", Processes);
            PreExec = ReadText(elements, "PreExec", PreExec);
            Files = ReadText(elements, "Files", Files);
            Registry = ReadText(elements, "Registry", Registry);
            Optimize = ReadText(elements, "Optimize", Optimize);
            TempFiles = ReadText(elements, "TempFiles", TempFiles);
            SelfUpdate = ReadText(elements, "SelfUpdate", SelfUpdate);
            DownloadingSelfUpdate = ReadText(elements, "DownloadingSelfUpdate", DownloadingSelfUpdate);
            RollingBackFiles = ReadText(elements, "RollingBackFiles", RollingBackFiles);
            RollingBackRegistry = ReadText(elements, "RollingBackRegistry", RollingBackRegistry);
            UninstallFiles = ReadText(elements, "UninstallFiles", UninstallFiles);
            UninstallRegistry = ReadText(elements, "UninstallRegistry", UninstallRegistry);

            ServerError = ReadText(elements, "ServerError", ServerError);
            DownloadError = ReadText(elements, "DownloadError", DownloadError);
            GeneralUpdateError = ReadText(elements, "GeneralUpdateError", GeneralUpdateError);
            AdminError = ReadText(elements, "AdminError", AdminError);
            SelfUpdateInstallError = ReadText(elements, "SelfUpdateInstallError", SelfUpdateInstallError);
            LogOffError = ReadText(elements, "LogOffError", LogOffError);

            UpdateBottom = ReadText(elements, "UpdateBottom", UpdateBottom);
            FinishBottom = ReadText(elements, "FinishBottom", FinishBottom);
        }

        /// <summary>
        /// Writes the language to an XML file (UTF-8), replacing any file there. Line breaks in the
        /// texts are written as character references, so Open gets them back unchanged.
        /// </summary>
        public void Save(string xmlFile)
        {
            // No byte order mark is written. Entitize turns each line break into a character
            // reference such as &#xA; instead of a raw newline; without it, a stored "\r\n" would
            // be read back as "\n", since XML readers normalize raw line breaks.
            XmlWriterSettings writerSettings = new XmlWriterSettings
                                                   {
                                                       Indent = true,
                                                       Encoding = new UTF8Encoding(false),
                                                       NewLineHandling = NewLineHandling.Entitize
                                                   };

            // Create opens the path for writing and replaces an existing file. The using block
            // flushes and closes it, so the file is complete only once the block ends.
            using (XmlWriter writer = XmlWriter.Create(xmlFile, writerSettings))
            {
                writer.WriteStartDocument();
                // Open reads the children of whatever root the file has, so this name is not
                // checked on reading.
                writer.WriteStartElement("Translation");

                // ReadLanguageInfo needs all three, so they are written even when empty
                writer.WriteElementString("Lang", Name ?? string.Empty);
                writer.WriteElementString("LangEn", EnglishName ?? string.Empty);
                writer.WriteElementString("Culture", Culture ?? string.Empty);

                // The order of these calls sets the order of the elements in the file. Open looks
                // elements up by name and so accepts any order, but the three names must stay
                // first.
                WriteText(writer, "NextButton", NextButton);
                WriteText(writer, "UpdateButton", UpdateButton);
                WriteText(writer, "FinishButton", FinishButton);
                WriteText(writer, "CancelButton", CancelButton);
                WriteText(writer, "ShowDetails", ShowDetails);

                WriteDialog(writer, "CancelDialog", CancelDialog);
                WriteDialog(writer, "ProcessDialog", ProcessDialog);
                WriteDialog(writer, "FilesInUseDialog", FilesInUseDialog);
                WriteText(writer, "ClosePrc", ClosePrc);
                WriteText(writer, "CloseAllPrc", CloseAllPrc);
                WriteText(writer, "CancelUpdate", CancelUpdate);

                WriteDialog(writer, "Checking", Checking);
                WriteDialog(writer, "UpdateInfo", UpdateInfo);
                WriteDialog(writer, "DownInstall", DownInstall);
                WriteDialog(writer, "SuccessUpdate", SuccessUpdate);
                WriteDialog(writer, "AlreadyLatest", AlreadyLatest);
                WriteDialog(writer, "NoUpdateToLatest", NoUpdateToLatest);
                WriteDialog(writer, "UpdateError", UpdateError);
                WriteDialog(writer, "Uninstall", Uninstall);

                WriteText(writer, "Download", Download);
                WriteText(writer, "Extract", Extract);
                WriteText(writer, "Processes", Processes);
                WriteText(writer, "PreExec", PreExec);
                WriteText(writer, "Files", Files);
                WriteText(writer, "Registry", Registry);
                WriteText(writer, "Optimize", Optimize);
                WriteText(writer, "TempFiles", TempFiles);
                WriteText(writer, "SelfUpdate", SelfUpdate);
                WriteText(writer, "DownloadingSelfUpdate", DownloadingSelfUpdate);
                WriteText(writer, "RollingBackFiles", RollingBackFiles);
                WriteText(writer, "RollingBackRegistry", RollingBackRegistry);
                WriteText(writer, "UninstallFiles", UninstallFiles);
                WriteText(writer, "UninstallRegistry", UninstallRegistry);

                WriteText(writer, "ServerError", ServerError);
                WriteText(writer, "DownloadError", DownloadError);
                WriteText(writer, "GeneralUpdateError", GeneralUpdateError);
                WriteText(writer, "AdminError", AdminError);
                WriteText(writer, "SelfUpdateInstallError", SelfUpdateInstallError);
                WriteText(writer, "LogOffError", LogOffError);

                WriteText(writer, "UpdateBottom", UpdateBottom);
                WriteText(writer, "FinishBottom", FinishBottom);

                // Closes the root element; WriteEndDocument then closes anything still left open.
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Writes the text as a child of whichever element is open: the root for plain texts, or
        /// the dialog element inside WriteDialog. An empty string is still written, as an empty
        /// element, and Open reads it back as "".
        /// </summary>
        static void WriteText(XmlWriter writer, string name, string text)
        {
            // a null text is left out, and Open then keeps the English one
            if (text != null)
                writer.WriteElementString(name, text);
        }

        /// <summary>
        /// A null dialog writes nothing, so Open keeps the current dialog. A dialog whose three
        /// parts are all null still writes an empty element, which Open reads back as a dialog of
        /// three nulls.
        /// </summary>
        static void WriteDialog(XmlWriter writer, string name, ScreenDialog dialog)
        {
            if (dialog == null)
                return;

            writer.WriteStartElement(name);
            WriteText(writer, "Title", dialog.Title);
            WriteText(writer, "SubTitle", dialog.SubTitle);
            WriteText(writer, "Content", dialog.Content);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns current only when no element of that name was found. InnerText joins all text
        /// inside the element, so an element that is present but empty yields "" and replaces the
        /// current text instead of keeping it.
        /// </summary>
        static string ReadText(Dictionary<string, XmlElement> elements, string name, string current)
        {
            XmlElement element;
            return elements.TryGetValue(name, out element) ? element.InnerText : current;
        }

        /// <summary>
        /// Unlike ReadText, a found element gets no part-by-part fallback. For example,
        /// &lt;Checking&gt;&lt;Title&gt;Wait&lt;/Title&gt;&lt;/Checking&gt; gives a dialog with
        /// title "Wait" and null SubTitle and Content, dropping the English ones; only a missing
        /// element keeps current.
        /// </summary>
        static ScreenDialog ReadDialog(Dictionary<string, XmlElement> elements, string name, ScreenDialog current)
        {
            XmlElement element;
            if (!elements.TryGetValue(name, out element))
                return current;

            // a part missing from the file is null, as it was when saved
            return new ScreenDialog(ChildText(element, "Title"), ChildText(element, "SubTitle"), ChildText(element, "Content"));
        }

        /// <summary>
        /// Looks only at direct children and matches the name without regard to case. When the same
        /// part appears twice the first one wins, unlike Open's root elements, where the last one
        /// wins.
        /// </summary>
        static string ChildText(XmlElement parent, string name)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.LocalName.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return node.InnerText;
            }

            // Null rather than "" marks a part the element lacks, which keeps a missing part
            // distinct from an empty one such as <Title/>.
            return null;
        }
    }
}
