/*
 * Builds project revisions from an XML script: each <AddVersion> element becomes a Revision filled
 * with files, folders, shortcuts, service actions and registry changes, and each <RemoveVersion>
 * element deletes a matching revision from Revisions. AddVersionsFromFile opens the reader and
 * hands it to ReadVersionFile, which passes each version to ReadAddVersion, which in turn hands
 * nested blocks to ReadFilesBlock, ReadUpdateActionsBlock and ReadRegistryBlock. All of them share
 * the one XmlTextReader, and each block reader returns once it consumes its own closing tag, so
 * its caller resumes right after the block. File destinations are resolved by GetParentFolder and
 * FindCreateSubDir, and every file and folder node is added through InsertIntoTree, which keeps
 * sibling nodes in FileFolderInfo.Compare order. Malformed attributes or elements stop the load by
 * throwing an Exception that describes the problem.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using wyUpdate.Common;
using Microsoft.Win32;

namespace obteNix
{
    public partial class Project
    {
        /// <summary>
        /// Character class built from the invalid file-name characters with the backslash removed,
        /// so a match means the string holds at least one forbidden character while backslashes
        /// stay usable as folder separators; Regex.Escape makes the remaining characters match
        /// literally.
        /// </summary>
        private static readonly string FileRegex = string.Format("[{0}]+", Regex.Escape(new string(Path.GetInvalidFileNameChars()).Replace("\\", "")));

        #region Version-only Stuffs

        /// <summary>
        /// Loads the XML script at the given path and applies its add and remove commands to
        /// Revisions in document order. Changes made before an exception is thrown stay in
        /// Revisions, because each command edits the list as soon as it is read.
        /// </summary>
        public void AddVersionsFromFile(string xmlFile)
        {
            // The using block disposes the reader even when ReadVersionFile throws.
            using (XmlTextReader reader = new XmlTextReader(xmlFile))
            {
                // A null resolver stops the reader from fetching external DTDs or entities that
                // the script references.
                reader.XmlResolver = null;
                ReadVersionFile(reader);
            }
        }

        /// <summary>
        /// Scans every element for AddVersion and RemoveVersion, matched case-insensitively.
        /// ReadAddVersion consumes everything inside an AddVersion element, so this loop only sees
        /// what lies between versions.
        /// </summary>
        private void ReadVersionFile(XmlTextReader reader)
        {
            //read the xml file
            while (reader.Read())
            {
                // Only start tags are acted on; end tags, text and whitespace nodes are passed
                // over.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    //if we are adding aversion
                    if (reader.LocalName.Equals("addversion", StringComparison.OrdinalIgnoreCase))
                    {
                        //create a new Revision
                        Revision newRevision = new Revision(this, -1);
                        // Starts with the first files folder selected, the same node that
                        // GetParentFolder uses for basedir.
                        newRevision.SelectedFilesFolder = newRevision.FilesFolders[0];

                        //if we are overwritting this file if it exists
                        bool overwriteAttr = Convert.ToBoolean(reader.GetAttribute("overwrite"));

                        //read the version file
                        ReadAddVersion(reader, newRevision);

                        //find where to insert the file backwards

                        int final = 1;

                        //insert the sucker into the miserable original list
                        for (int i = 0; i < Revisions.Count; i++)
                        {
                            // Keeps Revisions in ascending VersionTools.Compare order by stopping
                            // at the first existing version larger than the new one. With 1.0 and
                            // 2.0 present, 1.5 compares greater than 1.0 and less than 2.0, so it
                            // is inserted at index 1; 3.0 never finds a larger version and is
                            // appended after the loop. final starts at 1 so that an empty list
                            // also reaches the append.
                            final = VersionTools.Compare(newRevision.Version, Revisions[i].Version);
                            if (final < 0) //if newRevision is less than Revisions[i]
                            {
                                // Inserting at i moves the larger version and everything after it
                                // down one slot.
                                Revisions.Insert(i, newRevision);
                                // Leaving here with final negative skips the append after the
                                // loop.
                                break;
                            }
                            else if (final == 0) //if they are equal
                            {
                                // overwriteAttr is false when the attribute is absent, because
                                // Convert.ToBoolean returns false for a null string; a value other
                                // than true or false throws a FormatException.
                                if (overwriteAttr)
                                {
                                    // Replacing the entry at the same index keeps the sort order,
                                    // since the new revision compares equal to the one removed.
                                    Revisions.RemoveAt(i);
                                    Revisions.Insert(i, newRevision);
                                    // Leaving with final equal to 0 also skips the append after
                                    // the loop.
                                    break;
                                }

                                // Without overwrite="true", a duplicate version aborts the whole
                                // load, while earlier commands in the file stay applied.
                                throw new Exception("The version " + newRevision.Version +
                                                    " already exists in this project. You cannot add the same version twice.");
                            }
                        }

                        // if we are after all current versions then add it to the end of the list
                        if (final > 0)
                            Revisions.Add(newRevision);
                    }
                    else if (reader.LocalName.Equals("removeversion", StringComparison.OrdinalIgnoreCase))
                    {
                        // The version to delete is matched with VersionTools.Compare rather than
                        // by string equality.
                        string removeVers = reader.GetAttribute("ver");

                        // A missing ver is an error whatever hardfail says.
                        if (removeVers == null)
                            throw new Exception(@"XML element <RemoveVersion> on line " + reader.LineNumber + @" is missing a 'ver' attribute. E.g. <RemoveVersion ver=""1.1 beta 1"" />");

                        //find the version to remove
                        bool hardFail = Convert.ToBoolean(reader.GetAttribute("hardfail"));

                        // hardfail is false when absent, so removing a version that is not in the
                        // project is ignored unless hardfail="true"; a match clears the flag. Only
                        // the first revision that compares equal is removed.
                        for (int i = 0; i < Revisions.Count; i++)
                        {
                            if (VersionTools.Compare(removeVers, Revisions[i].Version) == 0)
                            {
                                // Removing shifts later revisions up, which has no effect on the
                                // search because the loop exits right after.
                                Revisions.RemoveAt(i);

                                //found it - so don't hard fail
                                hardFail = false;

                                break;
                            }
                        }

                        //if we didn't find it
                        if (hardFail)
                            throw new Exception("Couldn't remove version " + removeVers + " on line " + reader.LineNumber + ". The version doesn't exist in the project.");
                    }
                }
            }

            //close the document
            reader.Close();
        }

        /// <summary>
        /// Fills rev from the children of one AddVersion element, matched case-insensitively, and
        /// returns when the closing tag is read. Elements it does not recognize are not acted on,
        /// though the loop still reads into their contents.
        /// </summary>
        private void ReadAddVersion(XmlTextReader reader, Revision rev)
        {
            while (reader.Read())
            {
                // Stopping at the closing AddVersion tag hands the reader back to ReadVersionFile
                // positioned after this version, so the next AddVersion or RemoveVersion is seen
                // there.
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.LocalName.Equals("addversion", StringComparison.OrdinalIgnoreCase))
                        return;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    // A Files block at this level names its destination with dir, whose first
                    // segment selects one of the revision's root folders.
                    if (reader.LocalName.Equals("files", StringComparison.OrdinalIgnoreCase))
                    {
                        //the target dir
                        string dirTarget = reader.GetAttribute("dir");

                        // Only a missing dir is rejected here; an empty dir passes this check and
                        // fails below, when GetParentFolder returns null.
                        if (dirTarget == null)
                            throw new Exception(@"XML element <Files> on line " + reader.LineNumber + @" is missing a 'dir' attribute. E.g. <Files dir=""temp\Subfolder"">");

                        // Backslashes pass because FileRegex leaves them out, so
                        // dir="basedir\plugins\x86" is accepted while dir="basedir/plugins" is
                        // rejected.
                        if (Regex.IsMatch(dirTarget, FileRegex))
                            throw new Exception("The 'dir' attribute on line " + reader.LineNumber + " cannot contain invalid folder characters, like / : * ? \" < > |");

                        // Resolves the root keyword and creates or reuses any subfolders under it,
                        // so temp\Subfolder yields a Subfolder node under the temp root.
                        TreeNode parentNode = GetParentFolder(rev, dirTarget);

                        // Null means the first segment is not one of the root keywords that
                        // GetParentFolder maps.
                        if (parentNode == null)
                            throw new Exception(@"The 'dir' attribute on line " + reader.LineNumber + @" does not use a correct target. Use something like <Files dir=""basedir"">");

                        //read the files blocks
                        ReadFilesBlock(reader, parentNode, rev);
                    }
                    else if (reader.LocalName.Equals("actions", StringComparison.OrdinalIgnoreCase))
                    {
                        //read the files blocks
                        ReadUpdateActionsBlock(reader, rev);
                    }
                    else if (reader.LocalName.Equals("registry", StringComparison.OrdinalIgnoreCase))
                    {
                        //read the registry block
                        ReadRegistryBlock(reader, rev);
                    }
                    else if (reader.LocalName.Equals("version", StringComparison.OrdinalIgnoreCase))
                    {
                        //set the version variable
                        rev.Version = reader.ReadString();
                    }
                    else if (reader.LocalName.Equals("changes", StringComparison.OrdinalIgnoreCase))
                    {
                        // ReadString returns the element's text content, so Changes and Version
                        // hold the text exactly as written.
                        rev.Changes = reader.ReadString();
                    }
                    else if (reader.LocalName.Equals("inheritprevregistry", StringComparison.OrdinalIgnoreCase))
                    {
                        //only inherit the previous version if we don't have any registry customizations
                        if (rev.RegistryChanges.Count == 0)
                        {
                            // Registry changes are copied from the last revision in the list,
                            // which is the highest version by the order ReadVersionFile keeps, not
                            // necessarily the version just below rev; the list must hold at least
                            // one revision for this index to work. Inheriting happens only while
                            // rev has no registry changes, so an InheritPrevRegistry that comes
                            // after a Registry block does nothing.
                            foreach (TreeNode tn in Revisions[Revisions.Count - 1].RegistryChanges)
                            {
                                // TreeNode.Clone copies the node together with its children, and
                                // those children are then passed to CloneRegChangeTags along with
                                // rev.
                                rev.RegistryChanges.Add((TreeNode)tn.Clone());

                                //for each of these clones assign new tags
                                CloneRegChangeTags(rev.RegistryChanges[rev.RegistryChanges.Count - 1].Nodes, rev);
                            }
                        }
                    }
                    else if (reader.LocalName.Equals("inheritprevactions", StringComparison.OrdinalIgnoreCase))
                    {
                        //only inherit the previous version if we don't have any update actions
                        if (rev.UpdateActions.Count == 0)
                        {
                            // Follows the same rule as the registry: actions are copied from the
                            // last revision in the list and only while rev has none yet, so an
                            // InheritPrevActions placed after an Actions block has no effect.
                            foreach (TreeNode tn in Revisions[Revisions.Count - 1].UpdateActions)
                            {
                                //these nodes can't have kids.
                                TreeNode tncopy = (TreeNode)tn.Clone();

                                //for each of these clones assign new tags
                                tncopy.Tag = ((UpdateAction)tn.Tag).Clone();

                                // The copy carries the UpdateAction made by Clone instead of
                                // sharing the source node's Tag.
                                rev.UpdateActions.Add(tncopy);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the children of a Files element into parent and returns at the matching closing
        /// tag. A nested Files element recurses with a subfolder of parent, and because the inner
        /// call consumes its own closing tag, the outer loop carries on with the next sibling; that
        /// is why the end check only needs to compare the element name.
        /// </summary>
        private void ReadFilesBlock(XmlTextReader reader, TreeNode parent, Revision rev)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.LocalName.Equals("files", StringComparison.OrdinalIgnoreCase))
                        return;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Each File element becomes one FileFolderInfo inserted under parent with
                    // allowExisting false, so an entry that compares equal to an existing node
                    // replaces that node's information.
                    if (reader.LocalName.Equals("file", StringComparison.OrdinalIgnoreCase))
                    {
                        //read the file
                        FileFolderInfo ffinf = new FileFolderInfo
                                                  {
                                                      CompletePath = reader.GetAttribute("source"), //the source of the file
                                                      Type = FileFolderType.File
                                                  };

                        // source is required, and both a missing and an empty value are rejected.
                        if (string.IsNullOrEmpty(ffinf.CompletePath))
                            throw new Exception(@"XML element <File> on line " + reader.LineNumber + @" is missing a 'source' attribute. E.g. <File source=""C:\MyFile.txt"" />");

                        // Relative sources are stored as written; rooted ones are rewritten
                        // relative to ProjectDir when Revision.PathRelativePathTo succeeds and
                        // kept absolute otherwise.
                        if (Path.IsPathRooted(ffinf.CompletePath))
                        {
                            // Buffer sized to Revision.MAX_PATH to receive the relative path.
                            StringBuilder sb = new StringBuilder(Revision.MAX_PATH);

                            //attempt to create a relative path to the download filename by using the project dir as a base...
                            if (Revision.PathRelativePathTo(sb, ProjectDir, Revision.FILE_ATTRIBUTE_DIRECTORY,
                                                            ffinf.CompletePath, Revision.FILE_ATTRIBUTE_FILE))
                            {
                                //cut off the first .\ b/c GetAbsolutePath won't like it
                                sb.Replace(@".\", "", 0, 2);

                                // A result such as .\bin\app.exe is stored as bin\app.exe; a
                                // result that starts with ..\ keeps its prefix, because only the
                                // first two characters are searched.
                                ffinf.CompletePath = sb.ToString();
                            }
                        }

                        // execute and comreg are read before the name is known so that the
                        // extension check further down can use them; execute stays null when
                        // absent, and null means the file is not run.
                        string execute = reader.GetAttribute("execute");
                        bool comReg = Convert.ToBoolean(reader.GetAttribute("comreg"));

                        // comreg takes precedence over execute: with both present the file is only
                        // COM registered, none of the execute attributes are read, and the
                        // extension check below applies the COM rule.
                        if (comReg)
                            ffinf.RegisterCOM = true;
                        else if (execute != null)
                        {
                            // The attributes read in the rest of this branch only matter for files
                            // that are run.
                            ffinf.ExecuteFile = true;

                            // The execute value is case-sensitive, unlike element names, so only
                            // the lowercase before and after are accepted.
                            switch (execute)
                            {
                                case "before":
                                    ffinf.ExecuteBefore = true;
                                    break;
                                case "after":
                                    ffinf.ExecuteBefore = false;
                                    break;
                                default:
                                    throw new Exception(@"The ""execute"" attribute can only have the values ""before"" or ""after"". See the XML element <File> on line " + reader.LineNumber + ".");
                            }

                            // A file run before the update has to lie under the temp root, as
                            // decided by rev.InTempFolder for the parent node.
                            if (ffinf.ExecuteBefore && !rev.InTempFolder(parent))
                                throw new Exception(@"Can't execute the XML element <File> on line " + reader.LineNumber + ". Can only execute files before the update takes place if they're in the temporary folder.");

                            string waitForExit = reader.GetAttribute("waitforexit");
                            // An absent waitforexit means wait; a value that is present must parse
                            // as a boolean.
                            ffinf.WaitForExecution = waitForExit == null || Convert.ToBoolean(waitForExit);

                            // The rollback and retexcept attributes are read only when the file is
                            // waited for and are ignored otherwise.
                            if (ffinf.WaitForExecution)
                            {
                                string retRollback = reader.GetAttribute("retrollback");

                                // Rolling back on a non-zero return code also defaults to true
                                // when the attribute is absent.
                                ffinf.RollbackOnNonZeroRet = retRollback == null || Convert.ToBoolean(retRollback);

                                if (ffinf.RollbackOnNonZeroRet)
                                {
                                    // retexcept keeps its raw text, such as "4, 15, 3674"; the
                                    // call below parses it only to validate it and discards the
                                    // resulting list.
                                    ffinf.ReturnCodeExceptions = reader.GetAttribute("retexcept");

                                    try
                                    {
                                        if (ffinf.ReturnCodeExceptions != null)
                                            UpdateFile.StringToIntList(ffinf.ReturnCodeExceptions);
                                    }
                                    catch
                                    {
                                        // Every parse failure is reported as this single message
                                        // with the line number, replacing the original exception.
                                        throw new Exception(@"The value of the ""retexcept"" attribute on line " + reader.LineNumber +
                                                            " must be in the form of a comma separated list of integers. For example: 4, 15, 3674");
                                    }
                                }
                            }

                            // An absent startstyle means normal; the values are matched
                            // case-sensitively.
                            switch (reader.GetAttribute("startstyle"))
                            {
                                case null:
                                case "normal":
                                    ffinf.StartStyle = ProcessWindowStyle.Normal;
                                    break;
                                case "minimized":
                                    ffinf.StartStyle = ProcessWindowStyle.Minimized;
                                    break;
                                case "maximized":
                                    ffinf.StartStyle = ProcessWindowStyle.Maximized;
                                    break;
                                case "hidden":
                                    ffinf.StartStyle = ProcessWindowStyle.Hidden;
                                    break;
                                default:
                                    throw new Exception(@"XML element <File> on line " + reader.LineNumber +
                                                        @" has an invalid ""startstyle"". You must use ""normal"", ""minimized"", ""maximized"", or ""hidden"".");
                            }

                            // Same pattern for elevation: an absent value or same selects
                            // SameAswyUpdate, and the values are case-sensitive.
                            switch (reader.GetAttribute("elevation"))
                            {
                                case null:
                                case "same":
                                    ffinf.ElevationType = ElevationType.SameAswyUpdate;
                                    break;
                                case "not":
                                    ffinf.ElevationType = ElevationType.NotElevated;
                                    break;
                                case "elevated":
                                    ffinf.ElevationType = ElevationType.Elevated;
                                    break;
                                default:
                                    throw new Exception(@"XML element <File> on line " + reader.LineNumber +
                                                        @" has an invalid ""elevation"". You must use ""same"", ""not"", or ""elevated"".");
                            }

                            // commandline is stored as given, or null when absent.
                            ffinf.CommandLineSwitch = reader.GetAttribute("commandline");
                        }

                        //the name of the file
                        if (reader.IsEmptyElement)
                            ffinf.Name = Path.GetFileName(ffinf.CompletePath);
                        else
                        {
                            // With text content, the name is that text with leading whitespace and
                            // trailing whitespace or periods removed, so " setup.exe. " becomes
                            // "setup.exe". A self-closing File element instead takes its name from
                            // the file name part of source.
                            ffinf.Name = Regex.Replace(reader.ReadString(), @"^[\s]+|[\s.]+$", "");

                            // The backslash is tested separately because FileRegex allows it for
                            // dir paths, but a file name must not contain one.
                            if (Regex.IsMatch(ffinf.Name, FileRegex) || ffinf.Name.Contains(@"\"))
                                throw new Exception("The filename on line " + reader.LineNumber + " cannot contain invalid folder characters, like \\ / : * ? \" < > |");
                        }

                        // Catches text that trims to nothing, such as "..." or only spaces, and a
                        // source that ends in a separator when the name comes from the path.
                        if (string.IsNullOrEmpty(ffinf.Name))
                            throw new Exception(@"The filename must be specified in the XML element <File> on line " + reader.LineNumber + ".");

                        //check that our execute extensions have a valid filetype
                        string ext = (comReg || execute != null) && ffinf.Name.Length >= 4 ? ffinf.Name.Substring(ffinf.Name.Length - 4, 4).ToLower() : null;
                        // ext is the last four characters lowercased, so App.EXE gives .exe; names
                        // shorter than four characters give null and fail whichever check applies.
                        // For files that are neither registered nor run, ext stays null and no
                        // check is made.
                        if (comReg)
                        {
                            if (ext == null || (ext != ".dll" && ext != ".ocx"))
                                throw new Exception(@"Can't COM register the XML element <File> on line " + reader.LineNumber + ". Only .dll and .ocx files can be COM registered.");
                        }
                        else if (execute != null && (ext == null || (ext != ".exe" && ext != ".bat" && ext != ".cmd" && ext != ".msi")))
                            throw new Exception(@"Can't execute the XML element <File> on line " + reader.LineNumber + ". Only .exe, .bat, .cmd, and .msi files can be executed.");

                        //insert it!
                        InsertIntoTree(ffinf, parent, false);
                    }
                    else if (reader.LocalName.Equals("files", StringComparison.OrdinalIgnoreCase))
                    {
                        //read the rest of the files within a tag
                        string dirTarget = reader.GetAttribute("dir");

                        // A nested Files element rejects an empty dir here, and its path is taken
                        // relative to parent rather than to a root keyword.
                        if (string.IsNullOrEmpty(dirTarget))
                            throw new Exception(@"XML element <Files> on line " + reader.LineNumber + @" is missing a 'dir' attribute. E.g. <Files dir=""temp\Subfolder"">");

                        // Uses the same character rule as a top-level dir, so backslash-separated
                        // subpaths are allowed.
                        if (Regex.IsMatch(dirTarget, FileRegex))
                            throw new Exception("The 'dir' attribute on line " + reader.LineNumber + " cannot contain invalid folder characters, like / : * ? \" < > |");

                        // dir="a\b" creates or reuses a and a\b under parent, and the nested block
                        // reads its files into b.
                        ReadFilesBlock(reader, FindCreateSubDir(parent, dirTarget), rev);
                    }
                    else if (reader.LocalName.Equals("folder", StringComparison.OrdinalIgnoreCase))
                    {
                        //read in all the files within a directory!
                        string folderToCopy = reader.GetAttribute("source");

                        // source is the folder on disk whose contents are added.
                        if (string.IsNullOrEmpty(folderToCopy))
                            throw new Exception(@"XML element <Folder> on line " + reader.LineNumber + @" is missing a 'source' attribute. E.g. <Folder source=""C:\Folder to add"" />");

                        // The folder is read from disk while the script loads, so it must exist at
                        // that point.
                        if (!Directory.Exists(folderToCopy))
                            throw new Exception("The folder \"" + folderToCopy + "\" doesn't exist. See the XML element <Folder> on line " + reader.LineNumber + ".");

                        // insideonly="true" puts the folder's contents straight into parent;
                        // otherwise a subfolder named after the source folder is created or reused
                        // first, so source C:\Build\bin adds a bin node.
                        bool insideOnly = Convert.ToBoolean(reader.GetAttribute("insideonly"));

                        DirectoryInfo di = new DirectoryInfo(folderToCopy);

                        //insert the directory as a directory
                        AddFolder(insideOnly ? parent : FindCreateSubDir(parent, di.Name), di, true);
                    }
                    else if (reader.LocalName.Equals("shortcut", StringComparison.OrdinalIgnoreCase))
                    {
                        //<Shortcut source="%basedir%\Test_dir.exe">Test_dirx.lnk</Shortcut>
                        FileFolderInfo ffinf = new FileFolderInfo
                        {
                            Type = FileFolderType.File,
                            ShortcutInfo = new ShortcutInfo {Path = reader.GetAttribute("source")}
                        };

                        // The shortcut's target path in source is required and is stored as
                        // written, without the relative-path rewrite that files get.
                        if (string.IsNullOrEmpty(ffinf.ShortcutInfo.Path))
                            throw new Exception(@"XML element <File> on line " + reader.LineNumber + @" is missing a 'source' attribute. E.g. <Shortcut source=""%basedir%\My App.exe"">My App.lnk</Shortcut>");

                        // run maps to a shortcut window style; an absent value means normal, and
                        // no hidden option is accepted here.
                        switch (reader.GetAttribute("run"))
                        {
                            case null:
                            case "normal":
                                ffinf.ShortcutInfo.WindowStyle = WindowStyle.ShowNormal;
                                break;
                            case "minimized":
                                ffinf.ShortcutInfo.WindowStyle = WindowStyle.ShowMinimized;
                                break;
                            case "maximized":
                                ffinf.ShortcutInfo.WindowStyle = WindowStyle.ShowMaximized;
                                break;
                            default:
                                throw new Exception(@"XML element <Shortcut> on line " + reader.LineNumber +
                                                    @" has an invalid ""run"". You must use ""normal"", ""minimized"", or ""maximized"".");
                        }

                        // comment and startin are optional and stay null when absent.
                        ffinf.ShortcutInfo.Description = reader.GetAttribute("comment");
                        ffinf.ShortcutInfo.WorkingDirectory = reader.GetAttribute("startin");

                        // An empty startin gets the default as well as a missing one.
                        if (string.IsNullOrEmpty(ffinf.ShortcutInfo.WorkingDirectory))
                        {
                            // start in defaults to the directory of the source
                            int lastSlashIndex = ffinf.ShortcutInfo.Path.LastIndexOf('\\');
                            // Everything before the last backslash of source, so
                            // %basedir%\Test_dir.exe gives %basedir%; a source without any
                            // backslash is used whole. After this, the element's text is read as
                            // the shortcut's file name, and an empty element or empty text throws.
                            ffinf.ShortcutInfo.WorkingDirectory = lastSlashIndex == -1 ? ffinf.ShortcutInfo.Path : ffinf.ShortcutInfo.Path.Substring(0, lastSlashIndex);
                        }

                        //the name of the shortcut
                        if (reader.IsEmptyElement || string.IsNullOrEmpty(ffinf.Name = reader.ReadString()))
                            throw new Exception(@"The shortcut on line " + reader.LineNumber + " in the XML file must have a filename. For example: <Shortcut>Your App.lnk</Shortcut>");

                        //insert it!
                        InsertIntoTree(ffinf, parent, false);
                    }
                }
            }
        }

        /// <summary>
        /// Recursively copies the on-disk tree of currDir under parent: files first, then each
        /// subdirectory through FindCreateSubDir, so existing folder nodes are reused. Only the
        /// outermost call passes firstPass as true, so only the folder named in the script can
        /// raise the empty-folder warning.
        /// </summary>
        private void AddFolder(TreeNode parent, DirectoryInfo currDir, bool firstPass)
        {
            //add all files in the directory into it
            FileInfo[] fis = currDir.GetFiles();

            // The buffer is created on the first file and reused for every later file in this
            // directory.
            StringBuilder sb = null;

            foreach (FileInfo fi in fis)
            {
                // Names come from disk unchanged and are not checked against FileRegex the way
                // names in a File element are.
                FileFolderInfo ffinf = new FileFolderInfo { Name = fi.Name, Type = FileFolderType.File };

                //full path such as C:\\Hello world\\The sky is Orange.txt
                if (sb == null)
                    sb = new StringBuilder(Revision.MAX_PATH);

                // Same path rule as for a File element: relative to ProjectDir when
                // Revision.PathRelativePathTo succeeds.
                if (Revision.PathRelativePathTo(sb, ProjectDir, Revision.FILE_ATTRIBUTE_DIRECTORY, fi.FullName, Revision.FILE_ATTRIBUTE_FILE))
                {
                    //cut off the first .\ b/c GetAbsolutePath won't like it
                    sb.Replace(@".\", "", 0, 2);

                    ffinf.CompletePath = sb.ToString();
                }
                else
                {
                    // Otherwise the full path from disk is kept.
                    ffinf.CompletePath = fi.FullName;
                }

                // A file whose name compares equal to an existing node overwrites that node's
                // information.
                InsertIntoTree(ffinf, parent, false);
            }

            //do the same for the directories
            DirectoryInfo[] dirs = currDir.GetDirectories();

            // Subfolder names come straight from disk, and each recursive call receives false, so
            // no warning is raised for empty subfolders.
            foreach (DirectoryInfo dir in dirs)
                AddFolder(FindCreateSubDir(parent, dir.Name), dir, false);

            // This adds a warning rather than throwing, so the load continues, and without
            // insideonly the empty folder already has its node from FindCreateSubDir.
            if (firstPass && fis.Length == 0 && dirs.Length == 0)
                WarningItems.Add(new ErrorItem("The folder you're adding is empty: " + currDir.FullName, 1, 1, null, null, revisionToBuilding) { IsWarning = true });
        }

        /// <summary>
        /// Reads the Action children of an Actions element into rev.UpdateActions in document order
        /// and returns at the closing Actions tag.
        /// </summary>
        private static void ReadUpdateActionsBlock(XmlTextReader reader, Revision rev)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.LocalName.Equals("actions", StringComparison.OrdinalIgnoreCase))
                        return;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName.Equals("action", StringComparison.OrdinalIgnoreCase))
                    {
                        // type is lowercased below, so StopService and stopservice are both
                        // accepted, while a missing type falls to the default case and throws.
                        string action = reader.GetAttribute("type");

                        if (action != null)
                            action = action.ToLower();

                        UpdateActionType actionType;

                        switch (action)
                        {
                            case "stopservice":
                                actionType = UpdateActionType.StopService;
                                break;
                            case "startservice":
                                actionType = UpdateActionType.StartService;
                                break;
                            default:
                                throw new Exception("The update action type is not valid in XML element <Action> on line " + reader.LineNumber + ".");
                        }

                        //get the service name
                        string serviceName = reader.GetAttribute("service");

                        // service is required for both action types, and an empty value counts as
                        // missing.
                        if (string.IsNullOrEmpty(serviceName))
                            throw new Exception(
                                "The update action attribute \"service\" is not valid (or missing) in XML element <Action> on line " +
                                reader.LineNumber + ".");

                        string startServiceCmdLine = null;

                        // Only a start action reads text, which becomes the service start
                        // arguments; a self-closing element leaves them null, and text inside a
                        // stop action is not read.
                        if (actionType == UpdateActionType.StartService && !reader.IsEmptyElement)
                            startServiceCmdLine = reader.ReadString();

                        UpdateAction updAction = new UpdateAction(actionType, serviceName) { StartServiceArgs = startServiceCmdLine };

                        // The node has no label, only the action in its Tag, which is also what
                        // InheritPrevActions clones later.
                        rev.UpdateActions.Add(new TreeNode { Tag = updAction });
                    }
                }
            }
        }

        /// <summary>
        /// Reads the Create and Remove children of a Registry element into registry changes on rev
        /// and returns at the closing Registry tag. Elements with any other name are read past and
        /// add nothing.
        /// </summary>
        private static void ReadRegistryBlock(XmlTextReader reader, Revision rev)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (reader.LocalName.Equals("registry", StringComparison.OrdinalIgnoreCase))
                        return;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    // A fresh change object is made for each element, so every create or remove is
                    // independent.
                    RegChange rc = new RegChange();

                    //get the registry base
                    if (reader.LocalName.Equals("create", StringComparison.OrdinalIgnoreCase) ||
                        reader.LocalName.Equals("remove", StringComparison.OrdinalIgnoreCase))
                    {
                        // base is compared in lowercase, so HKEY_Local_Machine is accepted; a
                        // missing base reaches the default case, and the message then shows an
                        // empty name.
                        string attrToLower = reader.GetAttribute("base");

                        if (attrToLower != null)
                            attrToLower = attrToLower.ToLower();

                        switch (attrToLower)
                        {
                            case "hkey_classes_root":
                                rc.RegBasekey = RegBasekeys.HKEY_CLASSES_ROOT;
                                break;
                            case "hkey_current_config":
                                rc.RegBasekey = RegBasekeys.HKEY_CURRENT_CONFIG;
                                break;
                            case "hkey_current_user":
                                rc.RegBasekey = RegBasekeys.HKEY_CURRENT_USER;
                                break;
                            case "hkey_local_machine":
                                rc.RegBasekey = RegBasekeys.HKEY_LOCAL_MACHINE;
                                break;
                            case "hkey_users":
                                rc.RegBasekey = RegBasekeys.HKEY_USERS;
                                break;
                            default:
                                throw new Exception(@"The registry basekey """ + attrToLower + @""" is not valid in XML element <Create> on line " + reader.LineNumber + ".");
                        }

                        //get the sub key
                        rc.SubKey = reader.GetAttribute("subkey");

                        // subkey is required for both create and remove.
                        if (string.IsNullOrEmpty(rc.SubKey))
                            throw new Exception(@"The <Create> element on line " + reader.LineNumber + @" is missing the ""subkey"" attribute.");

                        //get is 32 bit key
                        rc.Is32BitKey = Convert.ToBoolean(reader.GetAttribute("wow64"));

                        // The wow64 value above defaults to false when absent. valname decides the
                        // operation for both Create and Remove: present means a value operation,
                        // absent means a key operation.
                        rc.ValueName = reader.GetAttribute("valname");
                    }

                    // For Remove only the attributes read above are used; valtype and valdata are
                    // not read.
                    if (reader.LocalName.Equals("create", StringComparison.OrdinalIgnoreCase))
                    {
                        if (rc.ValueName != null)
                        {
                            rc.RegOperation = RegOperations.CreateValue;

                            //get the type of value
                            string vt = reader.GetAttribute("valtype");

                            // valtype is compared in lowercase and is required whenever valname is
                            // given.
                            if (vt != null) //make is lower case
                                vt = vt.ToLower();

                            switch (vt)
                            {
                                case "reg_sz":
                                    rc.RegValueKind = RegistryValueKind.String;
                                    break;
                                case "reg_expand_sz":
                                    rc.RegValueKind = RegistryValueKind.ExpandString;
                                    break;
                                case "reg_multi_sz":
                                    rc.RegValueKind = RegistryValueKind.MultiString;
                                    break;
                                case "reg_binary":
                                    rc.RegValueKind = RegistryValueKind.Binary;
                                    break;
                                case "reg_dword":
                                    rc.RegValueKind = RegistryValueKind.DWord;
                                    break;
                                case "reg_qword":
                                    rc.RegValueKind = RegistryValueKind.QWord;
                                    break;
                                default:
                                    throw new Exception(@"The registry type """ + vt + @""" is not valid in XML element <Create> on line " + reader.LineNumber + ".");
                            }

                            // valdata may be absent; how it is converted depends on the kind
                            // chosen above.
                            string rawAttr = reader.GetAttribute("valdata");

                            if (rc.RegValueKind == RegistryValueKind.DWord)
                            {
                                try
                                {
                                    // Convert.ToInt32 turns a missing valdata into 0 and accepts
                                    // only -2147483648 to 2147483647, so 4294967295 throws an
                                    // OverflowException and text such as "0x10" throws a
                                    // FormatException, both rewrapped with the line number.
                                    rc.ValueData = Convert.ToInt32(rawAttr);
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("Failed to convert the \"valdata\" to a DWord on line " + reader.LineNumber + ". Error: " + ex.Message);
                                }
                            }
                            else if (rc.RegValueKind == RegistryValueKind.QWord)
                            {
                                try
                                {
                                    // Convert.ToInt64 likewise turns a missing valdata into 0 and
                                    // accepts the signed 64-bit range.
                                    rc.ValueData = Convert.ToInt64(rawAttr);
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("Failed to convert the \"valdata\" to a QWord on line " + reader.LineNumber + ". Error: " + ex.Message);
                                }
                            }
                            else
                                rc.ValueData = rawAttr;
                        }
                        else
                            rc.RegOperation = RegOperations.CreateKey;

                        // if both == null  only .SubKey is set: createkey
                        //    if both != null then we have createvalue

                        rev.AddRegistryMod(rc, null, false);
                    }
                    else if (reader.LocalName.Equals("remove", StringComparison.OrdinalIgnoreCase))
                    {
                        // With valname only that value is removed; without it the whole subkey is
                        // removed.
                        rc.RegOperation = (rc.ValueName == null) ? RegOperations.RemoveKey : RegOperations.RemoveValue;

                        rev.AddRegistryMod(rc, null, false);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the first backslash segment of a dir path to one of the fixed root nodes in
        /// rev.FilesFolders and walks the rest through FindCreateSubDir. The keyword is matched
        /// case-sensitively after trimming, so " basedir \x" selects basedir while "BaseDir"
        /// returns null.
        /// </summary>
        private TreeNode GetParentFolder(Revision rev, string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            int dirLength = path.IndexOf('\\');
            string dirString = Regex.Replace(dirLength != -1 ? path.Substring(0, dirLength) : path,
                                             @"^[\s]+|[\s.]+$", "");

            TreeNode parentNode;

            switch (dirString)
            {
                case "basedir":
                    // Root nodes are picked by position, so each keyword depends on
                    // rev.FilesFolders holding its fourteen roots in this index order.
                    parentNode = rev.FilesFolders[0];
                    break;
                case "commdesktop":
                    parentNode = rev.FilesFolders[1];
                    break;
                case "cudesktop":
                    parentNode = rev.FilesFolders[2];
                    break;
                case "commstartmenu":
                    parentNode = rev.FilesFolders[3];
                    break;
                case "custartmenu":
                    parentNode = rev.FilesFolders[4];
                    break;
                case "commappdata":
                    parentNode = rev.FilesFolders[5];
                    break;
                case "currappdata":
                    parentNode = rev.FilesFolders[6];
                    break;
                case "currlocalappdata":
                    parentNode = rev.FilesFolders[7];
                    break;
                case "commonfilesx86":
                    parentNode = rev.FilesFolders[8];
                    break;
                case "commonfilesx64":
                    parentNode = rev.FilesFolders[9];
                    break;
                case "sys32":
                    parentNode = rev.FilesFolders[10];
                    break;
                case "sys32x64":
                    parentNode = rev.FilesFolders[11];
                    break;
                case "root":
                    parentNode = rev.FilesFolders[12];
                    break;
                case "temp":
                    parentNode = rev.FilesFolders[13];
                    break;
                default:
                    // An unknown keyword returns null without creating anything in the tree.
                    return null;
            }

            if (dirLength != -1)
            {
                // Leading backslashes and spaces after the keyword are dropped, so basedir\\sub
                // and basedir\ sub both lead to sub.
                path = Regex.Replace(path.Substring(dirLength + 1), @"^[\\\s]+", "");
                parentNode = FindCreateSubDir(parentNode, path);
            }

            return parentNode;
        }

        /// <summary>
        /// Creates or reuses one folder node for each backslash-separated segment of path under
        /// parent and returns the deepest node; an empty path returns parent itself.
        /// </summary>
        private TreeNode FindCreateSubDir(TreeNode parent, string path)
        {
            if (string.IsNullOrEmpty(path))
                return parent;

            int dirLength = path.IndexOf('\\');
            // Segments lose trailing spaces and periods, while leading spaces and extra
            // backslashes are stripped from the remainder, so "a\b.\ c" yields the folders a, b
            // and c.
            string dirString = Regex.Replace(dirLength != -1 ? path.Substring(0, dirLength) : path, @"[\s.]+$", ""); //remove spaces and periods at the end

            path = dirLength != -1 ? Regex.Replace(path.Substring(dirLength + 1), @"^[\\\s]+", "") : string.Empty;
            // The walk ends at the first segment that trims to empty, which is normally the end of
            // the path; a segment made only of periods or spaces also ends it there.
            while (dirString != string.Empty)
            {
                // allowExisting true returns a node that is already there instead of overwriting
                // it, so several Files blocks naming the same path share one folder node.
                parent = InsertIntoTree(new FileFolderInfo(dirString, FileFolderType.Folder), parent, true);

                dirLength = path.IndexOf('\\');
                dirString = Regex.Replace(dirLength != -1 ? path.Substring(0, dirLength) : path, @"[\s.]+$", ""); //remove spaces and periods at the end
                path = dirLength != -1 ? Regex.Replace(path.Substring(dirLength + 1), @"^[\\\s]+", "") : string.Empty;
            }

            return parent;
        }

        //sorts on insert (means that we never have to sort - saves time)
        private TreeNode InsertIntoTree(FileFolderInfo ffinf, TreeNode parent, bool allowExisting)
        {
            // find the correct insertion point

            for (int i = 0; i < parent.Nodes.Count; i++)
            {
                // the diff between new file and the current index to check
                int cmpResults = FileFolderInfo.Compare(ffinf, (FileFolderInfo)parent.Nodes[i].Tag);

                // if ffinf is "smaller"
                if (cmpResults < 0)
                {
                    // we can insert it
                    TreeNode node = new TreeNode(ffinf.Name)
                                        {
                                            Tag = ffinf
                                        };

                    // add it
                    parent.Nodes.Insert(i, node);

                    // Returning the new node lets FindCreateSubDir descend into a folder it has
                    // just created; the node is placed before the first sibling that compares
                    // larger, so the children stay sorted as long as they already were.
                    return node;
                }
                else if (cmpResults == 0)
                {
                    // Folders pass allowExisting, so the existing node and its children are kept;
                    // files replace the Tag and label instead, so the last matching entry in the
                    // script wins.
                    if (allowExisting)
                        return parent.Nodes[i];

                    // overwrite information
                    parent.Nodes[i].Tag = ffinf;
                    parent.Nodes[i].Text = ffinf.Name;
                    return parent.Nodes[i];
                }
            }

            // GreaterThan the lastIndex

            //create a new treenode of the file
            TreeNode node2 = new TreeNode(ffinf.Name)
                                 {
                                     Tag = ffinf
                                 };

            // Reached when every sibling compares smaller, including when parent has no children
            // yet.
            parent.Nodes.Add(node2);

            return node2;
        }
        #endregion
    }
}
