/*
 * Runs a project build from the command line and returns 0 on success or 1 for each failure it
 * reports. Main parses the switches, checks for a product key (falling back to the trial), loads
 * the settings and the project named by the first argument, and can merge in versions from another
 * project file. It then resolves -vs/-ve into a range of revision indexes. That range and the
 * chosen theme are kept in static fields and used by the validation, client build, update build,
 * save and upload steps. Those steps run in that order and stop at the first failure, and
 * exceptions inside the main try are caught once at the end and printed.
 */
using System;
using System.Collections.Generic;
using wyUpdate.Common;
using System.IO;
using obteNix;

namespace obtenix.cmd
{
    class Program
    {
        /// <summary>
        /// Project loaded from args[0]; every later step reads and updates this one instance,
        /// including its ErrorItems and WarningItems lists.
        /// </summary>
        static obteNix.Project newProject;
        /// <summary>
        /// Set by the client validation and passed unchanged to BuildClient.
        /// </summary>
        static obteNix.ClientTheme theme;
        /// <summary>
        /// Null means -catchall was absent, so the update build falls back to the project's own
        /// CreateCatchAllUpdate setting.
        /// </summary>
        static bool? CreateCatchAll = null;
        /// <summary>
        /// -1 means "not found"; a version lookup below leaves its index at -1 when no revision
        /// matches, which triggers its error.
        /// </summary>
        static int sRevIndex = -1, eRevIndex = -1;

        //return 0 = success, return 1 = failed
        static int Main(string[] args)
        {
            Console.WriteLine("obteNix Commandline Builder v" + VersionTools.FromExecutingAssembly());

            if (args.Length == 0)
            {
                Console.WriteLine("You must provide arguments. See http://docs.example/obtenix/help/commandline.php");
                return 1;
            }

            wyUpdate.Common.Arguments CmdLine = new wyUpdate.Common.Arguments(args);

            //Determine what the commandline wants to know
            bool wantsBuildUpdate = (CmdLine["bu"] != null);
            // A switch given with no value, such as /bwu, yields an empty string rather than null,
            // so these tests only check whether the switch is present.
            bool wantsBuildClient = (CmdLine["bwu"] != null);
            bool wantsUpload = (CmdLine["upload"] != null);
            string addVersionsFrom = CmdLine["add"];

            // The version range switches do nothing on their own; at least one action must be
            // requested.
            if (!wantsBuildUpdate && !wantsBuildClient && !wantsUpload && addVersionsFrom == null)
            {
                Console.WriteLine("You must use at least one of the following commandline switches: \"/bu\", \"/bwu\", \"/upload\", or \"-add=<filename>\". See http://docs.example/obtenix/help/commandline.php");
                return 1;
            }

            // Both are optional; when absent, the range defaults below to the oldest and newest
            // revisions.
            string sVersion = CmdLine["vs"];
            string eVersion = CmdLine["ve"];

            ProductKeyType keyType;

            try
            {
                // Convert.ToBoolean accepts only "true" or "false", in any case; another value
                // ends the run with its error.
                if (CmdLine["catchall"] != null)
                    CreateCatchAll = Convert.ToBoolean(CmdLine["catchall"]);

                // Without a product key the run counts as a trial: an expired trial ends it
                // through the outer catch, otherwise one use is recorded and the settings are
                // saved before anything is built.
                keyType = ProductKey.GetProductType();

                // load in all the settings
                obteNix.Settings Settings = new obteNix.Settings();
                // The settings supply the trial state here, the image templates for the client
                // build and the FTP options for the upload.
                Settings.LoadSettings();
                Settings.LoadLanguages();

                //does the user have a product key?
                if (keyType == ProductKeyType.Nothing)
                {
                    //it's a trial version, is the trial expired
                    if (Settings.Trial.GetTrialDaysLeft() == 0)
                    {
                        throw new Exception(Trial.ExpiredDescription);
                    }

                    //use the trial
                    Settings.Trial.UseTrial();

                    Settings.SaveSettings();
                }

                //generate full path for obtenix
                if (!Path.IsPathRooted(args[0]))
                    args[0] = Path.Combine(Directory.GetCurrentDirectory(), args[0]);

                //load project
                newProject = new obteNix.Project(null, args[0]);

                //do basic checks. exit if there's a problem
                if (sVersion != null && eVersion != null)
                {
                    // Equal start and end versions pass and give a one-revision range; only a
                    // start newer than the end is rejected, so -vs=1.2 -ve=1.1 throws here.
                    if (VersionTools.Compare(sVersion, eVersion) > 0)
                        throw new Exception("The end version (-ve) \"" + eVersion + "\" must be greater than the start version (-vs) \"" + sVersion + "\"");
                }

                //process add versions from another project
                if (addVersionsFrom != null)
                {
                    //get full path for file
                    if (!Path.IsPathRooted(addVersionsFrom))
                        addVersionsFrom = Path.Combine(Path.GetDirectoryName(args[0]), addVersionsFrom);

                    //process add from command
                    Console.Write("\r\nAdding versions from file");

                    // A relative -add path is resolved against the project's folder, not the
                    // current directory, because args[0] was made absolute above. On failure the
                    // warnings are printed first, then the error is rethrown with the file name,
                    // and the outer catch prints it and returns 1.
                    try
                    {
                        newProject.AddVersionsFromFile(addVersionsFrom);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(": Failed");

                        foreach (ErrorItem warning in newProject.WarningItems)
                        {
                            Console.WriteLine("[Warning]: " + warning.Error);
                        }

                        throw new Exception("An error occurred while trying to add versions from the file \"" + Path.GetFileName(addVersionsFrom) + "\":\r\n\r\n" + ex.Message);
                    }
                    
                    Console.WriteLine(": Succeeded");

                    foreach (ErrorItem warning in newProject.WarningItems)
                    {
                        Console.WriteLine("[Warning]: " + warning.Error);
                    }
                }

                //determine rev index from command line
                if (sVersion != null)
                {
                    //find sRevIndex
                    for (int i = 0; i < newProject.Revisions.Count; i++)
                    {
                        // Forward linear search that takes the first revision whose version
                        // compares equal, so sRevIndex is the lowest matching index.
                        if (VersionTools.Compare(sVersion, newProject.Revisions[i].Version) == 0)
                        {
                            sRevIndex = i;
                            break;
                        }
                    }

                    if (sRevIndex == -1)
                        throw new Exception("The start version (-vs) \"" + sVersion + "\" doesn't exist in this project. The oldest version in this project is \"" + newProject.Revisions[0].Version + "\"");
                }
                else
                {
                    // Without -vs the range starts at the oldest revision, index 0.
                    sRevIndex = 0;
                }

                //determine eRevIndex from command line
                if (eVersion != null)
                {
                    //find eRevIndex
                    for (int i = newProject.Revisions.Count - 1; i >= sRevIndex; i--)
                    {
                        // Searches backward from the newest revision and stops at sRevIndex, so an
                        // end version older than the start is not found. Example: with revisions
                        // 1.0, 1.1, 1.2 and -vs=1.1, sRevIndex is 1; -ve=1.0 checks indexes 2 and
                        // 1, finds nothing and throws.
                        if (VersionTools.Compare(eVersion, newProject.Revisions[i].Version) == 0)
                        {
                            eRevIndex = i;
                            break;
                        }
                    }

                    if (eRevIndex == -1)
                        throw new Exception("The end version (-ve) \"" + eVersion + "\" doesn't exist in this project. The newest version in this project is \"" + newProject.Revisions[newProject.Revisions.Count - 1].Version + "\"");
                }
                else
                {
                    // Without -ve the range ends at the newest revision.
                    eRevIndex = newProject.Revisions.Count - 1;
                }

                //make sure updates & client are all ready to build

                List<ErrorItem> items;

                // Both checks run before any building, so a problem in either one stops the run
                // with nothing built; a null list from a check means no errors.
                if (wantsBuildClient)
                {
                    //only load image templates if we need them
                    Settings.LoadImageTemplates();

                    // The out parameter gives the index of the template to build with, and the
                    // theme is taken from it before the error list is examined.
                    items = newProject.wyUpdateErrors(out int selectedTemplateIndex, Settings, null, null, null, eRevIndex);
                    
                    theme = Settings[selectedTemplateIndex];

                    if (items != null)
                    {
                        Console.WriteLine("wyUpdate failed to build: ");

                        foreach (ErrorItem item in items)
                        {
                            Console.WriteLine("[Error]: " + item.Error);
                        }

                        return 1;
                    }
                }

                if (wantsBuildUpdate)
                {
                    // Validates the same sRevIndex..eRevIndex range that BuildUpdate uses below.
                    items = newProject.UpdateErrors(sRevIndex, eRevIndex);
                    if (items != null)
                    {
                        Console.WriteLine("The update failed to build: ");

                        foreach (ErrorItem item in items)
                        {
                            Console.WriteLine("[Error]: " + item.Error);
                        }

                        return 1;
                    }
                }

                //build client
                if (wantsBuildClient)
                {
                    // The client is built before the updates; a failure here returns 1 before any
                    // update is built or the project is saved.
                    Console.Write("\r\nBuilding wyUpdate");

                    try { newProject.BuildClient(theme, eRevIndex); }
                    catch (Exception ex)
                    {
                        Console.WriteLine(": Failed\r\n[Error]: " + ex.Message);
                        return 1;
                    }

                    Console.WriteLine(": Succeeded");

                    foreach (ErrorItem warning in newProject.WarningItems)
                    {
                        Console.WriteLine("[Warning]: " + warning.Error);
                    }
                }

                //build update
                if (wantsBuildUpdate)
                {
                    Console.Write("\r\nBuilding updates");
                    
                    // An explicit -catchall=true or false overrides the project's
                    // CreateCatchAllUpdate; BuildUpdate reports failure by returning false, with
                    // the reasons in ErrorItems.
                    if (!newProject.BuildUpdate(sRevIndex, eRevIndex, new obteNix.UpdateBuilder(), CreateCatchAll ?? newProject.CreateCatchAllUpdate))
                    {
                        Console.WriteLine(": Failed");

                        foreach (ErrorItem error in newProject.ErrorItems)
                        {
                            Console.WriteLine("[Error]: " + error.Error);
                        }

                        foreach (ErrorItem warning in newProject.WarningItems)
                        {
                            Console.WriteLine("[Warning]: " + warning.Error);
                        }

                        return 1;
                    }

                    Console.WriteLine(": Succeeded");

                    foreach (ErrorItem warning in newProject.WarningItems)
                    {
                        Console.WriteLine("[Warning]: " + warning.Error);
                    }
                }

                //save project
                if (wantsBuildUpdate || addVersionsFrom != null)
                {
                    // The project is saved only after building updates or adding versions; a run
                    // that only builds the client or uploads doesn't save it.
                    Console.Write("\r\nSaving your obteNix project");

                    try { newProject.SaveProject(false); }
                    catch (Exception ex)
                    {
                        Console.WriteLine(": Failed");
                        Console.WriteLine("[Error]: " + ex.Message);
                        return 1;
                    }

                    Console.WriteLine(": Succeeded");
                }

                //processes upload
                if (wantsUpload)
                {
                    Console.Write("\r\nUploading updates");

                    // The FTP connect mode and the fallback permission come from the loaded
                    // settings.
                    Uploader uploader = new Uploader(Settings.FTPConnectMode, Settings.AllowFTPConnectionFallback);

                    if (!newProject.UploadUpdates(uploader))
                    {
                        Console.WriteLine(": Failed");

                        foreach (ErrorItem error in newProject.ErrorItems)
                        {
                            Console.WriteLine("[Error]: " + error.Error);
                        }

                        return 1;
                    }

                    // A true result from UploadUpdates is not enough on its own: any error
                    // recorded by the uploader also fails the run.
                    if (uploader.Errors.Count > 0)
                    {
                        Console.WriteLine(": Failed");

                        foreach (ErrorItem error in uploader.Errors)
                        {
                            Console.WriteLine("[Error]: " + error.Error);
                        }

                        return 1;
                    }

                    Console.WriteLine(": Succeeded");
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown inside the try, such as an expired trial, a -catchall
                // value other than true or false, or a version range error, and prints only its
                // message.
                Console.WriteLine("[Error]: " + ex.Message);
                return 1;
            }

            // Reached only when every requested step succeeded.
            return 0;
        }
    }
}
